/*
 * Keeps the camera at a fixed offset from the assigned player object: distance along x and height
 * along y, or 2 units less in x and 0.5 less in y. Each LateUpdate, after other objects have
 * moved, it reapplies the full offset through Start when isInAir is true, and the reduced one
 * through InAir otherwise.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
    public GameObject player;
    public float distance, height;
    public bool isInAir;
    Vector3 offset;

    void Start () 
  {
      float playerPos_X = player.transform.position.x;
      float playerPos_Y = player.transform.position.y;
      float playerPos_Z = player.transform.position.z;
                         
      playerPos_X =playerPos_X+ distance;
      playerPos_Y =    playerPos_Y+ height;

        transform.position = new Vector3(playerPos_X,playerPos_Y,playerPos_Z);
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
      float playerPos_X = player.transform.position.x;
      float playerPos_Y = player.transform.position.y;
      float playerPos_Z = player.transform.position.z;
                         
      // With distance 5, height 3 and the player at (10,0,0), the camera goes to (13,2.5,0).
      playerPos_X = playerPos_X + distance - 2f;
      playerPos_Y =    playerPos_Y+ height-.5f;

       transform.position = new Vector3(playerPos_X,playerPos_Y,playerPos_Z);
       offset = transform.position - player.transform.position;
       transform.position = player.transform.position + offset;
        
   }
}
