/*
 * Counts flip points from the selected bike's tilt and rotates the bike while the wheelie buttons
 * are held. Start takes the Rigidbody from MyGameManager's BikeSelected, so MyGameManager must
 * exist first. Each physics step can add a point, update the UI and raise the saved total. When
 * the total changes, FlipCounter turns it into threshold steps that PlayerScript reads at the
 * destination. The pointer methods set the flags that FixedUpdate reads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WheelieScript : MonoBehaviour
{
    public GameObject[] Player;
    public bool IsWheeliePressed;
    public bool IsWheelieReversePressed;
    public float speed;
    public float startwheelie;
    public float wheelie;
    public float ReverseSpeed;
    public float ReverseWheelie;
    /// <summary>
    /// These start values are captured in Start, and releasing a button restores the rate to them.
    /// </summary>
    float startReverseWheelie;
    public Text FlipsCount, flipCounterText, pauseCoinsText;
    public int flipCount, flipCounter;
    Rigidbody rb;
    Vector3 eulerAngleVelocity, eulerAngleVelocityReverse;
    public bool finished, isflip;

    void Start()
    {
        startwheelie = wheelie;
        startReverseWheelie = ReverseWheelie;
        // Bike 0 and bike 1 both use `Player[0]`, and bikes 2–5 use `Player[1]`–`Player[4]`. Any
        // other value leaves `rb` unset.
        if (MyGameManager.instance.BikeSelected == 0)
        {
            rb = Player[0].GetComponent<Rigidbody>();
        }
        if (MyGameManager.instance.BikeSelected == 1)
        {
            rb = Player[0].GetComponent<Rigidbody>();
        }
        if (MyGameManager.instance.BikeSelected == 2)
        {
            rb = Player[1].GetComponent<Rigidbody>();
        }
        if (MyGameManager.instance.BikeSelected == 3)
        {
            rb = Player[2].GetComponent<Rigidbody>();
        }
        if (MyGameManager.instance.BikeSelected == 4)
        {
            rb = Player[3].GetComponent<Rigidbody>();
        }
        if (MyGameManager.instance.BikeSelected == 5)
        {
            rb = Player[4].GetComponent<Rigidbody>();
        }
    }

    void Update()
    {
        
    }
    void FixedUpdate()
    {
        int countedBefore = flipCount;
        // `rotation.x` is a quaternion component, not an angle. For a pure pitch it equals
        // sin(angle/2), so 0.5 is 60 degrees one way and -0.8 about 106 degrees the other. A point
        // is added for every physics step spent past a limit, not once per flip, and `finished`
        // stops counting.
        if (rb.rotation.x > .5f && !finished)
        {
            flipCount += 1;
            FlipsCount.text = flipCount.ToString();
            pauseCoinsText.text = flipCount.ToString();
            // The saved `flipPoints` total keeps growing across runs, while `flipCount` is per
            // scene.
            PlayerPrefs.SetInt("flipPoints", PlayerPrefs.GetInt("flipPoints") + 1);
        }
        if (rb.rotation.x < -.8f && !finished)
        {
            flipCount += 1;
            FlipsCount.text = flipCount.ToString();
            pauseCoinsText.text = flipCount.ToString();
            PlayerPrefs.SetInt("flipPoints", PlayerPrefs.GetInt("flipPoints") + 1);
        }
        // Both tilt conditions can't hold at once, so flipCount rises by at most 1 per step.
        // FlipCounter therefore sees every value and hits each exact threshold.
        if (flipCount != countedBefore)
        {
            FlipCounter();
        }

        // The rates are built before this step's change, so a held button uses last step's rate.
        // The y and z terms are quaternion components of the transform.
        eulerAngleVelocity = new Vector3(wheelie, transform.rotation.y, transform.rotation.z);
        Quaternion deltaRotation = Quaternion.Euler(eulerAngleVelocity * Time.deltaTime);
        eulerAngleVelocityReverse = new Vector3(ReverseWheelie, transform.rotation.y, transform.rotation.z);
        Quaternion deltaRotationReverse = Quaternion.Euler(eulerAngleVelocityReverse * Time.deltaTime);

        if (IsWheeliePressed)
        {
            // Holding lowers the rate by `speed` per second. Example: wheelie 90 with speed 30
            // gives 60 after one second held, and releasing snaps it back to 90.
            wheelie -= Time.deltaTime * speed;
            rb.MoveRotation(rb.rotation * deltaRotation);
        }
        else
        {
            wheelie = startwheelie;
        }
        if (IsWheelieReversePressed)
        {
            ReverseWheelie -= Time.deltaTime * ReverseSpeed;
            rb.MoveRotation(rb.rotation * deltaRotationReverse);
        }
        else
        {
            ReverseWheelie = startReverseWheelie;
        }
    }
    /// <summary>
    /// flipCounter becomes 1 at 30 points, then rises by 1 at 70, 100, 150, 180, 220, 260, 300, 350
    /// and 400, reaching at most 10. Example: 150 points gives 4. Between thresholds the value
    /// stays the same, but the text is still refreshed.
    /// </summary>
    void FlipCounter()
    {
        if (flipCount == 30)
        {
            isflip = true;
            if(isflip)
            {
                flipCounter = 1;
                isflip = false;
            }     
        }
        if (flipCount == 70)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 100)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 150)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 180)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 220)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 260)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 300)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 350)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        if (flipCount == 400)
        {
            isflip = true;
            if (isflip)
            {
                flipCounter = flipCounter + 1;
                isflip = false;
            }
        }
        flipCounterText.text = flipCounter.ToString();
    }
    
        /// <summary>
        /// Hooked to button pointer events. Each flag stays set until the matching up event.
        /// </summary>
        public void Wheelie_OnPointerDown()
    {
        IsWheeliePressed = true;
    }

    public void Wheelie_OnPointerUp()
    {
        IsWheeliePressed = false;
    }

    public void WheelieReverse_OnPointerDown()
    {
        IsWheelieReversePressed = true;
    }

    public void WheelieReverse_OnPointerUp()
    {
        IsWheelieReversePressed = false;
    }
}
