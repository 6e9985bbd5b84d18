/*
 * Runs the bike selection screen of a menu: the player steps through bikes with next and previous
 * buttons, buys locked ones with coins, and moves between the main menu, settings and level
 * selection panels. The shared index count picks which entry of the parallel Bikes, Tag and
 * Statistics arrays is shown. Buy_Func reads that same index, so it prices whichever bike the last
 * next or previous call left on screen. Coins and ownership live in PlayerPrefs under Coins and
 * Bike1 to Bike5, where 1 means owned and a missing or 0 value means locked. The chosen bike
 * reaches the rest of the game as a 1-based number in MyGameManager.instance.BikeSelected, and
 * Update refreshes the coin label and audio volumes every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class BikeSelection : MonoBehaviour
{
    /// <summary>
    /// The navigation methods below turn these panels on and off in sets, so that one of them is
    /// shown at a time.
    /// </summary>
    public GameObject panel_MainMenu, panel_LevelSelection, panel_BikeSelection,panel_Settings;
    /// <summary>
    /// The bike model is hidden whenever the screen is left through Func_BikeSelect or
    /// Back_BikeSelection.
    /// </summary>
    public GameObject Bike;
    public GameObject LiveBg;
    /// <summary>
    /// Tag, Bikes and Statistics are parallel arrays indexed by count. Func_BikeSelect and
    /// Back_BikeSelection address indices 0 to 4 directly, so each array needs at least five
    /// entries. Each Tag element must carry a Text component, which the buy and browse code
    /// rewrites with a price or with Unlocked.
    /// </summary>
    public GameObject[] Tag;
    public GameObject[] Bikes;
    public GameObject[] Statistics;
    /// <summary>
    /// Shown while browsing a locked bike the player cannot afford. It is distinct from
    /// txtAmountNotEnough, which Buy_Func flashes for 1.3 seconds after a failed purchase.
    /// </summary>
    public GameObject AmountNotEnough;
    public GameObject txtAmountNotEnough;
    /// <summary>
    /// On leaving this screen the cameras are swapped back: mainCamera on and bikeCam off.
    /// </summary>
    public GameObject mainCamera, bikeCam;
    /// <summary>
    /// Continue is disabled and hidden while a locked bike is shown, and Buy is the reverse. Both
    /// are toggled through the Button's interactable flag and the Image's enabled flag together.
    /// </summary>
    public Button btnContinue;
    public Button Btn_PreviousBike;
    public Button BtnNextBike;
    public Button BtnBuy;
    /// <summary>
    /// Rewritten from PlayerPrefs every frame in Update, so purchases show up without explicit
    /// label updates.
    /// </summary>
    public Text cash;
    public Text TopLevelCompleteText;

    /// <summary>
    /// Plays as the click sound in every handler and is the source whose volume the Sound slider
    /// controls.
    /// </summary>
    public AudioSource buttonSound;
    public AudioSource BGSound;
    /// <summary>
    /// These slider values feed the music and button volumes through AudioControls while the
    /// settings panel is open.
    /// </summary>
    public Slider Slider_Music, Slider_Sound;
    /// <summary>
    /// Index of the bike on display, from 0 to Bikes.Length - 1. Bike number n in BikeSelected and
    /// in the Bike key names equals count + 1.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Shows the first bike's model, tag and statistics, and hides Buy because bike 1 counts as
    /// owned from the start. Other array entries are not deactivated here.
    /// </summary>
    void Start()
    {
        Bikes[0].SetActive(true);
        Tag[0].SetActive(true);
        Statistics[0].SetActive(true);

        BtnBuy.GetComponent<Button>().interactable = false;
        BtnBuy.GetComponent<Image>().enabled = false;

        // BikeSelected is 1-based, so index 0 maps to 1.
        MyGameManager.instance.BikeSelected = 1;

        // GetInt returns 0 for a missing key, so HasKey is what tells a first run apart from a
        // balance spent down to 0. Only a first run gets the 100-coin seed.
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", 100);
            cash.text = PlayerPrefs.GetInt("Coins").ToString();
        }

        // Shows the stored level value, or 1 when the key is absent.
        TopLevelCompleteText.text = PlayerPrefs.GetInt("level", 1).ToString();

        AmountNotEnough.SetActive(false);


    }
    private void Awake()
    {
        
    }
    /// <summary>
    /// Runs every frame. It refreshes the coin label, handles Escape and applies the audio slider
    /// values.
    /// </summary>
    void Update()
    {
        cash.text = PlayerPrefs.GetInt("Coins").ToString();

        // Escape is handled only while the bike selection panel is active.
        if (Input.GetKeyDown(KeyCode.Escape) && panel_BikeSelection.activeSelf)
        {
            // With settings open, this block closes settings and keeps bike selection active. The
            // block after it therefore also runs in the same frame and moves on to the main menu.
            if (panel_Settings.activeSelf)
            {
                panel_Settings.SetActive(false);
                panel_MainMenu.SetActive(false);
                panel_BikeSelection.SetActive(true);
            }
            // Returns to the main menu with the live background and main camera shown in place of
            // the bike camera.
            if (panel_BikeSelection.activeSelf)
            {
                panel_BikeSelection.SetActive(false);
                panel_MainMenu.SetActive(true);
                LiveBg.SetActive(true);
                bikeCam.SetActive(false);
                mainCamera.SetActive(true);
            }
        }
        AudioControls();

    }

    /// <summary>
    /// Tries to buy the bike at the current count. Prices are 1000, 2000, 3000 and 5000 coins for
    /// indices 1 to 4, stored under Bike2 to Bike5. Index 0 has no branch, so a press there only
    /// plays the sound. Example: at count 2 with 2500 coins, the balance drops to 500, Bike3
    /// becomes 1, the tag reads Unlocked and Continue comes back.
    /// </summary>
    public void Buy_Func()
    {
        buttonSound.Play();
        // If the bike is already owned, the inner purchase block is skipped and no coins are
        // taken; only the Buy button is hidden.
        if (count == 1)
        {
            if (PlayerPrefs.GetInt("Coins") >= 1000)
            {
                if (PlayerPrefs.GetInt("Bike2") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "Unlocked";
                    AmountNotEnough.SetActive(false);

                    // The balance is read again rather than cached. The ownership flag is written
                    // right after the deduction, and both values go to PlayerPrefs.
                    PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - 1000));
                    PlayerPrefs.SetInt("Bike2", 1);

                }
                // This runs after the purchase block, so it sees the flag just set to 1 and hides
                // Buy in the same press.
                if (PlayerPrefs.GetInt("Bike2") == 1)
                {
                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                }
            }            
            else
            {
                // Shows the short message and hides it 1.3 seconds later. Invoke finds
                // invokeMethod by its name string, so renaming that method would stop the hide.
                txtAmountNotEnough.SetActive(true);
                Invoke("invokeMethod", 1.3f);
            }
        }
        if (count == 2)
        {
            if (PlayerPrefs.GetInt("Coins") >= 2000)
            {
                if (PlayerPrefs.GetInt("Bike3") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "Unlocked";
                    AmountNotEnough.SetActive(false);

                    PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - 2000));
                    PlayerPrefs.SetInt("Bike3", 1);

                }
                if (PlayerPrefs.GetInt("Bike3") == 1)
                {
                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                }
            }            
            else
            {
                txtAmountNotEnough.SetActive(true);
                Invoke("invokeMethod", 1.3f);
            }
        }
        if (count == 3)
        {
            if (PlayerPrefs.GetInt("Coins") >= 3000)
            {
                if (PlayerPrefs.GetInt("Bike4") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "Unlocked";
                    AmountNotEnough.SetActive(false);

                    PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - 3000));
                    PlayerPrefs.SetInt("Bike4", 1);

                }
                if (PlayerPrefs.GetInt("Bike4") == 1)
                {
                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                }
            }
            else
            {
                txtAmountNotEnough.SetActive(true);
                Invoke("invokeMethod", 1.3f);
            }
        }
        // The top bike costs 5000 rather than following the 1000 step used by the others.
        if (count == 4)
        {
            if (PlayerPrefs.GetInt("Coins") >= 5000)
            {
                if (PlayerPrefs.GetInt("Bike5") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "Unlocked";
                    AmountNotEnough.SetActive(false);

                    PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - 5000));
                    PlayerPrefs.SetInt("Bike5", 1);

                }
                if (PlayerPrefs.GetInt("Bike5") == 1)
                {
                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                }
            }            
            else
            {
                txtAmountNotEnough.SetActive(true);
                Invoke("invokeMethod", 1.3f);
            }
        }
    }
    /// <summary>
    /// Called only through Invoke from Buy_Func.
    /// </summary>
    void invokeMethod()
    {
        txtAmountNotEnough.SetActive(false);
    }
    /// <summary>
    /// Advances count, wrapping to 0, and then rebuilds the screen for the new index. That covers
    /// the Continue and Buy states, the price or Unlocked tag, the AmountNotEnough notice,
    /// BikeSelected, and which model, tag and statistics are active. Each index block sets
    /// BikeSelected even for a locked bike, so the manager holds the bike on display rather than
    /// the last owned one.
    /// </summary>
    public void Func_Next_Bike()
    {
        count++;
        // With five bikes, a press at count 4 gives 5 here, which wraps to 0.
        if (count > Bikes.Length - 1)
        {
            count = 0;
        }
        buttonSound.Play();
        if (count == 0)
        {
            AmountNotEnough.SetActive(false);

            btnContinue.GetComponent<Button>().interactable = true;
            btnContinue.GetComponent<Image>().enabled = true;

            MyGameManager.instance.BikeSelected = 1;
            // Bike1 reads as owned when its key is missing, because of the default of 1.
            if (PlayerPrefs.GetInt("Bike1", 1) == 1)
            {
                
                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
            }

            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
            // The index blocks are separate if statements, not else-if. Each block leaves count at
            // its own value, so no later block also runs.
            count = 0;
        }
        if (count == 1)
        {
            // For indices 1 to 4 the state is set in two passes. The first pass depends on whether
            // the balance reaches the price; the second comes from the checks below, which compare
            // with less than or equal. At exactly the price both passes agree, since both show Buy
            // for a locked bike.
            if (PlayerPrefs.GetInt("Coins") >= 1000)
            {
                if (PlayerPrefs.GetInt("Bike2") == 0)
                {
                    btnContinue.GetComponent<Image>().enabled = false;
                    btnContinue.GetComponent<Button>().interactable = false;

                    Tag[count].GetComponent<Text>().text = "1000";

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;
                }
                // An owned bike shows Unlocked and Continue whatever the balance.
                if (PlayerPrefs.GetInt("Bike2") == 1)
                {
                    Tag[count].GetComponent<Text>().text = "Unlocked";
                    AmountNotEnough.SetActive(false);

                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;




                }
            }
            else if(PlayerPrefs.GetInt("Bike2")==0)
            {
                // Reached when the balance is below 1000. A locked bike gets the not-enough
                // notice, while an owned one clears it.
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            // Below the price, for example 600 coins with Bike2 at 0, this still shows Buy and
            // hides Continue, while the tag keeps whatever text it last had. Pressing Buy then
            // takes Buy_Func's not-enough path.
            if(PlayerPrefs.GetInt("Coins")<=1000 && PlayerPrefs.GetInt("Bike2")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            // Restates the owned state for balances at or below the price, so an owned bike keeps
            // Continue whichever earlier branch ran.
            if (PlayerPrefs.GetInt("Coins") <= 1000 && PlayerPrefs.GetInt("Bike2")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;

                AmountNotEnough.SetActive(false);
            }

            // BikeSelected is index + 1, here 2.
            MyGameManager.instance.BikeSelected = 2;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }
        if (count == 2)
        {
            if (PlayerPrefs.GetInt("Coins") >= 2000)
            {
                if (PlayerPrefs.GetInt("Bike3") == 0)
                {
                    btnContinue.GetComponent<Image>().enabled = false;
                    btnContinue.GetComponent<Button>().interactable = false;

                    Tag[count].GetComponent<Text>().text = "2000";

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;
                }
                if (PlayerPrefs.GetInt("Bike3") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "Unlocked";

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                    AmountNotEnough.SetActive(false);
                }
            }
            else if (PlayerPrefs.GetInt("Bike3") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 2000 && PlayerPrefs.GetInt("Bike3")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 2000 && PlayerPrefs.GetInt("Bike3")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 3;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }
        if (count == 3)
        {

            if (PlayerPrefs.GetInt("Coins") >= 3000)
            {
                if (PlayerPrefs.GetInt("Bike4") == 0)
                {
                    btnContinue.GetComponent<Image>().enabled = false;
                    Tag[count].GetComponent<Text>().text = "3000";

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;
                    
                }
                if (PlayerPrefs.GetInt("Bike4") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;
                    Tag[count].GetComponent<Text>().text = "Unlocked";

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                    AmountNotEnough.SetActive(false);
                   
                }
            }
            else if (PlayerPrefs.GetInt("Bike4") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 3000 && PlayerPrefs.GetInt("Bike4")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 3000 && PlayerPrefs.GetInt("Bike4")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 4;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }
        if (count == 4)
        {

            // Index 4 uses the 5000 price, matching Buy_Func.
            if (PlayerPrefs.GetInt("Coins") >= 5000)
            {
                if (PlayerPrefs.GetInt("Bike5") == 0)
                {
                    btnContinue.GetComponent<Image>().enabled = false;
                    Tag[count].GetComponent<Text>().text = "5000";

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;
                    

                }
                if (PlayerPrefs.GetInt("Bike5") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;
                    Tag[count].GetComponent<Text>().text = "Unlocked";

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;
                    AmountNotEnough.SetActive(false);

                }
            }
            else if (PlayerPrefs.GetInt("Bike5") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 5000 && PlayerPrefs.GetInt("Bike5") == 0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 5000 && PlayerPrefs.GetInt("Bike5") == 1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 5;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
            // count is already 4 here, so this assignment leaves the index unchanged.
            count = 4;

        }
        // Reachable only when the arrays hold more than five bikes, because the wrap above
        // otherwise caps count at 4. It then holds count at 4.
        if (count == 5)
        {
            count = 4;
        }


    }
    /// <summary>
    /// Mirrors Func_Next_Bike: it steps count back, wrapping from 0 to the last index, and rebuilds
    /// the same button, tag, notice and display state for the new index. AmountNotEnough is hidden
    /// first, so only the branches for an unaffordable locked bike show it again.
    /// </summary>
    public void Func_Previous_Bike()
    {
        count--;
        // At count 0 a press gives -1, which wraps to Bikes.Length - 1, that is 4 with five bikes.
        if (count < 0)
        {
            count = Bikes.Length - 1;
        }

        AmountNotEnough.SetActive(false);
        buttonSound.Play();
        // Index 0 reads no PlayerPrefs key; bike 1 is treated as owned here without checking
        // Bike1.
        if (count == 0)
        {
            btnContinue.GetComponent<Button>().interactable = true;
            btnContinue.GetComponent<Image>().enabled = true;

            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;

             MyGameManager.instance.BikeSelected = 1;


            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
            count = 0;
        }
        if (count == 1)
        {
            AmountNotEnough.SetActive(false);

           
            if (PlayerPrefs.GetInt("Coins") >= 1000)
            {
                if (PlayerPrefs.GetInt("Bike2") == 0)
                {
                    btnContinue.GetComponent<Image>().enabled = false;
                    btnContinue.GetComponent<Button>().interactable = false;

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "1000";
                }
                if (PlayerPrefs.GetInt("Bike2") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;

                    Tag[count].GetComponent<Text>().text = "Unlocked";

                }
            }
            else if (PlayerPrefs.GetInt("Bike2") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 1000 && PlayerPrefs.GetInt("Bike2")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 1000 && PlayerPrefs.GetInt("Bike2")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }

             MyGameManager.instance.BikeSelected = 2;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }

        if (count == 2)
        {
            // Makes the next-bike button usable and visible on arriving at index 2.
            BtnNextBike.GetComponent<Button>().interactable = true;
            BtnNextBike.GetComponent<Image>().enabled = true;
            AmountNotEnough.SetActive(false);
            if (PlayerPrefs.GetInt("Coins") >= 2000)
            {
                if (PlayerPrefs.GetInt("Bike3") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = false;
                    btnContinue.GetComponent<Image>().enabled = false;

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "2000";
                }
                if (PlayerPrefs.GetInt("Bike3") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;

                    Tag[count].GetComponent<Text>().text = "Unlocked";



                }
            }
            else if (PlayerPrefs.GetInt("Bike3") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 2000 && PlayerPrefs.GetInt("Bike3")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 2000 && PlayerPrefs.GetInt("Bike3")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 3;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }
        if (count == 3)
        {
            AmountNotEnough.SetActive(false);
            if (PlayerPrefs.GetInt("Coins") >= 3000)
            {
                if (PlayerPrefs.GetInt("Bike4") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = false;
                    btnContinue.GetComponent<Image>().enabled = false;

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "3000";
                }
                if (PlayerPrefs.GetInt("Bike4") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;

                    Tag[count].GetComponent<Text>().text = "Unlocked";

                   
                }
            }
            else if (PlayerPrefs.GetInt("Bike4") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 3000 && PlayerPrefs.GetInt("Bike4")==0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 3000 && PlayerPrefs.GetInt("Bike4")==1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 4;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
        }
        if (count == 4)
        {
            AmountNotEnough.SetActive(false);

            if (PlayerPrefs.GetInt("Coins") >= 5000)
            {
                if (PlayerPrefs.GetInt("Bike5") == 0)
                {
                    btnContinue.GetComponent<Button>().interactable = false;
                    btnContinue.GetComponent<Image>().enabled = false;

                    BtnBuy.GetComponent<Button>().interactable = true;
                    BtnBuy.GetComponent<Image>().enabled = true;

                    Tag[count].GetComponent<Text>().text = "5000";


                }
                if (PlayerPrefs.GetInt("Bike5") == 1)
                {
                    btnContinue.GetComponent<Button>().interactable = true;
                    btnContinue.GetComponent<Image>().enabled = true;

                    BtnBuy.GetComponent<Button>().interactable = false;
                    BtnBuy.GetComponent<Image>().enabled = false;

                    Tag[count].GetComponent<Text>().text = "Unlocked";


                }
            }
            else if (PlayerPrefs.GetInt("Bike5") == 0)
            {
                AmountNotEnough.SetActive(true);
            }
            else
            {
                AmountNotEnough.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Coins") <= 5000 && PlayerPrefs.GetInt("Bike5") == 0)
            {
                btnContinue.GetComponent<Image>().enabled = false;
                btnContinue.GetComponent<Button>().interactable = false;

                BtnBuy.GetComponent<Button>().interactable = true;
                BtnBuy.GetComponent<Image>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Coins") <= 5000 && PlayerPrefs.GetInt("Bike5") == 1)
            {
                btnContinue.GetComponent<Image>().enabled = true;
                btnContinue.GetComponent<Button>().interactable = true;

                BtnBuy.GetComponent<Button>().interactable = false;
                BtnBuy.GetComponent<Image>().enabled = false;
            }
            MyGameManager.instance.BikeSelected = 5;
            BikeActivation_Func(count);
            TagActivation_Func(count);
            Statistics_Func(count);
            count = 4;
        }
        // Reached only when Bikes is empty, since the wrap then gives Bikes.Length - 1 = -1. count
        // is set back to 0.
        if (count == -1)
        {
            count = 0; 
        }
    }
    /// <summary>
    /// Marks bike 1 owned and bikes 2 to 4 locked. The Bike5 key and the coin balance are left as
    /// they are.
    /// </summary>
    void ResetPlayerPrefs()
    {
        PlayerPrefs.SetInt("Bike1", 1);
        PlayerPrefs.SetInt("Bike2",0);
        PlayerPrefs.SetInt("Bike3",0);
        PlayerPrefs.SetInt("Bike4",0);
    }
    /// <summary>
    /// Each of the five checks writes to Tag[count], the tag on display, and hides Buy and the
    /// notice. The checks do not depend on one another, and a missing key reads as 0 here, Bike1
    /// included.
    /// </summary>
    void SetStates()
    {
        if (PlayerPrefs.GetInt("Bike1") == 1)
        {
            Tag[count].GetComponent<Text>().text = "Unlocked";
            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;
            AmountNotEnough.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Bike2") == 1)
        {
            Tag[count].GetComponent<Text>().text = "Unlocked";
            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;
            AmountNotEnough.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Bike3") == 1)
        {
            Tag[count].GetComponent<Text>().text = "Unlocked";
            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;
            AmountNotEnough.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Bike4") == 1)
        {
            Tag[count].GetComponent<Text>().text = "Unlocked";
            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;
            AmountNotEnough.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Bike5") == 1)
        {
            Tag[count].GetComponent<Text>().text = "Unlocked";
            BtnBuy.GetComponent<Button>().interactable = false;
            BtnBuy.GetComponent<Image>().enabled = false;
            AmountNotEnough.SetActive(false);
        }
    }
    /// <summary>
    /// Confirms the choice and moves on to level selection. It hides the bike model and the other
    /// panels, switches back to the main camera, and resets the browser to bike 1's display with
    /// Continue shown and Buy hidden. BikeSelected is not touched, so the value set while browsing
    /// stays with the manager.
    /// </summary>
    public void Func_BikeSelect()
    {
        Bike.SetActive(false);
        buttonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_BikeSelection.SetActive(false);
        panel_LevelSelection.SetActive(true);
        // count returns to 0 to match the display reset below, so the next visit starts on bike 1.
        count = 0;
        LiveBg.SetActive(true);
        mainCamera.SetActive(true);
        bikeCam.SetActive(false);

        BtnBuy.GetComponent<Button>().interactable = false;
        BtnBuy.GetComponent<Image>().enabled = false;

        btnContinue.GetComponent<Button>().interactable = true;
        btnContinue.GetComponent<Image>().enabled = true;

        // Indices 0 to 4 are addressed directly, so each array must have at least five entries or
        // this throws IndexOutOfRangeException.
        Bikes[0].SetActive(true);
        Bikes[1].SetActive(false);
        Bikes[2].SetActive(false);
        Bikes[3].SetActive(false);
        Bikes[4].SetActive(false);

        Tag[0].SetActive(true);
        Tag[1].SetActive(false);
        Tag[2].SetActive(false);
        Tag[3].SetActive(false);
        Tag[4].SetActive(false);

        Statistics[0].SetActive(true);
        Statistics[1].SetActive(false);
        Statistics[2].SetActive(false);
        Statistics[3].SetActive(false);
        Statistics[4].SetActive(false);

    }
    /// <summary>
    /// Hides every bike model, then shows the one at index. index must lie within Bikes or the
    /// array access throws. The browse methods call this together with TagActivation_Func and
    /// Statistics_Func, all with the same index.
    /// </summary>
    public void BikeActivation_Func(int index)
    {
        foreach (GameObject item in Bikes)
        {
            item.SetActive(false);
        }
        Bikes[index].SetActive(true);
    }
    /// <summary>
    /// Same pattern as BikeActivation_Func, applied to the tag labels.
    /// </summary>
    public void TagActivation_Func(int index)
    {
        foreach (GameObject item in Tag)
        {
            item.SetActive(false);
        }
        Tag[index].SetActive(true);
    }
    /// <summary>
    /// Same pattern as BikeActivation_Func, applied to the statistics panels.
    /// </summary>
    public void Statistics_Func(int index)
    {
        foreach (GameObject item in Statistics)
        {
            item.SetActive(false);
        }
        Statistics[index].SetActive(true);
    }
    /// <summary>
    /// Leaves the screen for the main menu and undoes the browse state. count and BikeSelected go
    /// back to the first bike, the notice is cleared, the cameras and buttons are restored, and
    /// only index 0 of each array stays active. It ends by asking AdsManager.Instance to show an
    /// ad.
    /// </summary>
    public void Back_BikeSelection()
    {
        buttonSound.Play();
        Bike.SetActive(false);
        panel_MainMenu.SetActive(true);
        panel_BikeSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);

        count = 0;
        // Unlike Func_BikeSelect, this resets the chosen bike to 1.
        MyGameManager.instance.BikeSelected = 1;
        AmountNotEnough.SetActive(false);

        LiveBg.SetActive(true);
        mainCamera.SetActive(true);
        bikeCam.SetActive(false);

        BtnBuy.GetComponent<Button>().interactable = false;
        BtnBuy.GetComponent<Image>().enabled = false;

        btnContinue.GetComponent<Button>().interactable = true;
        btnContinue.GetComponent<Image>().enabled = true;

        Bikes[0].SetActive(true);
        Bikes[1].SetActive(false);
        Bikes[2].SetActive(false);
        Bikes[3].SetActive(false);
        Bikes[4].SetActive(false);

        Tag[0].SetActive(true);
        Tag[1].SetActive(false);
        Tag[2].SetActive(false);
        Tag[3].SetActive(false);
        Tag[4].SetActive(false);

        Statistics[0].SetActive(true);
        Statistics[1].SetActive(false);
        Statistics[2].SetActive(false);
        Statistics[3].SetActive(false);
        Statistics[4].SetActive(false);

        AdsManager.Instance.ShowAdmobUnity();

    }
    /// <summary>
    /// Called from Update every frame, but acts only while the settings panel is active. It then
    /// copies both slider values to PlayerPrefs under Music and Sound and to the two audio sources,
    /// so slider changes apply live and persist without a separate save step.
    /// </summary>
    public void AudioControls()
    {
        if (panel_Settings.activeSelf)
        {
            PlayerPrefs.SetFloat("Music", Slider_Music.value);
            PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
            BGSound.volume = Slider_Music.value;
            buttonSound.volume = Slider_Sound.value;
        }
    }
    /// <summary>
    /// Puts the global listener volume and both sliders back to 1, saves them and applies them to
    /// the sources. It also sets MyGameManager.instance.sound to 1.
    /// </summary>
    public void ResetSettings()
    {
        AudioListener.volume = 1;
        buttonSound.Play();
        Slider_Music.value = 1;
        PlayerPrefs.SetFloat("Music", Slider_Music.value);
        Slider_Sound.value = 1;
        PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
        BGSound.volume = Slider_Music.value;
        buttonSound.volume = Slider_Sound.value;
        MyGameManager.instance.sound = 1;
    }
    /// <summary>
    /// Swaps the bike selection panel for settings. From the next frame, AudioControls starts
    /// applying slider values, because it checks the settings panel.
    /// </summary>
    public void Settings_BikeSelec()
    {
        buttonSound.Play();
        panel_BikeSelection.SetActive(false);
        panel_Settings.SetActive(true);
    }
    /// <summary>
    /// Closes settings and returns to bike selection. Nothing is written here, because
    /// AudioControls already saved the values frame by frame.
    /// </summary>
    public void Apply_Settings()
    {
        buttonSound.Play();
        panel_Settings.SetActive(false);
        panel_BikeSelection.SetActive(true);
    }
}
