/*
 * Checks the main menu, settings, bike shop and level selection through the Play harness by
 * replaying clicks, keys, slider moves and waits. Each test reads back panel visibility, button
 * states, text, audio volumes, PlayerPrefs and the harness output, where ads and opened pages are
 * logged. Tests that need saved progress set PlayerPrefs first and then call Host.Start, so the
 * menu rebuilds from those values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpensWithCoinsLevelSavedVolumesAndABanner()
    {
        // On a fresh start the menu shows 100 coins and level 1, and logs a bottom banner.
        Assert.Equal("100", TextOf("Canvas/Coins"));
        Assert.Equal("1", TextOf("Canvas/Level"));
        Assert.Contains("ad: banner at the bottom", output.ToString());

        PlayerPrefs.SetInt("Coins", 700);
        PlayerPrefs.SetInt("level", 3);
        PlayerPrefs.SetFloat("Music", 0.4f);
        PlayerPrefs.SetFloat("Sound", 0.6f);
        // The restart rereads the coins, level and both volumes from the prefs set just above.
        Host.Start();
        Assert.Equal("700", TextOf("Canvas/Coins"));
        Assert.Equal("3", TextOf("Canvas/Level"));
        Assert.Equal(0.4f, Get<Slider>("Canvas/SettingsPanel/Music").value);
        Assert.Equal(0.4f, Get<AudioSource>("Background Music").volume);
        Assert.Equal(0.6f, Get<AudioSource>("Button Sound").volume);
    }

    [Fact]
    public void QuitDialogOpensClosesAndQuits()
    {
        Run("click MainMenu.Exit_MainMenu");
        Assert.True(Shown("Canvas/QuitPanel"));
        Run("click MainMenu.btn_NO");
        Assert.False(Shown("Canvas/QuitPanel"));
        // Escape toggles the quit panel against the main menu. Closing it this way logs an
        // interstitial ad.
        Run("key Escape");
        Assert.True(Shown("Canvas/QuitPanel"));
        Assert.False(Shown("Canvas/MainMenuPanel"));
        Run("key Escape");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.Contains("ad: interstitial", output.ToString());
        Run("click MainMenu.Exit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheStorePages()
    {
        // Both buttons must log an opened store page, one for the developer page and one for the
        // app page.
        Run("click MainMenu.More_Games", "click MainMenu.Func_RateUS");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void MenuSettingsAreSavedWhileOpenAppliedAndReset()
    {
        Run("click MainMenu.btn_Settings");
        Assert.True(Shown("Canvas/SettingsPanel"));
        Run("slide Canvas/SettingsPanel/Music 0.2", "slide Canvas/SettingsPanel/Sound 0.3");
        // Slider moves are saved and applied while the panel is open, before Apply. Reset sets
        // Music back to 1 in prefs and in the background music source.
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Music", 1));
        Assert.Equal(0.3f, Get<AudioSource>("Button Sound").volume);
        Run("click MainMenu.btn_Settings_Apply");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.False(Shown("Canvas/SettingsPanel"));
        Run("click MainMenu.ResetSettings");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Music", 0));
        Assert.Equal(1f, Get<AudioSource>("Background Music").volume);
    }

    [Fact]
    public void SettingsGoBackToThePanelTheyCameFrom()
    {
        // Settings opened from bike selection must return to bike selection on Apply, not to the
        // main menu.
        Run("click MainMenu.Play", "click MainMenu.btn_Settings");
        Assert.False(Shown("Canvas/BikeSelectionPanel"));
        Run("click MainMenu.btn_Settings_Apply");
        Assert.True(Shown("Canvas/BikeSelectionPanel"));
        Assert.False(Shown("Canvas/MainMenuPanel"));

        Run("click BikeSelection.Settings_BikeSelec");
        Run("slide Canvas/SettingsPanel/Music 0.5");
        Assert.Equal(0.5f, Get<AudioSource>("Background Music").volume);
        // Reset followed by Apply moves the Music slider back to 1 and closes the panel.
        Run("click BikeSelection.ResetSettings", "click BikeSelection.Apply_Settings");
        Assert.Equal(1f, Get<Slider>("Canvas/SettingsPanel/Music").value);
        Assert.True(Shown("Canvas/BikeSelectionPanel"));
        Assert.False(Shown("Canvas/SettingsPanel"));
    }

    [Fact]
    public void BikeSelectionCyclesTheBikesAndGoesBack()
    {
        Run("click MainMenu.Play");
        Assert.True(Shown("Bike Camera"));
        Assert.False(Shown("Main Camera"));
        Assert.True(Shown("Bikes/Bike1"));
        // Bike 2 costs 1000 and the 100-coin start cannot cover it. The not-enough notice shows,
        // Continue is off, and Buy stays clickable.
        Run("click BikeSelection.Func_Next_Bike");
        Assert.True(Shown("Bikes/Bike2"));
        Assert.False(Shown("Bikes/Bike1"));
        Assert.Equal("1000", TextOf("Canvas/BikeSelectionPanel/Price2"));
        Assert.True(Shown("Canvas/BikeSelectionPanel/AmountNotEnough"));
        Assert.False(Get<Button>("Canvas/BikeSelectionPanel/Continue").interactable);
        Assert.True(Get<Button>("Canvas/BikeSelectionPanel/Buy").interactable);
        // Going back twice from bike 2 wraps round to bike 5, and one Next wraps round to bike 1.
        Run("click BikeSelection.Func_Previous_Bike", "click BikeSelection.Func_Previous_Bike");
        Assert.True(Shown("Bikes/Bike5"));
        Assert.Equal(5, MyGameManager.instance.BikeSelected);
        Run("click BikeSelection.Func_Next_Bike");
        Assert.True(Shown("Bikes/Bike1"));
        Assert.True(Get<Button>("Canvas/BikeSelectionPanel/Continue").interactable);
        Run("click BikeSelection.Func_Previous_Bike", "click BikeSelection.Back_BikeSelection");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.True(Shown("Main Camera"));
        // Backing out while bike 5 is shown still leaves bike 1 selected.
        Assert.Equal(1, MyGameManager.instance.BikeSelected);
        Run("click MainMenu.Play");
        Assert.False(Shown("Canvas/BikeSelectionPanel/AmountNotEnough"));
        Run("key Escape");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.False(Shown("Canvas/BikeSelectionPanel"));
    }

    [Fact]
    public void AnOwnedBikeShowsUnlockedWhateverTheCoins()
    {
        PlayerPrefs.SetInt("Coins", 5000);
        // Owning bike 2 makes it show Unlocked whatever the coin balance, with Continue on and Buy
        // off.
        PlayerPrefs.SetInt("Bike2", 1);
        Run("click MainMenu.Play", "click BikeSelection.Func_Next_Bike");
        Assert.Equal("Unlocked", TextOf("Canvas/BikeSelectionPanel/Price2"));
        Assert.True(Get<Button>("Canvas/BikeSelectionPanel/Continue").interactable);
        Assert.False(Get<Button>("Canvas/BikeSelectionPanel/Buy").interactable);

        PlayerPrefs.SetInt("Coins", 100);
        Run("click BikeSelection.Func_Next_Bike", "click BikeSelection.Func_Previous_Bike");
        Assert.True(Get<Button>("Canvas/BikeSelectionPanel/Continue").interactable);
        Assert.False(Shown("Canvas/BikeSelectionPanel/AmountNotEnough"));
    }

    [Theory]
    [InlineData(1, 1000)]
    [InlineData(2, 2000)]
    [InlineData(3, 3000)]
    [InlineData(4, 5000)]
    public void BuyingABikeSpendsItsPriceAndUnlocksIt(int next, int price)
    {
        PlayerPrefs.SetInt("Coins", 6000);
        Run("click MainMenu.Play");
        for (int i = 0; i < next; i++)
        {
            Run("click BikeSelection.Func_Next_Bike");
        }
        // Bikes 2 to 5 cost 1000, 2000, 3000 and 5000. For example, with 6000 coins, buying bike 3
        // leaves 4000 and sets Bike3 to 1.
        Assert.Equal(price.ToString(), TextOf("Canvas/BikeSelectionPanel/Price" + (next + 1)));
        Run("click BikeSelection.Buy_Func");
        Assert.Equal(6000 - price, PlayerPrefs.GetInt("Coins"));
        Assert.Equal((6000 - price).ToString(), TextOf("Canvas/Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bike" + (next + 1)));
        Assert.Equal("Unlocked", TextOf("Canvas/BikeSelectionPanel/Price" + (next + 1)));
        Assert.True(Get<Button>("Canvas/BikeSelectionPanel/Continue").interactable);
        Assert.False(Get<Button>("Canvas/BikeSelectionPanel/Buy").interactable);
    }

    [Fact]
    public void TooFewCoinsShowTheNoticeForAMomentAndBuyNothing()
    {
        // 999 coins is one short of bike 2. The notice lasts more than 1.26 seconds and less than
        // 1.30, and nothing is spent or unlocked.
        PlayerPrefs.SetInt("Coins", 999);
        Run("click MainMenu.Play", "click BikeSelection.Func_Next_Bike", "click BikeSelection.Buy_Func");
        Assert.True(Shown("Canvas/BikeSelectionPanel/BuyNotEnough"));
        Run("wait 1.26");
        Assert.True(Shown("Canvas/BikeSelectionPanel/BuyNotEnough"));
        Run("wait 0.04");
        Assert.False(Shown("Canvas/BikeSelectionPanel/BuyNotEnough"));
        Assert.Equal(999, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bike2"));
    }

    [Fact]
    public void TheChosenBikeIsRiddenInTheLevel()
    {
        PlayerPrefs.SetInt("Coins", 2000);
        PlayerPrefs.SetInt("Bike3", 1);
        // Bike 3 is owned, so selecting it moves on to level selection. The level loaded 0.2
        // seconds later uses Bike3, and the camera follows it.
        Run("click MainMenu.Play", "click BikeSelection.Func_Next_Bike", "click BikeSelection.Func_Next_Bike", "click BikeSelection.Func_BikeSelect");
        Assert.True(Shown("Canvas/LevelSelectionPanel"));
        Assert.True(Shown("Main Camera"));
        Run("click LevelSelection.Func_LoadLevel 1", "wait 0.2");
        Assert.True(Shown("Bike3"));
        Assert.False(Shown("Bike1"));
        Assert.Same(Host.Find("Bike3"), Script<CameraController>().player);
    }

    [Fact]
    public void LevelSelectionShowsSavedProgressAndGoesBack()
    {
        PlayerPrefs.SetInt("LevelPassed", 2);
        PlayerPrefs.SetInt("Level1stars", 3);
        PlayerPrefs.SetInt("Level2stars", 1);
        Host.Start();
        Run("click MainMenu.Play_JetSelection");
        // LevelPassed 2 opens levels up to 3, and level 4 stays locked with its lock image. Each
        // level shows as many stars as its saved stars pref.
        Assert.True(Get<Button>("Canvas/LevelSelectionPanel/Level3").interactable);
        Assert.False(Get<Button>("Canvas/LevelSelectionPanel/Level4").interactable);
        Assert.False(Get<Image>("Canvas/LevelSelectionPanel/Level3/Lock").enabled);
        Assert.True(Get<Image>("Canvas/LevelSelectionPanel/Level4/Lock").enabled);
        Assert.True(Shown("Canvas/LevelSelectionPanel/Level1/Stars/Star3"));
        Assert.True(Shown("Canvas/LevelSelectionPanel/Level2/Stars/Star1"));
        Assert.False(Shown("Canvas/LevelSelectionPanel/Level2/Stars/Star2"));
        // Back from level selection returns to bike selection. The main menu route logs an
        // interstitial ad.
        Run("click LevelSelection.Back");
        Assert.True(Shown("Canvas/BikeSelectionPanel"));
        Run("click MainMenu.btn_JetSelection", "click MainMenu.Back_LevelSelection");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.Contains("ad: interstitial, AdMob then Unity Ads", output.ToString());
    }

    [Fact]
    public void ALockedLevelShowsItsNoticeForASecond()
    {
        // The locked notice is gone after one second.
        Run("click MainMenu.Play", "click BikeSelection.Func_BikeSelect", "click LevelSelection.func_LockButtonClick");
        Assert.True(Shown("Canvas/LevelSelectionPanel/LevelLocked"));
        Run("wait 1");
        Assert.False(Shown("Canvas/LevelSelectionPanel/LevelLocked"));
    }

    [Fact]
    public void AnUnownedBikeOrALockedLevelCannotBeStarted()
    {
        Run("click MainMenu.Play", "click BikeSelection.Func_Next_Bike", "click BikeSelection.Func_BikeSelect");
        Assert.True(Shown("Canvas/BikeSelectionPanel"));
        // An unowned bike's select button is off, so the click is logged and nothing happens.
        Assert.Contains("the button for BikeSelection.Func_BikeSelect is off", output.ToString());
        // Level 9 is locked with no progress saved, so loading it is refused and the level pref
        // stays 0.
        Run("click BikeSelection.Func_Previous_Bike", "click BikeSelection.Func_BikeSelect", "click LevelSelection.Func_LoadLevel 9");
        Assert.True(Shown("Canvas/LevelSelectionPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void UnlockAllLevelsSpendsTwoThousandCoinsOnce()
    {
        PlayerPrefs.SetInt("Coins", 4500);
        // Unlocking all levels costs 2000 and opens up to level 9. A second click charges nothing.
        Run("click LevelSelection.Func_UnlockAllLevels");
        Assert.True(Get<Button>("Canvas/LevelSelectionPanel/Level9").interactable);
        Assert.False(Get<Button>("Canvas/LevelSelectionPanel/Level10").interactable);
        Assert.Equal(2500, PlayerPrefs.GetInt("Coins"));
        Run("click LevelSelection.Func_UnlockAllLevels");
        Assert.Equal(2500, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void UnlockAllLevelsNeedsTwoThousandCoins()
    {
        // At 1999 coins, which is one short, nothing unlocks and no coins are spent.
        PlayerPrefs.SetInt("Coins", 1999);
        Run("click LevelSelection.Func_UnlockAllLevels");
        Assert.False(Get<Button>("Canvas/LevelSelectionPanel/Level2").interactable);
        Assert.Equal(1999, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void LoadingALevelSavesItShowsProgressAndOpensGamePlay()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        Host.Start();
        // Loading saves the level at once and shows the loading panel. It reads 30% after 0.02
        // seconds, and the level is playing by 0.08 seconds.
        Run("click MainMenu.Play_JetSelection", "click LevelSelection.Func_LoadLevel 4");
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        Assert.True(Shown("Canvas/LoadingPanel"));
        Run("wait 0.02");
        Assert.Equal("30%", TextOf("Canvas/LoadingPanel/Progress"));
        Assert.Equal(0.3f, Get<Slider>("Canvas/LoadingPanel/ProgressBar").value, 3);
        Run("wait 0.06");
        Assert.True(Shown("GamePlay"));
        Assert.True(Shown("Levels/Level4"));
    }
}
