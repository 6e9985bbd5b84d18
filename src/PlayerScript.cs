/*
 * Judges the rider's trigger contacts to end a run. Touching ground swaps in a ragdoll and fails
 * the level after two seconds. Entering and leaving inAir triggers toggles the camera's in-air
 * flag. Reaching the destination checks the flip totals kept by WheelieScript on the Canvas and
 * reports complete or fail to GameStates on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerScript : MonoBehaviour
{
    public GameObject[] Wheels;
    public GameObject[] playerInitialPositions;
    public GameObject fireWorks;
    public GameObject Camera;
    public GameObject character;
    public GameObject char_Ragdoll;
    public Text FailReason;
    public bool isEnd;
    void Start()
    {
    }

    void Awake()
    {


    }
    
    void Update()
    {

    }


    void hide_InstructionText()
    {
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "ground")
        {
            isEnd = true;
            character.SetActive(false);
            char_Ragdoll.SetActive(true);
            // Making the ground collider solid means later bodies collide with it rather than pass
            // through.
            col.gameObject.GetComponent<BoxCollider>().isTrigger = false;
            Invoke("Fail", 2);
        }
        if (col.gameObject.tag == "inAir")
        {

            Camera.GetComponent<CameraController>().isInAir = true;
        }
        if (col.gameObject.tag == "Destination")
        {
            // This class only writes `isEnd`, here and on ground contact.
            isEnd = true;

            // Needs at least 25 flip points overall, then a level-specific number of threshold
            // steps from `WheelieScript.FlipCounter`. Short of either, the level fails.
            if (GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCount >= 25)
            {
                // Levels 1–4 need 2 steps, 5–6 need 3, 7–9 need 4 and 10–12 need 5. Example: level
                // 6 with 80 points has flipCounter 2 (steps at 30 and 70), which is short of 3, so
                // the level fails.
                if (PlayerPrefs.GetInt("level") == 1 || PlayerPrefs.GetInt("level") ==2 || PlayerPrefs.GetInt("level") ==  3|| PlayerPrefs.GetInt("level") ==4)
                {
                    if (GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCounter >= 2)
                    {
                        fireWorks.SetActive(true);
                        Invoke("Complete", 1.5f);
                    }
                }
                if (PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 6)
                {
                    if (GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCounter >= 3)
                    {
                        fireWorks.SetActive(true);
                        Invoke("Complete", 1.5f);
                    }
                }
                if (PlayerPrefs.GetInt("level") == 7 || PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 9)
                {
                    if (GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCounter >= 4)
                    {
                        fireWorks.SetActive(true);
                        Invoke("Complete", 1.5f);
                    }
                }
                if (PlayerPrefs.GetInt("level") == 10 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 12)
                {
                    if (GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCounter >= 5)
                    {
                        fireWorks.SetActive(true);
                        Invoke("Complete", 1.5f);
                    }
                }
                // The fireworks object doubles as the success marker, so it must start inactive. A
                // level outside 1–12 never activates it and falls through to this failure.
                if (!fireWorks.activeSelf)
                {
                    GameObject.Find("Canvas").GetComponent<GameStates>().Func_LevelFail();
                    FailReason.text = "Not enough flips.";
                }
            }
            else
            {
                GameObject.Find("Canvas").GetComponent<GameStates>().Func_LevelFail();
                FailReason.text = "Not enough flip points.";
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "inAir")
        {

            Camera.GetComponent<CameraController>().isInAir = false;
        }
    }
    void OnCollisionEnter(Collision col)
    {

    }
    /// <summary>
    /// Invoked by name 1.5 seconds after the fireworks appear.
    /// </summary>
    void Complete()
    {
        GameObject.Find("Canvas").GetComponent<GameStates>().Func_LevelComplete();
    }
    void Fail()
    {
        GameObject.Find("Canvas").GetComponent<GameStates>().Func_LevelFail();
    }
}
