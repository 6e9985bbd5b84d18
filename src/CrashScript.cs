/*
 * On a collision with an object tagged Track, swaps the charecter and destination objects for a
 * free ragdoll and hides the gameplay panel. It also clears both wheelie inputs on the Canvas and,
 * three seconds later, reports a level failure through GameStates.
 */
using UnityEngine;
using UnityEngine.UI;
public class CrashScript : MonoBehaviour
{
    public Text FailReason;
    public GameObject charecter;
    public GameObject destination;
    public GameObject panel_Gameplay;
    public GameObject char_Ragdoll;  
    void  OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Track")
        {
            // The ragdoll's active state stops repeated collisions during the same crash from
            // running this again.
            if (!char_Ragdoll.activeSelf)
            {
                destination.SetActive(false);
                charecter.SetActive(false);
                panel_Gameplay.SetActive(false);
                char_Ragdoll.SetActive(true);
                // Detaching the ragdoll from its parent lets it move on its own.
                char_Ragdoll.transform.parent = null;
                FailReason.text = "Bike crashed.";
                GameObject.Find("Canvas").GetComponent<WheelieScript>().IsWheeliePressed = false;
                GameObject.Find("Canvas").GetComponent<WheelieScript>().IsWheelieReversePressed = false;
                Invoke("invokeMethod", 3.0f);
            }
        }
    }
    void invokeMethod()
    {
        GameObject.Find("Canvas").GetComponent<GameStates>().Func_LevelFail();
    }
}
