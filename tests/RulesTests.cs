/*
 * Checks the branches the job tests rest on: level-to-scene mapping, the carousel's ends, coin
 * shortfalls and bargains, gas and daily-reward arithmetic on restart, ad results, timer outcomes,
 * checkpoint resume, tried levels, AI traffic and indicators. Saved state is written through
 * GameConstants before World.Restart or World.Load, so that start-up code reads it.
 */
using System;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RulesTests
{
    public RulesTests() { World.Start(); }

    [Fact]
    public void SetLevelMapsLevelsFromSixOnToTheirNumberLessTwo()
    {
        // Levels 6 and 9 load scenes 4 and 7, so scene = level - 2.
        foreach (var (level, scene) in new[] { (6, 4), (9, 7) })
        {
            World.Load(level);
            Assert.Equal(scene, EngineHost.ActiveScene);
        }
    }

    [Fact]
    public void TheCarouselStopsAtItsEnds()
    {
        World.Menu.btn_Level(2);
        World.Run(0.1f);
        Assert.False(World.Shown("Btn_LeftArrow"));
        // Each step waits 1.1 s so the slide finishes and the press counts. After Buses - 1
        // presses the index is the last bus, the right arrow is hidden and the left is shown.
        // Reopening level select goes back to the first bus.
        for (int i = 1; i < Scenes.Buses; i++)
        {
            World.Run(1.1f);
            World.Menu.Btn_Right();
        }
        Assert.Equal(Scenes.Buses - 1, AllScreens.Selected_Vno);
        Assert.False(World.Shown("Btn_RightArrow"));
        Assert.True(World.Shown("Btn_LeftArrow"));
        World.Menu.btn_Back();
        World.Menu.btn_Level(2);
        Assert.True(World.Shown("Btn_RightArrow"));
    }

    [Fact]
    public void TooFewCoinsChangeNothingAndTheBargainPriceIsPaid()
    {
        World.Menu.btn_Level(3);
        // 5000 is more than the 2000 balance, so the shortfall panel opens and nothing else
        // changes.
        World.Menu.UnlockLevelWithCoins(5000);
        Assert.True(World.Shown("Panel_NotEnoughCoins"));
        Assert.True(GameConstants.GetLevelLockStatus(1));
        Assert.Equal(2000, GameConstants.GetCoins());
        World.Menu.No();
        World.Menu.btn_Level(2);
        World.Run(1.1f);
        World.Menu.Btn_Right();
        // Bargaining on bus 1 cuts its price from 1500 to 1200, and buying then pays that price:
        // 2000 - 1200 = 800.
        World.Menu.Bargain();
        Assert.True(World.Shown("Panel_Discount"));
        World.Menu.Ok();
        Assert.Equal("1200", World.Menu.txt_VehiclePrice.text);
        World.Menu.BuyVehicle();
        Assert.Equal(800, GameConstants.GetCoins());
        Assert.False(GameConstants.GetVehicleLockStatus(1));
    }

    [Fact]
    public void TimeAwayRefillsEveryUnitItCoversOnRestart()
    {
        World.Run(5);
        // With gas 3 and a day away, every missing unit is refilled up to 5 and no refill invoke
        // remains. With gas 1 and 500 s away, two units come back, giving 3, and the refill keeps
        // running.
        GameConstants.SetGas(3);
        GameConstants.SetCounter(100);
        GameConstants.SetTime(DateTime.Now.AddDays(-1).ToBinary().ToString());
        World.Restart();
        Assert.Equal(5, TopPanel.TPRef.Gas);
        Assert.True(World.Shown("GasBar4"));
        Assert.False(TopPanel.TPRef.IsInvoking("GasRefiller"));
        GameConstants.SetGas(1);
        GameConstants.SetTime(DateTime.Now.AddSeconds(-500).ToBinary().ToString());
        World.Restart();
        Assert.Equal(3, TopPanel.TPRef.Gas);
        Assert.True(TopPanel.TPRef.IsInvoking("GasRefiller"));
    }

    /// <summary>
    /// Sets the streak and a last visit daysAgo before now, then restarts so the check runs at
    /// start-up.
    /// </summary>
    static void LastVisit(double daysAgo, int streak)
    {
        GameConstants.DailyRewardStreak = streak;
        GameConstants.SetDailyRewardTime(DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
        World.Restart();
    }

    [Fact]
    public void TheDailyStreakResetsAfterADayAndStopsAtFour()
    {
        World.Run(5);
        // 2.5 days away resets the streak to 0 without opening the calendar. 1.1 days away with
        // streak 6 shows claim button 4 and stores 5.
        LastVisit(2.5, 3);
        Assert.Equal(0, GameConstants.DailyRewardStreak);
        Assert.False(World.Shown("DailyRewards"));
        LastVisit(1.1, 6);
        Assert.True(World.Shown("ClaimButton4"));
        Assert.Equal(5, GameConstants.DailyRewardStreak);
    }

    [Fact]
    public void AdFinishedGrantsByButtonNameWhetherOrNotTheAdFinished()
    {
        GameplayManager game = World.Load(2);
        // Failed or skipped ads still grant for save, repair, doubleyes and trywithad, unlike
        // freecoin in the menu tests.
        Monetization.NextResult = ShowResult.Failed;
        game.SaveCheckYes("save");
        Assert.True(World.Shown("SaveNotification"));
        game.DeathDamage();
        World.Run(0.1f);
        Monetization.NextResult = ShowResult.Skipped;
        game.SaveCheckYes("repair");
        Assert.Equal(1, game.DamageBar.fillAmount);
        Assert.False(World.Shown("Repair_Screen"));
        Monetization.NextResult = ShowResult.Skipped;
        game.DoubleRewardYes("doubleyes");
        World.Run(0.1f);
        Assert.Equal(1, EngineHost.ActiveScene);
        World.Menu.btn_Level(4);
        Monetization.NextResult = ShowResult.Skipped;
        World.Menu.WatchAd("trywithad");
        Assert.True(AllScreens.isTryingLevel);
    }

    [Fact]
    public void TheTimersEndDependsOnTheMode()
    {
        // Running out of time in level 0 shows the time-over screen. In level 2 it shows the fail
        // screen and hides the in-game UI.
        GameplayManager game = World.Load(0);
        game.TimeCount = 2;
        World.Run(2.1f);
        Assert.True(World.Shown("TimeOver_Screen"));
        game = World.Load(2);
        game.TimeCount = 2;
        World.Run(2.1f);
        Assert.True(World.Shown("Fail_Screen"));
        Assert.False(World.Shown("InGameUI_Screen"));
    }

    [Fact]
    public void ACareerLevelResumesFromItsSavedCheckpointAndTime()
    {
        // A saved index of 2 and a saved time of 240 show point 3 but not point 1 and a counter of
        // 2, and the clock reads 03:59 after a second.
        GameConstants.SetCheckPointIndex(2, 2);
        GameConstants.SetLevelSavedTime(2, 240);
        GameplayManager game = World.Load(2);
        Assert.True(World.Shown("Point3(Clone)"));
        Assert.False(World.Shown("Point1(Clone)"));
        Assert.Equal("2", game.CheckPointCount[0].text);
        World.Run(1);
        Assert.Equal("03:59", game.GameplayTime.text);
    }

    [Fact]
    public void AnEmptyBarFailsATriedLevelInsteadOfOfferingRepair()
    {
        World.Menu.btn_Level(4);
        World.Menu.WatchAd("trywithad");
        // In a tried level the last point is shown at once and retry is disabled. An empty bar
        // then fails the level rather than offering repair.
        GameplayManager game = World.Play(4);
        Assert.True(World.Shown("Point4(Clone)"));
        Assert.False(game.btn_Retry.interactable);
        game.DeathDamage();
        World.Run(0.1f);
        Assert.True(World.Shown("Fail_Screen"));
        Assert.False(World.Shown("Repair_Screen"));
    }

    [Fact]
    public void AnAICarResumesOneSecondAfterItsRaysClear()
    {
        World.Play(2);
        AICar car = World.Find("TrafficBus1").GetComponent<AICar>();
        AICar ahead = World.Find("TrafficBus2").GetComponent<AICar>();
        // A stopped bus 9 units ahead halts the car. Once that bus moves away, the car is still
        // halted 0.9 s later and moving by 1.1 s.
        ahead.SM.Pause();
        ahead.transform.position = car.transform.position + car.transform.forward * 9;
        World.Run(0.5f);
        Assert.False(car.SM.tween.IsPlaying());
        ahead.transform.position = new Vector3(0, 0, -300);
        World.Run(0.9f);
        Assert.False(car.SM.tween.IsPlaying());
        World.Run(0.2f);
        Assert.True(car.SM.tween.IsPlaying());
    }

    [Fact]
    public void ATurnIndicatorCancelsTheOther()
    {
        GameplayManager game = World.Play(2);
        // Switching sides shows the right indicator and leaves the left one off, and switching
        // back turns the right one off.
        game.TurnIndicator(1);
        game.TurnIndicator(2);
        Assert.True(World.Shown("TurnIndicatorRight"));
        World.Run(1);
        Assert.False(World.Shown("TurnIndicatorLeft"));
        game.TurnIndicator(1);
        World.Run(1);
        Assert.False(World.Shown("TurnIndicatorRight"));
    }
}
