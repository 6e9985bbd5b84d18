/*
 * Drives the level selection menu. Start unlocks the buttons for every passed level plus the next
 * one and lights the stars saved for each. Func_LoadLevel saves the chosen level and loads the
 * gameplay scene behind a progress bar. Func_UnlockAllLevels only raises a flag, and Update
 * applies the purchase on the next frame. Back switches to the bike selection view and its camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject panel_MainMenu;
    public GameObject panel_LevelSelection, panel_BikeSelection;
    public GameObject Panel_loading;
    public GameObject Bikes;
    public GameObject LiveBg;
    public GameObject mainCamera;
    public GameObject bikeCam;
    public GameObject[] levelStars;
    public Button[] levelButtons;
    public Button[] Lock;
    public Button[] LockChild;
    public GameObject txtLevelLocked;
    public AudioSource buttonSound;
    int count;
    int starsGained;
    bool isUnlocked = false;
    public Text loadingText;
    public Slider loadingSlider;
    void Start()
    {
        // LevelPassed 2 opens buttons 0, 1 and 2; an empty save opens button 0 alone.
        for (int i = 0; i < PlayerPrefs.GetInt("LevelPassed") + 1; i++)
        {
            levelButtons[i].interactable = true;
            Lock[i].interactable = false;
            Lock[i].GetComponent<Image>().enabled = false;
            LockChild[i].interactable = false;
            LockChild[i].GetComponent<Image>().enabled = false;


            // Star counts are read with the key Level{i}stars, matching what GameStates writes for
            // level i, and shown on levelStars[i - 1].
            starsGained = PlayerPrefs.GetInt("Level" + i + "stars");

            for (int j = 0; j < starsGained; j++)
            {
                GameObject star = levelStars[i - 1].transform.GetChild(j).gameObject;
                star.SetActive(true);

            }
        }
    }
    void Update()
    {
        if (isUnlocked == true)
        {
            // Sets progress to 8 whatever it was, opening buttons 0 to 8. It then charges 2000
            // coins and records the purchase, so Func_UnlockAllLevels refuses it later. Clearing
            // the flag makes this block run once.
            PlayerPrefs.SetInt("LevelPassed", 8);
            for (int i = 0; i < PlayerPrefs.GetInt("LevelPassed") + 1; i++)
            {
                levelButtons[i].interactable = true;
                Lock[i].interactable = false;
                Lock[i].GetComponent<Image>().enabled = false;
            }
            PlayerPrefs.SetInt("LevelsUnlocked", 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 2000);
            isUnlocked = false;
        }
    }

    public void func_LockButtonClick()
    {
        txtLevelLocked.SetActive(true);
        Invoke("TextHide", 1f);
    }

    void TextHide()
    {
        txtLevelLocked.SetActive(false);
    }

    public void Func_LoadLevel(int level)
    {
        buttonSound.Play();
        panel_LevelSelection.SetActive(false);
        Panel_loading.SetActive(true);
        MyGameManager.instance.level_Selected = level;
        // Every pass writes the same value, so the net effect is a single save of level, which the
        // gameplay scene reads in Awake.
        for (int i = 0; i <= level; i++)
        {
            PlayerPrefs.SetInt("level", level);
        }
        AudioListener.volume = 0f;
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        yield return null;
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Gameplay");
        // While activation is held, progress stops at 0.9. The loop allows activation there, so
        // the bar shows at most about 90% before the switch.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone)
        {

            loadingText.text = string.Empty + Mathf.RoundToInt(asyncOperation.progress * 100) + "%";
            loadingSlider.value = asyncOperation.progress;
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    public void Func_UnlockAllLevels()
    {

        // Both checks must pass: at least 2000 coins and no earlier purchase.
        if (PlayerPrefs.GetInt("Coins") >= 2000 && PlayerPrefs.GetInt("LevelsUnlocked") == 0)
        {
            isUnlocked = true;
        }
    }
    public void Back()
    {
        buttonSound.Play();
        Bikes.SetActive(true);
        panel_MainMenu.SetActive(false);
        panel_BikeSelection.SetActive(true);
        Panel_loading.SetActive(false);
        panel_LevelSelection.SetActive(false);
        LiveBg.SetActive(false);
        mainCamera.SetActive(false);
        // Turns off the menu camera and background and turns on the bike camera and bikes for the
        // selection view.
        bikeCam.SetActive(true);
    }
}
