/*
 * Drives whole levels through the World helper. Each test plays or loads a level, moves the bus
 * with World.DriveTo or lets time pass with World.Run, and then checks shown objects,
 * GameplayManager fields and the values GameConstants stores. The coin sums here start from the
 * fresh-install balance of 2000 checked in MenuTests.M1. A check made right after a call such as
 * SaveCheckYes sees its immediate effect, and effects that take time are checked only after a Run.
 */
using UnityEngine;
using Xunit;

/// <summary>The levels' jobs (L1-L9), played from the menu.</summary>
public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so World.Start runs once before each one.
    /// </summary>
    public LevelTests() { World.Start(); }

    [Fact]
    public void L1_ALevelStartsAsItsNumberSays()
    {
        // Play takes two arguments only here. The asserts that follow expect Bus2, the tutorial
        // image, the damage bar, the first checkpoint and the steering controls, with the
        // checkpoint total reading "/ 4".
        GameplayManager game = World.Play(2, 2);
        Assert.Equal("Bus2(Clone)", World.Bus.name);
        Assert.True(World.Shown("TutorialImage") && World.Shown("btn_Home") && World.Shown("DamageBarObject") && World.Shown("Point1(Clone)"));
        Assert.True(World.Shown("SteeringControlEnableDisable"));
        Assert.False(World.Shown("btn_Exit"));
        Assert.Equal("/ 4", game.CheckPointCount[1].text);
        // The tutorial image is expected to be gone after five seconds. Fog is off in this level,
        // on after loading level 6, and off again in level 1.
        World.Run(5);
        Assert.False(World.Shown("TutorialImage"));
        Assert.False(RenderSettings.fog);
        World.Load(6);
        Assert.True(RenderSettings.fog);
        // Level 1 is free roam: it shows the exit button and a coin but no damage bar, and its
        // timer text stays empty after more than a second.
        game = World.Load(1);
        Assert.False(RenderSettings.fog);
        Assert.True(World.Shown("btn_Exit") && World.Shown("Coin(Clone)"));
        Assert.False(World.Shown("DamageBarObject"));
        World.Run(1.1f);
        Assert.Equal("", game.GameplayTime.text);
    }

    [Fact]
    public void L2_TheTimerCountsDownInMinutesAndSeconds()
    {
        GameplayManager game = World.Play(2);
        // One second after the start the text reads 04:59, so the clock counts down from 05:00 in
        // minutes and seconds.
        World.Run(1);
        Assert.Equal("04:59", game.GameplayTime.text);
    }

    [Fact]
    public void L3_ACheckpointIsSavedWithItsTimeOrRefused()
    {
        GameplayManager game = World.Play(2);
        // Reaching a checkpoint freezes time (timeScale 0) and asks whether to save, and the point
        // that was hit is kept in HittedCheckpoint.
        World.DriveTo(World.Point(1));
        Assert.Equal(0, Time.timeScale);
        Assert.True(World.Shown("SaveCheckPoint_Screen"));
        Assert.Equal("Point1(Clone)", game.HittedCheckpoint.name);
        // Saving sets the checkpoint index to 1, stores the remaining time and adds 100 coins:
        // 2000 + 100 = 2100. Time runs again only after the notification is confirmed.
        game.SaveCheckYes("save");
        Assert.True(World.Shown("SaveNotification"));
        game.SaveNotificationOk();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, GameConstants.GetCheckPointIndex(2));
        Assert.Equal(game.TimeCount, GameConstants.GetLevelSavedTime(2));
        Assert.Equal(2100, GameConstants.GetCoins());
        Assert.True(World.Shown("Point2(Clone)") && World.Shown("ArrowIndicator1(Clone)") && World.Shown("Reward100"));
        // Declining at point 2 resumes time without saving. Point 3 is expected to have a solid
        // collider rather than a trigger, so reaching it opens no save screen, shows point 4 and
        // leaves the saved index at 1.
        World.DriveTo(World.Point(2));
        game.SaveCheckNo();
        Assert.Equal(1, Time.timeScale);
        Assert.False(World.Find("Point3(Clone)").GetComponent<CapsuleCollider>().isTrigger);
        World.DriveTo(World.Point(3));
        Assert.False(World.Shown("SaveCheckPoint_Screen"));
        Assert.True(World.Shown("Point4(Clone)"));
        Assert.Equal(1, GameConstants.GetCheckPointIndex(2));
    }

    [Fact]
    public void L4_TheFinalPointWinsAndUnlocksTheNextLevel()
    {
        GameplayManager game = World.Play(2);
        World.DriveTo(World.Point(1));
        game.SaveCheckYes("save");
        game.SaveNotificationOk();
        World.DriveTo(World.Point(2));
        game.SaveCheckNo();
        World.DriveTo(World.Point(3));
        // Point 4 is the last of the four. Winning sets win status 0, clears lock index 1, and
        // resets the saved checkpoint index and saved time for level 2 to 0.
        World.DriveTo(World.Point(4));
        Assert.True(World.Shown("Win_Screen"));
        Assert.True(GameConstants.GetLevelWinStatus(0));
        Assert.False(GameConstants.GetLevelLockStatus(1));
        Assert.Equal(0, GameConstants.GetCheckPointIndex(2));
        // A fast finish earns three stars, and the balance lands between 2500 and 2600 on top of
        // the 100 from the saved checkpoint.
        Assert.Equal(3, GameConstants.GetStars(2));
        Assert.InRange(GameConstants.GetCoins(), 2500, 2600);
        Assert.Equal(0, GameConstants.GetLevelSavedTime(2));
        // The clock must stop once the win screen is up, so its text is unchanged 1.1 seconds
        // later, by which time the first star is shown.
        string time = game.GameplayTime.text;
        World.Run(1.1f);
        Assert.True(World.Shown("WinStar0"));
        Assert.Equal(time, game.GameplayTime.text);
        // Recomputing the stars with 70 seconds left gives two instead of three.
        game.TimeCount = 70;
        game.Stars_Score();
        Assert.Equal(2, GameConstants.GetStars(2));
        game.WinScreen_Next(1);
        World.Run(0.1f);
        Assert.True(World.Shown("Level_selectScreen"));
    }

    [Fact]
    public void L5_FourHitsOpenTheRepairScreenAndTheRepairAdRefills()
    {
        GameplayManager game = World.Play(2);
        for (int hit = 1; hit <= 4; hit++)
        {
            // Each hit on the traffic bus takes a quarter off the bar, leaving 0.75, 0.5, 0.25 and
            // then 0, compared to three decimals. Driving back to the origin between hits keeps
            // the contacts apart.
            World.DriveTo(World.Find("TrafficBus1").transform.position);
            Assert.Equal(1 - hit * 0.25f, game.DamageBar.fillAmount, 3);
            World.DriveTo(Vector3.zero);
        }
        // An empty bar offers the repair screen. The "repair" ad refills the bar at once, and the
        // screen is gone a tenth of a second later.
        Assert.True(World.Shown("Repair_Screen"));
        game.SaveCheckYes("repair");
        Assert.Equal(1, game.DamageBar.fillAmount);
        World.Run(0.1f);
        Assert.False(World.Shown("Repair_Screen"));
    }

    [Fact]
    public void L6_FreeRoamCoinsAreCollectedAndDoubledByAnAd()
    {
        // Leaving free roam returns to scene 1, and a second Play then starts a fresh free-roam
        // run.
        World.Play(1).ExitFreeRoam();
        World.Run(0.1f);
        Assert.Equal(1, EngineHost.ActiveScene);
        GameplayManager game = World.Play(1);
        GameObject coin = World.Find("Coin(Clone)");
        // Driving through the coin and then away collects it. The count becomes 1, the doubled
        // offer reads 2, and a new Coin(Clone) replaces the destroyed one.
        World.DriveTo(coin.transform.position);
        World.DriveTo(new Vector3(0, 0, -100));
        Assert.Equal(1, game.CollectedCoins);
        Assert.Equal("1", game.IngameCoinText.text);
        Assert.Equal("2", game.DoubleCoinText.text);
        // coin == null uses Unity's overloaded equality, which is true for a destroyed object.
        Assert.True(coin == null && World.Shown("Coin(Clone)"));
        game.ExitFreeRoam();
        // Taking the double reward returns to the menu with 2 shown as earned coins.
        Assert.True(World.Shown("DoubleReward_Screen"));
        game.DoubleRewardYes("doubleyes");
        World.Run(0.1f);
        Assert.Equal(1, EngineHost.ActiveScene);
        Assert.Equal("2", World.Menu.EarnedCoins.text);
    }

    [Fact]
    public void L7_ControlsAreChosenAndSaved()
    {
        GameplayManager game = World.Play(2);
        // The saved control codes are 2 for tap and 3 for steering. Choosing one shows its panel
        // and closes the selector.
        game.setControls();
        Assert.True(World.Shown("ControlSelect_Screen"));
        game.TapControl();
        Assert.Equal(2, GameConstants.GetControls());
        Assert.True(World.Shown("TapControlEnableDisable"));
        Assert.False(World.Shown("SteeringControlEnableDisable") || World.Shown("ControlSelect_Screen"));
        game.SteeringControl();
        Assert.Equal(3, GameConstants.GetControls());
        // DriveReverse(2) sets the static isReverse flag and shows the reverse sprite.
        // DriveReverse(1) clears the flag and shows the drive sprite.
        game.DriveReverse(2);
        Assert.True(GameplayManager.isReverse);
        Assert.Equal("reverse pressed", game.btn_Reverse.image.sprite.name);
        game.DriveReverse(1);
        Assert.False(GameplayManager.isReverse);
        Assert.Equal("drive pressed", game.btn_Drive.image.sprite.name);
    }

    [Fact]
    public void L8_IndicatorsBlinkAndASecondPressStopsThem()
    {
        GameplayManager game = World.Play(2);
        // A turn indicator blinks: it is shown at once, hidden after 0.11 s and shown again 0.1 s
        // later. Pressing the same side again stops it, leaving it hidden.
        game.TurnIndicator(1);
        Assert.True(World.Shown("TurnIndicatorLeft"));
        World.Run(0.11f);
        Assert.False(World.Shown("TurnIndicatorLeft"));
        World.Run(0.1f);
        Assert.True(World.Shown("TurnIndicatorLeft"));
        game.TurnIndicator(1);
        World.Run(0.5f);
        Assert.False(World.Shown("TurnIndicatorLeft"));
        // The parking indicator lights both sides together, and a second press turns both off.
        game.ParkingIndicatorOnOff();
        Assert.True(World.Shown("ParkingIndicatorLeft") && World.Shown("ParkingIndicatorRight"));
        game.ParkingIndicatorOnOff();
        World.Run(0.5f);
        Assert.False(World.Shown("ParkingIndicatorLeft") || World.Shown("ParkingIndicatorRight"));
    }

    [Fact]
    public void L9_PauseStopsTimeAndLeadsOn()
    {
        GameplayManager game = World.Play(2);
        // Pausing must freeze the clock text through two seconds of World time.
        game.PauseMenu();
        string time = game.GameplayTime.text;
        World.Run(2);
        Assert.Equal(time, game.GameplayTime.text);
        Assert.True(World.Shown("Pause_Screen"));
        game.Resume();
        Assert.Equal(1, Time.timeScale);
        Assert.False(World.Shown("Pause_Screen"));
        game.PauseMenu();
        // Retry from pause restores timeScale 1 and builds a new GameplayManager in scene 4. Home
        // from there returns to scene 1.
        game.Retry();
        World.Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(game, World.Game);
        Assert.Equal(4, EngineHost.ActiveScene);
        World.Game.Home();
        World.Run(0.1f);
        Assert.Equal(1, EngineHost.ActiveScene);
    }
}
