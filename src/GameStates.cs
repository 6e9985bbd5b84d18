/*
 * Runs the in-level flow of the gameplay scene. Awake picks a countdown from the saved level, and
 * Start shows the objective panel with time frozen and audio muted until Func_ContinueGame starts
 * play. Update handles Escape, advances the timers, fails the level when the countdown runs out
 * and copies the flip counter from the WheelieScript on the same object. The fail, complete, pause
 * and settings handlers freeze or restore time and audio, swap panels and fill their summary
 * texts. Completion also saves coins, stars and level progress. Leaving reloads GamePlay or loads
 * MainMenu behind a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStates : MonoBehaviour
{
    public GameObject[] Player;
    public GameObject Env1, Env2;
    public GameObject CompStarGO, FailStarGO;
    public GameObject panel_Gameplay, panel_LevelFail, panel_LevelComplete, panel_Pause, panel_Settings, panel_Loading,panel_Objective;
    public Slider Slider_Sound, Slider_Music;
    public Slider loadingSlider;
    public Text loadingText, levelFlips;
    public Text timer,InstructionText;
    public Text PauseTime, PauseLevel;
    public Text CompCoins, CompTime, CompLevel;
    public Text FailCoins, FailTime, FailLevel;
    public Text pauseFlips;
    public Text failedFLips;
    public Text completeFlips;
    public AudioSource buttonSound;
    public int coinsTaken;
    /// <summary>
    /// LevelPassed grows by this amount on a first completion of the highest unlocked level.
    /// </summary>
    int levelCount = 1;
    int respawnCount=0;
    float AdTimer = 31;
    int level;
    int flips;
    public int noOfCoins;
    float timeLeft;
    float TimePassed;
    /// <summary>
    /// Set true whenever play is halted by pause, settings, failure or completion, and false again
    /// after resume or settings apply.
    /// </summary>
    public bool isFinished;

    void Start()
    {
        panel_Objective.SetActive(true);
        panel_Gameplay.SetActive(false);
        Slider_Music.value = PlayerPrefs.GetFloat("Music", 1);
        Slider_Sound.value = PlayerPrefs.GetFloat("Sound", 1);
        buttonSound.volume = Slider_Sound.value;
        levelFlipsCount();
        panel_Loading.SetActive(false);
        // A time scale of 0 makes Time.deltaTime 0, so neither timer in Update moves until
        // Func_ContinueGame sets it back to 1.
        AudioListener.volume = 0f;
        Time.timeScale =0f;

    }

    private void Awake()
    {
        // Levels 1–5 get 60 seconds, 6–9 get 90 and 10–12 get 120. Any other level leaves timeLeft
        // at 0, so the first Update calls Func_LevelFail.
        if (PlayerPrefs.GetInt("level") ==1 || PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") ==3 || PlayerPrefs.GetInt("level") ==4 || PlayerPrefs.GetInt("level") ==5)
        {
            timeLeft = 60 ;
        }
        if (PlayerPrefs.GetInt("level") == 6 || PlayerPrefs.GetInt("level")== 7 || PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 9)
        {
            timeLeft = 90 ;
        }
        if (PlayerPrefs.GetInt("level") == 10 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 12)
        {
            timeLeft = 120 ;
        }
        

        level = PlayerPrefs.GetInt("level");
    }
   
    void Update()
    {

        // Pause opens only when no other panel is showing. Escape while the pause panel is showing
        // resumes instead.
        if (Input.GetKeyDown(KeyCode.Escape) && !panel_Pause.activeSelf && !panel_Settings.activeSelf && !panel_LevelComplete.activeSelf && !panel_LevelFail.activeSelf && !panel_Objective.activeSelf)
        {
            buttonSound.Play();
            Func_Pause_Game();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_Pause.activeSelf)
        {

            buttonSound.Play();
            Func_Resume_Game();
        }


        // TimePassed starts on the first frame with time scale 1 and then keeps accumulating.
        // While time is frozen, deltaTime is 0, so it holds still.
        if (TimePassed > 0 || Time.timeScale==1)
        {
            TimePassed += Time.deltaTime;
            UpdateLevelTimer(TimePassed);
        }
        // The countdown call runs after the elapsed-time call, so whenever both run, the texts it
        // writes end up showing the time left.
        if (timeLeft > 0 || Time.timeScale==1)
        {
            timeLeft -= Time.deltaTime;
            UpdateLevelTimer(timeLeft);
        }
        // Func_LevelFail checks its own panel, so calling it every frame after time runs out shows
        // the fail screen once. The loading check stops this during a scene change.
        if (timeLeft <= 0 && !panel_Loading.activeSelf)
        {
            Func_LevelFail();
            print("fail time");
        }

        if(panel_Loading.activeSelf)
        {
            panel_Pause.SetActive(false);
            panel_Settings.SetActive(false);
            panel_LevelFail.SetActive(false);
            panel_LevelComplete.SetActive(false);
            panel_Gameplay.SetActive(false);
        }
       // flips feeds the flip counts shown on the pause, fail and complete panels.
       flips = gameObject.GetComponent<WheelieScript>().flipCounter;


        AudioControls();
    }
    public void UpdateLevelTimer(float totalSeconds)
    {
        // With 119.6 seconds, minutes is 1 and seconds rounds to 60, which the next step turns
        // into 2:00.
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);
        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        // These branches test the timeLeft and TimePassed fields, not the argument, so which texts
        // are written depends on which timers are running.
        if (timeLeft > 0)
        {
            timer.text = minutes.ToString("0") + ":" + seconds.ToString("00");
            FailTime.text = minutes.ToString("0") + ":" + seconds.ToString("00");
            CompTime.text = minutes.ToString("0") + ":" + seconds.ToString("00");
        }
        if (TimePassed > 0)
        {
            timer.text = minutes.ToString("0") + ":" + seconds.ToString("00");
            PauseTime.text = minutes.ToString("0") + ":" + seconds.ToString("00");
        }

    }
    public void Func_LevelFail()
    {
        // The panel check makes repeated calls, from the countdown or from a crash, run the
        // failure only once.
        if (!panel_LevelFail.activeSelf)
        {
            Time.timeScale = 0f;
            AudioListener.volume = 0f;
           
            // The fail screen shows the saved coin total; nothing is added on failure.
            FailCoins.text = PlayerPrefs.GetInt("Coins").ToString();
            FailLevel.text = PlayerPrefs.GetInt("level").ToString();
            failedFLips.text = flips.ToString();
            isFinished = true;
            panel_Gameplay.SetActive(false);
            panel_LevelFail.SetActive(true);
            AdsManager.Instance.ShowUnityAdmob ();
        }
    }

    public void Func_LevelComplete()
    {
        if (!panel_LevelComplete.activeSelf)
        {
            noOfCoins = GameObject.Find("Canvas").GetComponent<WheelieScript>().flipCount;
            Time.timeScale = 0f;
            panel_LevelComplete.SetActive(true);
            int stars = StarsGainedInLevel();
            // Lights the first stars children of CompStarGO and stores the count under
            // Level{level}stars, the key the level selection screen reads back.
            for (int i = 0; i < stars; i++)
            {
                GameObject star = CompStarGO.transform.GetChild(i).gameObject;
                star.SetActive(true);
                PlayerPrefs.SetInt("Level" + level + "stars", stars);
            }
            panel_Gameplay.SetActive(false);
            isFinished = true;

            AudioListener.volume = 0f;
            // The award is the flip count plus a fixed 300. A flipCount of 200 with 1000 saved
            // coins gives 1500.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + (noOfCoins+300));
            // Progress advances only when this is the highest unlocked level (level equals
            // LevelPassed + 1) and the level is below 12. Replaying an earlier level changes
            // nothing.
            if (PlayerPrefs.GetInt("level") == PlayerPrefs.GetInt("LevelPassed") + 1)
            {
                if (PlayerPrefs.GetInt("level") < 12)
                {
                    PlayerPrefs.SetInt("LevelPassed", PlayerPrefs.GetInt("LevelPassed") + levelCount);
                }
            }
            CompCoins.text = PlayerPrefs.GetInt("Coins").ToString();
            CompLevel.text = PlayerPrefs.GetInt("level").ToString();
            completeFlips.text = flips.ToString();
            AdsManager.Instance.ShowUnityAdmob ();
        }
    }
    int StarsGainedInLevel()
    {
        int stars = 0;
        coinsTaken = gameObject.GetComponent<WheelieScript>().flipCount;
        // 250 or more gives 3 stars, 180–249 gives 2, 30–179 gives 1 and anything below 30 gives
        // 0. A count of 200 yields 2.
        if (coinsTaken >= 250)
        {
            stars=3;
        }
        if (coinsTaken>=180 && coinsTaken<250)
        {
            stars=2;
        }
        if (coinsTaken>=30 && coinsTaken<180)
        {
            stars=1;
        }
        return stars;
    }

    public void Func_ContinueGame()
    {
       
        buttonSound.Play();
        Time.timeScale = 1f;
        // Restores the listener to the stored sound flag, which the gameplay scene treats as 0 or
        // 1.
        AudioListener.volume = MyGameManager.instance.sound;
        panel_Objective.SetActive(false);
        panel_Gameplay.SetActive(true);
    }
    public void Func_Pause_Game()
    {
        PauseLevel.text = PlayerPrefs.GetInt("level").ToString();
        pauseFlips.text = flips.ToString();
        isFinished = true;
        buttonSound.Play();
        panel_Pause.SetActive(true);
        panel_Gameplay.SetActive(false);
        AudioListener.volume = 0f;
        Time.timeScale = 0f;
        AdsManager.Instance.ShowUnityAdmob ();
    }
    public void Func_Resume_Game()
    {
        isFinished = false;
        buttonSound.Play();
        panel_Pause.SetActive(false);
        panel_Gameplay.SetActive(true);
        AudioListener.volume = MyGameManager.instance.sound;
        Time.timeScale = 1f;
    }
    public void Func_MainMenu()
    {

        buttonSound.Play();
        Time.timeScale = 1f;
        panel_LevelFail.SetActive(false);
        panel_LevelComplete.SetActive(false);
        panel_Pause.SetActive(false);
        panel_Loading.SetActive(true);
        print("home");
        // LoadScene waits one frame first, so the loading panel turned on above is drawn before
        // the main menu starts loading.
        StartCoroutine(LoadScene());
        AdsManager.Instance.ShowAdmobUnity ();
    }

    public void Func_Next()
    {

        buttonSound.Play();
        Time.timeScale = 1f;
        panel_Loading.SetActive(true);
        panel_LevelFail.SetActive(false);
        panel_LevelComplete.SetActive(false);
        // Advances the saved level before reloading; GamePlay and this class read it again in
        // Awake.
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        SceneManager.LoadScene("GamePlay");
    }
    public void Func_Restart()
    {

        buttonSound.Play();
        panel_Loading.SetActive(true);
        panel_LevelFail.SetActive(false);
        panel_LevelComplete.SetActive(false);
        panel_Pause.SetActive(false);
        // Reloading rebuilds every object in the scene from the saved level, which stays
        // unchanged.
        SceneManager.LoadScene("GamePlay");
    }

    public void btn_Settings()
    {
        isFinished = true;
        buttonSound.Play();
        Time.timeScale = 0f;
        panel_Settings.SetActive(true);
        panel_Gameplay.SetActive(false);
    }
    public void btn_Settings_Apply()
    {
        isFinished = false;
        buttonSound.Play();
        Time.timeScale = 1f;
        panel_Settings.SetActive(false);
        panel_Gameplay.SetActive(true);
    }

    public void AudioControls()
    {
        if (panel_Settings.activeSelf)
        {
            // Runs every frame from Update while the settings panel is open, so slider changes are
            // saved at once.
            PlayerPrefs.SetFloat("Music", Slider_Music.value);
            PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
            buttonSound.volume = Slider_Sound.value;
        }
    }
    public void ResetSettings()
    {
        AudioListener.volume = 1;
        buttonSound.Play();
        Slider_Music.value = 1f;
        PlayerPrefs.SetFloat("Music", Slider_Music.value);
        Slider_Sound.value = 1f;
        PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
        buttonSound.volume = Slider_Sound.value;
        // Also resets the sound flag that resume and continue copy into the listener volume.
        MyGameManager.instance.sound = 1;
    }
    IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("MainMenu");
        // While activation is held, progress stops at 0.9. The loop allows activation at that
        // point, so the scene switches and isDone can become true.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone)
        {

            // A progress of 0.45 shows as 45%.
            loadingText.text = string.Empty + Mathf.RoundToInt(asyncOperation.progress * 100) + "%";
            loadingSlider.value = asyncOperation.progress;
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    void levelFlipsCount()
    {
        // Levels outside 1–12 leave the text as it was set in the scene.
        if (PlayerPrefs.GetInt("level") == 1 || PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 3 || PlayerPrefs.GetInt("level") == 4)
        {
            levelFlips.text = "2";
        }
        if (PlayerPrefs.GetInt("level") == 5 || PlayerPrefs.GetInt("level") == 6)
        {
            levelFlips.text = "3";
        }
        if (PlayerPrefs.GetInt("level") == 7 || PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 9)
        {
            levelFlips.text = "4";
        }
        if (PlayerPrefs.GetInt("level") == 10 || PlayerPrefs.GetInt("level") == 11 || PlayerPrefs.GetInt("level") == 12)
        {
            levelFlips.text = "5";
        }
    }
}
