/*
 * Drives the main menu scene by showing one UI panel at a time from button callbacks and the
 * Escape key. The panels are main menu, bike selection, level selection, settings and quit. At
 * start the saved music and sound levels are loaded into the sliders. While settings is open,
 * every frame copies the slider values into PlayerPrefs and both audio sources. Play swaps the
 * menu camera for the bike camera so the bikes are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject panel_MainMenu;
    public GameObject panel_LevelSelection;
    public GameObject panel_JetSelection;
    public GameObject panel_Quit;
    public GameObject panel_Settings;
    public GameObject Bikes;
    public GameObject Live_Bg;
    public Text TopLevelCompleteText;
    public Text TopCoinsText;
    public AudioSource ButtonSound;
    public AudioSource BGSound;
    public GameObject mainCamera, bikeCam;
    public Slider Slider_Sound, Slider_Music;
     /// <summary>
     /// `count` is 1 on a selection panel and 0 on the main menu or quit panel, and this class
     /// never reads it. `setting` records which panel opened settings: 0 for the main menu, 1 for
     /// bike selection.
     /// </summary>
     int count, setting;
    private float AdTimer = 31f;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1f;
        AudioListener.volume = 1;
        // Both keys default to 1 when nothing is saved. The sliders are set first so the audio
        // sources below copy the slider values.
        Slider_Music.value = PlayerPrefs.GetFloat("Music", 1);
        Slider_Sound.value = PlayerPrefs.GetFloat("Sound", 1);
        BGSound.volume = Slider_Music.value;
        ButtonSound.volume = Slider_Sound.value;
        AdsManager.Instance.ShowBannerAtBottom();
    }

    /// <summary>
    /// Runs before Start, so the counters are filled before the first frame. Coins default to 100
    /// and level to 1.
    /// </summary>
    private void Awake()
    {
        TopCoinsText.text = PlayerPrefs.GetInt("Coins", 100).ToString();
        TopLevelCompleteText.text = PlayerPrefs.GetInt("level", 1).ToString();
    }


    void Update()
    {
        // The chain is else-if, so one Escape press moves exactly one step. From the main menu
        // with settings closed it opens quit; from any other open panel it returns to the main
        // menu.
        if (Input.GetKeyDown(KeyCode.Escape) && panel_MainMenu.activeSelf == true && panel_Settings.activeSelf == false)
        {
            ButtonSound.Play();
            panel_MainMenu.SetActive(false);
            panel_Quit.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_Quit.activeSelf == true)
        {
            ButtonSound.Play();
            panel_Quit.SetActive(false);
            panel_MainMenu.SetActive(true);
            // Leaving the quit panel with Escape also requests an ad, which the No button does
            // not.
            AdsManager.Instance.ShowUnityAdmob();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_LevelSelection.activeSelf == true)
        {
            ButtonSound.Play();
            panel_LevelSelection.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_Settings.activeSelf == true)
        {
            ButtonSound.Play();
            panel_Settings.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && panel_JetSelection.activeSelf == true)
        {
            ButtonSound.Play();
            panel_JetSelection.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        // Runs every frame after the Escape handling, so slider changes take effect live.
        AudioControls();
    }
    public void Play()
    {
        ButtonSound.Play();
        Bikes.SetActive(true);
        panel_MainMenu.SetActive(false);
        panel_JetSelection.SetActive(true);
        panel_Quit.SetActive(false);
        panel_LevelSelection.SetActive(false);
        Live_Bg.SetActive(false);
        mainCamera.SetActive(false);
        bikeCam.SetActive(true);
        count = 1;
    }
    public void Play_JetSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_JetSelection.SetActive(false);
        panel_Quit.SetActive(false);
        panel_LevelSelection.SetActive(true);
        count = 1;
    }
    public void Back_LevelSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_JetSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 0;
        AdsManager.Instance.ShowAdmobUnity();
    }
    public void btn_JetSelection()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_JetSelection.SetActive(true);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 1;
    }
    public void btn_Settings()
    {
        ButtonSound.Play();
        // These are separate ifs, but the first hides the main menu. Both fire only when bike
        // selection was also showing, and then `setting` ends as 1.
        if (panel_MainMenu.activeSelf==true)
        {
            panel_Settings.SetActive(true);
            panel_MainMenu.SetActive(false);
            Live_Bg.SetActive(true);
            setting = 0;
        }
        if (panel_JetSelection.activeSelf == true)
        {
            panel_Settings.SetActive(true);
            panel_JetSelection.SetActive(false);
            Live_Bg.SetActive(false);
            setting = 1;
        }
    }
    public void btn_Settings_Apply()
    {
        ButtonSound.Play();
        // Returns to the panel that opened settings. The sliders were already saved by
        // AudioControls.
        if (setting == 0)
        {
            panel_Settings.SetActive(false);
            panel_MainMenu.SetActive(true);
        }
        if (setting == 1)
        {
            panel_Settings.SetActive(false);
            panel_JetSelection.SetActive(true);
        }
    }
    public void AudioControls()
    {
        // Saving every frame, not only on Apply, keeps the values however settings is closed.
        if (panel_Settings.activeSelf == true)
        {
            PlayerPrefs.SetFloat("Music", Slider_Music.value);
            PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
            BGSound.volume = Slider_Music.value;
            ButtonSound.volume = Slider_Sound.value;
        }
    }
    /// <summary>
    /// This also resets the shared `sound` flag, so MyGameManager.instance must already exist.
    /// </summary>
    public void ResetSettings()
    {
        AudioListener.volume = 1;
        ButtonSound.Play();
        Slider_Music.value =1;
        PlayerPrefs.SetFloat("Music", Slider_Music.value);
        Slider_Sound.value =1;
        PlayerPrefs.SetFloat("Sound", Slider_Sound.value);
        BGSound.volume = Slider_Music.value;
        ButtonSound.volume = Slider_Sound.value;
        MyGameManager.instance.sound =1;     
    }
    public void btn_NO()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(true);
        panel_JetSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(false);
        count = 0;
    }
    public void Exit_MainMenu()
    {
        ButtonSound.Play();
        panel_MainMenu.SetActive(false);
        panel_JetSelection.SetActive(false);
        panel_LevelSelection.SetActive(false);
        panel_Quit.SetActive(true);
        count = 0;
    }
    public void More_Games()
    {
        ButtonSound.Play();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");

    }
    public void Func_RateUS()
    {
        ButtonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.stuntgame");
    }
    public void Exit()
    {
        ButtonSound.Play();
        Application.Quit();
    }
}
