using UnityEngine;

public class CameraController : MonoBehaviour 
{
    public GameObject player;
    public float distance, height;
    public bool isInAir;
    Vector3 offset;

    void Start () 
  {
      float plaertPos_X = player.transform.position.x;
      float plaertPos_Y = player.transform.position.y;
      float plaertPos_Z = player.transform.position.z;
                         
      plaertPos_X =plaertPos_X+ distance;
      plaertPos_Y =    plaertPos_Y+ height;

        transform.position = new Vector3(plaertPos_X,plaertPos_Y,plaertPos_Z);
      offset = transform.position - player.transform.position;

  }
    void LateUpdate()
   {
        if (isInAir)
        {
            Start();
            transform.position = player.transform.position + offset;
        }
        else
        {
            InAir();
        }

    }
   public void InAir ()
   {
      float plaertPos_X = player.transform.position.x;
      float plaertPos_Y = player.transform.position.y;
      float plaertPos_Z = player.transform.position.z;
                         
      plaertPos_X = plaertPos_X + distance - 2f;
      plaertPos_Y =    plaertPos_Y+ height-.5f;

       transform.position = new Vector3(plaertPos_X,plaertPos_Y,plaertPos_Z);
       offset = transform.position - player.transform.position;
       transform.position = player.transform.position + offset;
        
   }
}
