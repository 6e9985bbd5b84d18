/*
 * Drives the gameplay scene through the shared Play harness and checks what a player sees and what
 * is saved. Level and Ride open a level, Wheelie holds the wheelie button for a number of seconds,
 * and Run replays scripted input such as clicks, keys, trigger entries and waits. The harness
 * output, PlayerPrefs and Time.timeScale are read back after each step. Host.Start restarts the
 * game partway through a test, so one method can check a second case from a fresh start while
 * keeping the saved prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Play
{
    [Fact]
    public void LevelSetsUpTheBikeDestinationClockAndObjective()
    {
        // Level leaves the game frozen behind the objective panel. The clock reads 1:00 before and
        // after a one-second wait because timeScale is 0.
        Level(1);
        Assert.True(Shown("Bike1"));
        Assert.Equal(Host.Find("Start1").transform.position, Host.Find("Bike1").transform.position);
        Assert.Equal(Host.Find("End1").transform.position, Host.Find("Destination").transform.position);
        // The follow camera's target must be the bike object placed at Start1, not just any bike.
        Assert.Same(Host.Find("Bike1"), Script<CameraController>().player);
        Assert.True(Shown("Levels/Level1"));
        Assert.False(Shown("Levels/Level2"));
        Assert.True(Shown("EnvironmentOne"));
        Assert.False(Shown("Snow"));
        Assert.Equal("1:00", TextOf("Canvas/Timer"));
        Assert.Equal("2", TextOf("Canvas/ObjectivePanel/FlipsNeeded"));
        Assert.True(Shown("Canvas/ObjectivePanel"));
        Assert.Equal(0f, Time.timeScale);
        Run("wait 1");
        Assert.Equal("1:00", TextOf("Canvas/Timer"));
    }

    [Theory]
    [InlineData(6, "1:30", "3", false)]
    [InlineData(8, "1:30", "4", true)]
    [InlineData(10, "2:00", "5", true)]
    public void TimeLimitFlipsNeededAndEnvironmentGoByLevel(int level, string clock, string flips, bool snow)
    {
        // Each level chooses its own clock, flip target and scenery. Levels 8 and 10 use the snow
        // set and its skybox, and level 6 keeps the first environment with no skybox.
        Level(level);
        Assert.Equal(clock, TextOf("Canvas/Timer"));
        Assert.Equal(flips, TextOf("Canvas/ObjectivePanel/FlipsNeeded"));
        Assert.Equal(snow, Shown("Snow"));
        Assert.Equal(!snow, Shown("EnvironmentOne"));
        Assert.Equal(snow ? "SnowSky" : null, RenderSettings.skybox?.name);
        Assert.Equal(Host.Find("Start" + level).transform.position, Host.Find("Bike1").transform.position);
        // Leaving for the main menu must clear fog and the skybox. Reloading level 1 afterwards
        // must not bring the snow skybox back.
        Run("click GameStates.Func_Pause_Game", "click GameStates.Func_MainMenu", "wait 1");
        Assert.False(RenderSettings.fog);
        Assert.Null(RenderSettings.skybox);
        Level(1);
        Assert.Null(RenderSettings.skybox);
    }

    [Fact]
    public void RidingStartsTheClockDrivesTheRearWheelsAndTheCameraFollows()
    {
        Ride(1);
        Run("wait 1");
        // Ride starts play, so one second takes the clock from 1:00 to 0:59.
        Assert.Equal("0:59", TextOf("Canvas/Timer"));
        Assert.Equal(0f, Get<WheelCollider>("Bike1/WheelRR").motorTorque);
        Run("key Space", "wait 0.1");
        // Holding Space gives both rear wheels a torque of 600. Before that it is 0.
        Assert.Equal(600f, Get<WheelCollider>("Bike1/WheelRR").motorTorque);
        Assert.Equal(600f, Get<WheelCollider>("Bike1/WheelRL").motorTorque);
        Vector3 bike = Host.Find("Bike1").transform.position;
        // On the ground the camera sits 10 units behind the bike and 2.5 above it. Entering the
        // inAir trigger moves it to 8 back and 3 up within one 0.02 step, and leaving the trigger
        // restores it.
        Assert.Equal(bike + new Vector3(-10, 2.5f, 0), Host.Find("Camera").transform.position);
        Run("enter inAir", "wait 0.02");
        Assert.Equal(bike + new Vector3(-8, 3, 0), Host.Find("Camera").transform.position);
        Run("exit inAir", "wait 0.02");
        Assert.Equal(bike + new Vector3(-10, 2.5f, 0), Host.Find("Camera").transform.position);
        // The output is cleared so that only banners shown from here on count. The waits so far
        // add up to 1.14 seconds, so the banner must appear between 19.94 and 20.04 seconds of
        // ride time.
        output.GetStringBuilder().Clear();
        Run("wait 18.8");
        Assert.DoesNotContain("ad: banner", output.ToString());
        Run("wait 0.1");
        Assert.Contains("ad: banner at the bottom", output.ToString());
    }

    [Fact]
    public void WheeliePointsStepTheFlipCounterAtItsThresholds()
    {
        // These are the flip-point thresholds. flipCounter must always equal the number of
        // thresholds reached, so 120 points gives 3 (30, 70 and 100) and 220 gives 6.
        int[] steps = { 30, 70, 100, 150, 180, 220, 260, 300, 350, 400 };
        Ride(1);
        WheelieScript wheelie = Script<WheelieScript>();
        Run("click WheelieScript.Wheelie_OnPointerDown");
        // This checks after every 0.02 step for 600 steps, about 12 seconds in total, so a counter
        // that lags behind a threshold for even one frame fails the test.
        for (int frame = 0; frame < 600; frame++)
        {
            Run("wait 0.02");
            Assert.Equal(steps.Count(s => wheelie.flipCount >= s), wheelie.flipCounter);
        }
        Assert.True(wheelie.flipCount >= 220);
        Assert.Equal(wheelie.flipCount.ToString(), TextOf("Canvas/GameplayPanel/FlipPoints"));
        Assert.Equal(wheelie.flipCounter.ToString(), TextOf("Canvas/GameplayPanel/Flips"));
        // The on-screen points and flip count, and the saved flipPoints pref, must all match the
        // script's fields.
        Assert.Equal(wheelie.flipCount, PlayerPrefs.GetInt("flipPoints"));

        // Tilted back out of the wheelie right at 100 points, the bike rests there.
        Host.Start();
        Ride(1);
        // Three seconds of wheelie reach exactly 100 points, which is 3 flips.
        Wheelie(3);
        Run("click WheelieScript.WheelieReverse_OnPointerDown", "wait 1", "click WheelieScript.WheelieReverse_OnPointerUp", "wait 1");
        Assert.Equal(100, Script<WheelieScript>().flipCount);
        Assert.Equal(3, Script<WheelieScript>().flipCounter);
    }

    [Fact]
    public void WheelieAndWheelieReverseTiltTheBikeOppositeWays()
    {
        Ride(1);
        Run("wait 0.5");
        Rigidbody bike = Get<Rigidbody>("Bike1");
        Wheelie(0.2f);
        // The rotation's x component is a quaternion part, not an angle. The wheelie pushes it
        // below -0.1, and the reverse wheelie must raise it by more than 0.1 again.
        float afterWheelie = bike.rotation.x;
        Assert.True(afterWheelie < -0.1f);
        Run("click WheelieScript.WheelieReverse_OnPointerDown", "wait 0.2", "click WheelieScript.WheelieReverse_OnPointerUp");
        Assert.True(bike.rotation.x > afterWheelie + 0.1f);
    }

    [Fact]
    public void TheFifthBikeEarnsFlipPoints()
    {
        // 5000 coins is exactly the price of the fifth bike. Four Next clicks from bike 1 reach
        // it.
        PlayerPrefs.SetInt("Coins", 5000);
        Run("click MainMenu.Play");
        for (int i = 0; i < 4; i++)
        {
            Run("click BikeSelection.Func_Next_Bike");
        }
        Run("click BikeSelection.Buy_Func");
        Ride(1);
        Assert.True(Shown("Bike5"));
        Wheelie(3);
        // After the same three-second wheelie, the bought bike must still be the one in play and
        // must still score points.
        Assert.True(Script<WheelieScript>().flipCount > 25);
    }

    [Fact]
    public void FinishingWithEnoughFlipsCompletesTheLevel()
    {
        Ride(1);
        // Four seconds of wheelie give 2 flips, which meets level 1's target of 2.
        Wheelie(4);
        Run("enter Destination");
        Assert.True(Shown("Fireworks"));
        // The fireworks appear at once, and the complete panel appears between 1.4 and 1.6 seconds
        // later. The game is frozen when it opens.
        Run("wait 1.4");
        Assert.False(Shown("Canvas/LevelCompletePanel"));
        Run("wait 0.2");
        Assert.True(Shown("Canvas/LevelCompletePanel"));
        Assert.Equal(0f, Time.timeScale);
        int points = Script<WheelieScript>().flipCount;
        Assert.True(Shown("Canvas/LevelCompletePanel/Stars/Star1"));
        Assert.False(Shown("Canvas/LevelCompletePanel/Stars/Star2"));
        // The coin total is the starting balance of 100, plus 300, plus the flip points. For
        // example, 150 points should give 550 coins, shown on the panel and saved.
        Assert.Equal(100 + 300 + points, PlayerPrefs.GetInt("Coins"));
        Assert.Equal((100 + 300 + points).ToString(), TextOf("Canvas/LevelCompletePanel/Coins"));
        // Level 1 passed with one star saves LevelPassed as 1 and Level1stars as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1stars"));
    }

    [Theory]
    [InlineData(9, 2)]
    [InlineData(11, 3)]
    public void StarsGoByFlipPoints(float seconds, int stars)
    {
        Ride(1);
        // Stars depend on points. A 4-second wheelie earns 1 star, 9 seconds earns 2 and 11
        // seconds earns 3.
        Wheelie(seconds);
        Run("enter Destination", "wait 1.6");
        Assert.Equal(stars, PlayerPrefs.GetInt("Level1stars"));
        Assert.Equal(stars == 3, Shown("Canvas/LevelCompletePanel/Stars/Star3"));
        Assert.True(Shown("Canvas/LevelCompletePanel/Stars/Star2"));
    }

    [Theory]
    [InlineData(1, 3)]
    [InlineData(12, 11)]
    public void LevelPassedRisesOnlyForTheNextLevelBelowTwelve(int level, int passed)
    {
        // LevelPassed only moves when the finished level is the next one after it. With 3 already
        // saved, finishing level 1 leaves it at 3. Finishing level 12 leaves 11 in place, because
        // 12 is treated as the end.
        PlayerPrefs.SetInt("LevelPassed", passed);
        Host.Start();
        Ride(level);
        Wheelie(9);
        Run("enter Destination", "wait 1.6");
        Assert.True(Shown("Canvas/LevelCompletePanel"));
        Assert.Equal(passed, PlayerPrefs.GetInt("LevelPassed"));
    }

    [Fact]
    public void TheDestinationNeedsFlipPointsAndTheLevelsFlips()
    {
        Ride(1);
        // Two seconds of wheelie give only 1 flip, so the points check passes but the flips check
        // fails.
        Wheelie(2);
        Assert.Equal(1, Script<WheelieScript>().flipCounter);
        Run("enter Destination");
        Assert.False(Shown("Fireworks"));
        Assert.True(Shown("Canvas/LevelFailPanel"));
        Assert.Equal("Not enough flips.", TextOf("Canvas/LevelFailPanel/Reason"));

        Host.Start();
        Ride(1);
        // With no wheelie at all, both checks fail. The points message is the one shown, and the
        // game freezes.
        Run("enter Destination");
        Assert.True(Shown("Canvas/LevelFailPanel"));
        Assert.Equal("Not enough flip points.", TextOf("Canvas/LevelFailPanel/Reason"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CrashingOnTheTrackOrFallingToTheGroundFailsTheLevel()
    {
        Ride(1);
        // Hitting the track during a wheelie swaps the rider for a ragdoll, hides the destination
        // and the gameplay HUD, and releases the wheelie button. The fail panel follows between
        // 2.9 and 3.1 seconds later.
        Run("click WheelieScript.Wheelie_OnPointerDown", "hit Track");
        Assert.True(Shown("Ragdoll"));
        Assert.False(Shown("Bike1/Rider"));
        Assert.False(Shown("Destination"));
        Assert.False(Shown("Canvas/GameplayPanel"));
        Assert.False(Script<WheelieScript>().IsWheeliePressed);
        Assert.Equal("Bike crashed.", TextOf("Canvas/LevelFailPanel/Reason"));
        Run("wait 2.9");
        Assert.False(Shown("Canvas/LevelFailPanel"));
        Run("wait 0.2");
        Assert.True(Shown("Canvas/LevelFailPanel"));

        Host.Start();
        Ride(1);
        // Landing on the ground gives a faster failure, between 1.9 and 2.1 seconds. The ground
        // collider must stay solid and not become a trigger.
        Run("enter ground");
        Assert.True(Shown("Bike1/Ragdoll"));
        Assert.False(Get<BoxCollider>("Ground").isTrigger);
        Run("wait 1.9");
        Assert.False(Shown("Canvas/LevelFailPanel"));
        Run("wait 0.2");
        Assert.True(Shown("Canvas/LevelFailPanel"));
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        Ride(1);
        // The one-minute clock must not fail the level at 59.9 seconds, but must fail it by 60.1.
        Run("wait 59.9");
        Assert.False(Shown("Canvas/LevelFailPanel"));
        Run("wait 0.2");
        Assert.True(Shown("Canvas/LevelFailPanel"));
        Assert.Equal("1", TextOf("Canvas/LevelFailPanel/Level"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResumeByButtonOrEscape()
    {
        Level(1);
        // While the objective panel is open, Escape does nothing. Pausing only works once
        // ContinueGame has started play.
        Run("key Escape");
        Assert.False(Shown("Canvas/PausePanel"));
        Run("click GameStates.Func_ContinueGame");
        Wheelie(4);
        Run("key Escape");
        Assert.True(Shown("Canvas/PausePanel"));
        Assert.Equal("1", TextOf("Canvas/PausePanel/Level"));
        Assert.Equal("2", TextOf("Canvas/PausePanel/Flips"));
        Assert.Equal(0f, Time.timeScale);
        // Pausing mutes audio as well as freezing time. Resuming, by a second Escape or by the
        // resume button, restores both to 1.
        Assert.Equal(0f, AudioListener.volume);
        Run("key Escape");
        Assert.False(Shown("Canvas/PausePanel"));
        Assert.True(Shown("Canvas/GameplayPanel"));
        Assert.Equal(1f, Time.timeScale);
        Run("click GameStates.Func_Pause_Game");
        Assert.Equal(0f, Time.timeScale);
        Run("click GameStates.Func_Resume_Game");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void GameplaySettingsPauseSaveWhileOpenAndReset()
    {
        Ride(1);
        Run("click GameStates.btn_Settings");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Canvas/SettingsPanel"));
        // The slider writes Sound to prefs and to the button sound straight away, before Apply.
        // Reset followed by Apply brings the value back to 1 and resumes play.
        Run("slide Canvas/SettingsPanel/Sound 0.25");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Sound", 1));
        Assert.Equal(0.25f, Get<AudioSource>("Button Sound").volume);
        Run("click GameStates.ResetSettings", "click GameStates.btn_Settings_Apply");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sound", 0));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Canvas/GameplayPanel"));
    }

    [Fact]
    public void AfterALevelTheNextTheSameAgainOrTheMenu()
    {
        Ride(1);
        Wheelie(4);
        // Next raises the saved level to 2 and opens it behind the objective panel.
        Run("enter Destination", "wait 1.6", "click GameStates.Func_Next", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.True(Shown("Levels/Level2"));
        Assert.True(Shown("Canvas/ObjectivePanel"));

        // Entering the destination on level 2 with no points fails the level. Restart must reload
        // level 2 with a fresh clock and no fail panel.
        Run("click GameStates.Func_ContinueGame", "enter Destination", "click GameStates.Func_Restart", "wait 0.1");
        Assert.True(Shown("Levels/Level2"));
        Assert.Equal("1:00", TextOf("Canvas/Timer"));
        Assert.False(Shown("Canvas/LevelFailPanel"));

        Run("click GameStates.Func_MainMenu", "wait 0.2");
        Assert.True(Shown("Canvas/MainMenuPanel"));
        Assert.Equal("2", TextOf("Canvas/Level"));
        Assert.Equal(PlayerPrefs.GetInt("Coins").ToString(), TextOf("Canvas/Coins"));
        // Passing level 1 unlocks the level 2 button in the menu.
        Assert.True(Get<UnityEngine.UI.Button>("Canvas/LevelSelectionPanel/Level2").interactable);
        // After these scene changes, exactly one object with MyGameManager may exist.
        Assert.Single(Engine.Objects, o => o.GetComponent<MyGameManager>() != null);
    }

    [Fact]
    public void ExplodingSplitsTheMeshIntoTrianglePieces()
    {
        Run("click MainMenu.Play");
        // Corner positions are captured before exploding. Each piece copies three of them, in the
        // order 0,1,2 for the first and 2,1,3 for the second.
        Vector3[] corners = Get<MeshFilter>("Bikes/Bike1").mesh.vertices;
        Run("explode Bikes/Bike1", "wait 0.1");
        Assert.False(Get<MeshRenderer>("Bikes/Bike1").enabled);
        Assert.Single(Engine.Objects, o => o.name == "Triangle 0");
        Assert.Equal(new[] { corners[0], corners[1], corners[2] }, Get<MeshFilter>("Triangle 0").mesh.vertices);
        Assert.Equal(new[] { corners[2], corners[1], corners[3] }, Get<MeshFilter>("Triangle 1").mesh.vertices);
        Run("wait 1");
        // The bike is removed after about 1.1 seconds. The pieces are still there at 4.9 seconds
        // and gone by 11.2.
        Assert.False(Exists("Bikes/Bike1"));
        Run("wait 3.8");
        Assert.True(Exists("Triangle 0"));
        Run("wait 6.3");
        Assert.False(Exists("Triangle 0"));
    }
}
