/*
 * Exercises the menu by calling the same methods its buttons call on World.Menu, TopPanel.TPRef
 * and AudioManager.instance. Each test then checks what is shown, what GameConstants stores, which
 * scene is active, and what BannerView.Shown and the notification schedule hold.
 * Monetization.NextResult sets the outcome of the next video ad, so each ad branch can be forced.
 * Timed effects such as slides, load screens, gas refills and banner hiding are reached by
 * advancing World.Run past their delays.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Monetization;
using Xunit;

/// <summary>The menu's jobs (M1-M16), each through the scripts as a tapped button calls them.</summary>
public class MenuTests
{
    public MenuTests() { World.Start(); }

    [Fact]
    public void M1_FirstRunSetsUpAFreshInstall()
    {
        // A fresh install has 2000 coins, bus 0 and level 0 open with later ones locked, controls
        // 3, ads on, the tutorial on and no gameplay counted. The count becomes 1 only after five
        // seconds.
        Assert.Equal(2000, GameConstants.GetCoins());
        Assert.False(GameConstants.GetVehicleLockStatus(0));
        Assert.True(GameConstants.GetVehicleLockStatus(2));
        Assert.False(GameConstants.GetLevelLockStatus(0));
        Assert.True(GameConstants.GetLevelLockStatus(7));
        Assert.False(GameConstants.GetLevelWinStatus(0));
        Assert.Equal(3, GameConstants.GetControls());
        Assert.Equal(1, GameConstants.GetshowAd());
        Assert.True(GameConstants.tutorial);
        Assert.Equal(0, GameConstants.GetGameplayCount());
        World.Run(5);
        Assert.Equal(1, GameConstants.GetGameplayCount());
    }

    [Fact]
    public void M2_ScreensSwitchAndBackOpensTheExitPopup()
    {
        // Home opens the mode screen and hides the home button. Addcash opens the store and hides
        // its own button.
        World.Menu.btn_Home();
        World.Run(0.1f);
        Assert.True(World.Shown("Mode_selectScreen") && World.Shown("Settings_btn") && World.Shown("Panel_Title"));
        Assert.False(World.Shown("Home_btn"));
        World.Menu.btn_Addcash();
        World.Run(0.1f);
        Assert.True(World.Shown("Store_Screen"));
        Assert.False(World.Shown("Btn_Store"));
        // The first Back returns to the mode screen. A second Back there opens the exit popup,
        // which starts at scale 0.5 and grows to 1 within 0.3 s.
        World.Menu.btn_Back();
        Assert.True(World.Shown("Mode_selectScreen"));
        World.Menu.btn_Back();
        Assert.Equal(0.5f, World.Menu.Panel_ExitPopup.transform.localScale.x);
        World.Run(0.3f);
        Assert.Equal(1f, World.Menu.Panel_ExitPopup.transform.localScale.x, 3);
        World.Menu.Exit_No();
        Assert.False(World.Shown("Panel_ExitPopup"));
        // Career opens level select behind a load image that stays up for about eight seconds.
        World.Menu.btn_Career();
        Assert.True(World.Shown("Level_selectScreen") && World.Shown("Img_LoadScreen"));
        World.Run(8.1f);
        Assert.False(World.Shown("Img_LoadScreen"));
        // Exit_Yes asks the engine to quit, which EngineHost.Quitting records.
        World.Menu.Exit_Yes();
        Assert.True(EngineHost.Quitting);
    }

    [Fact]
    public void M3_LevelSelectOpensUnlockedLevelsAndOffersLockedOnes()
    {
        // btn_Level numbers run two above the lock index, so btn_Level(3) is lock index 1. An open
        // level goes straight to vehicle select, where Bus0 slides to the local origin within 1.1
        // s.
        World.Menu.btn_Level(2);
        Assert.True(World.Shown("Vehicle_SelectScreen") && World.Shown("Bus0"));
        World.Run(1.1f);
        Assert.Equal(Vector3.zero, World.Find("Bus0").transform.localPosition);
        World.Menu.btn_Level(3);
        Assert.True(World.Shown("UnlockOrTryLevel_Screen"));
        // A locked level offers to unlock or try it. Unlocking for 500 leaves 2000 - 500 = 1500
        // and closes the offer.
        World.Menu.UnlockLevelWithCoins(500);
        Assert.Equal(1500, GameConstants.GetCoins());
        Assert.False(GameConstants.GetLevelLockStatus(1));
        Assert.False(World.Shown("UnlockOrTryLevel_Screen"));
        World.Menu.btn_Level(4);
        // The trial ad sets the static isTryingLevel flag and opens vehicle select.
        World.Menu.WatchAd("trywithad");
        Assert.True(AllScreens.isTryingLevel);
        Assert.True(World.Shown("Vehicle_SelectScreen"));
        GameConstants.SetLevelWinStatus(0, true);
        // With only win status 0 set, the route counter reads 1 of 8.
        World.Menu.CompletedRoute();
        Assert.Equal("ROUTES UNLOCKED 1/8", TopPanel.TPRef.CompletedRouteText.text);
    }

    [Fact]
    public void M4_CarouselSlidesTheNextBusInWithItsStats()
    {
        World.Menu.btn_Level(2);
        // A press made before the slide-in finishes is ignored, so the index stays 0. After 1.1 s
        // the next press moves to bus 1.
        World.Menu.Btn_Right();
        Assert.Equal(0, AllScreens.Selected_Vno);
        World.Run(1.1f);
        World.Menu.Btn_Right();
        Assert.Equal(1, AllScreens.Selected_Vno);
        Assert.False(World.Shown("Bus0"));
        // Bus 1 is locked: it shows price 1500, a speed bar of 0.75, and the lock, buy, bargain
        // and try buttons, with the play button hidden.
        Assert.Equal("1500", World.Menu.txt_VehiclePrice.text);
        Assert.Equal(0.75f, World.Menu.Stats_Speed.fillAmount, 3);
        Assert.True(World.Shown("Img_Lock") && World.Shown("Btn_BuyVehicle") && World.Shown("Btn_Bargain") && World.Shown("Btn_TryVehicle"));
        Assert.False(World.Shown("Btn_Paly"));
        World.Run(1.1f);
        World.Menu.Btn_Left();
        Assert.Equal(0, AllScreens.Selected_Vno);
        Assert.True(World.Shown("Btn_Paly"));
        World.Menu.btn_Back();
        World.Menu.btn_Home();
        // Opening the buses from the home screen shows the same carousel, but with no play button.
        World.Menu.Buses();
        World.Run(0.1f);
        Assert.True(World.Shown("Vehicle_SelectScreen") && World.Shown("Bus0"));
        Assert.False(World.Shown("Btn_Paly"));
    }

    [Fact]
    public void M5_BuyingABusPaysItsPriceOrAsksForCoins()
    {
        World.Menu.btn_Level(2);
        World.Run(1.1f);
        World.Menu.Btn_Right();
        // Buying bus 1 pays its 1500, leaving 2000 - 1500 = 500, and unlocks it.
        World.Menu.BuyVehicle();
        Assert.Equal(500, GameConstants.GetCoins());
        Assert.False(GameConstants.GetVehicleLockStatus(1));
        World.Run(1.1f);
        World.Menu.Btn_Right();
        // With 500 left, bus 2 stays locked and the not-enough-coins panel opens. Yes on that
        // panel leads to the store in place of vehicle select.
        World.Menu.BuyVehicle();
        Assert.True(GameConstants.GetVehicleLockStatus(2));
        Assert.True(World.Shown("Panel_NotEnoughCoins"));
        World.Menu.No();
        Assert.False(World.Shown("Panel_NotEnoughCoins"));
        World.Menu.BuyVehicle();
        World.Menu.Yes();
        Assert.True(World.Shown("Store_Screen"));
        Assert.False(World.Shown("Vehicle_SelectScreen"));
    }

    [Fact]
    public void M6_TryingALockedBusMarksItTriedAndLoadsTheTryLevel()
    {
        World.Menu.btn_Level(2);
        World.Run(1.1f);
        World.Menu.Btn_Right();
        // A trial marks bus 1 as tried and loads scene 2 with SelectedLevelNo 0 and Bus1 spawned.
        World.Menu.freeTrail();
        Assert.True(GameConstants.GetIsVehicleTried(1));
        World.Run(0.1f);
        Assert.Equal(2, EngineHost.ActiveScene);
        Assert.Equal(0, AllScreens.SelectedLevelNo);
        Assert.Equal("Bus1(Clone)", World.Bus.name);
    }

    [Fact]
    public void M7_PlayUsesGasAndLoadsTheLevelAfterTwoSeconds()
    {
        World.Menu.btn_Level(3);
        // Unlocking for 0 coins opens the level without spending anything. Play then uses one unit
        // of gas, taking it from 5 to 4.
        World.Menu.UnlockLevelWithCoins(0);
        World.Menu.play();
        Assert.Equal(4, TopPanel.TPRef.Gas);
        Assert.True(World.Shown("Img_LoadScreen"));
        // The scene changes to scene 5 between 1.9 and 2.1 seconds after play.
        World.Run(1.9f);
        Assert.Equal(1, EngineHost.ActiveScene);
        World.Run(0.2f);
        Assert.Equal(5, EngineHost.ActiveScene);
    }

    [Fact]
    public void M8_FreeRoamSelectsLevelOneAndLoadsSceneThree()
    {
        // Free roam picks level 1 and, after play's two-second wait, loads scene 3.
        World.Menu.btn_Freeroam();
        Assert.Equal(1, AllScreens.SelectedLevelNo);
        Assert.True(World.Shown("Vehicle_SelectScreen") && World.Shown("Bus0"));
        World.Menu.play();
        World.Run(2.1f);
        Assert.Equal(3, EngineHost.ActiveScene);
    }

    [Fact]
    public void M9_TheCalendarOpensTheDayAfterAVisit()
    {
        // The calendar does not open on the first run. With the stored visit set to a day and a
        // minute ago and the menu restarted, it opens with streak 1 and the first claim button.
        // Claiming 100 gives 2100 and closes it.
        Assert.False(World.Shown("DailyRewards"));
        World.Run(5);
        GameConstants.SetDailyRewardTime(DateTime.Now.AddDays(-1).AddMinutes(-1).ToBinary().ToString());
        World.Restart();
        Assert.True(World.Shown("DailyRewards") && World.Shown("ClaimButton0"));
        Assert.Equal(1, GameConstants.DailyRewardStreak);
        World.Menu.DailyBonusClaim(100);
        Assert.Equal(2100, GameConstants.GetCoins());
        Assert.False(World.Shown("DailyRewards"));
    }

    [Fact]
    public void M10_AFinishedVideoAdGivesFreeCoins()
    {
        // A video ad with the default result adds 500, taking 2000 to 2500, while a skipped one
        // adds nothing.
        World.Menu.btn_Freecoins("freecoin");
        Assert.Equal(2500, GameConstants.GetCoins());
        Monetization.NextResult = ShowResult.Skipped;
        World.Menu.btn_Freecoins("freecoin");
        Assert.Equal(2500, GameConstants.GetCoins());
    }

    [Fact]
    public void M11_CoinsFromFreeRoamAreShownAndCreditedInTheMenu()
    {
        // Declining the double reward after collecting one coin in free roam shows the
        // notification with 1 earned, and confirming it credits the balance.
        World.Play(1);
        World.DriveTo(World.Find("Coin(Clone)").transform.position);
        World.DriveTo(new Vector3(0, 0, -100));
        World.Game.ExitFreeRoam();
        World.Game.DoubleRewardNo();
        World.Run(0.1f);
        Assert.True(World.Shown("DoubleCoinNotification"));
        Assert.Equal("1", World.Menu.EarnedCoins.text);
        int coins = GameConstants.GetCoins();
        World.Menu.EarnedCoinsOK();
        Assert.Equal(coins + 2, GameConstants.GetCoins());
    }

    [Fact]
    public void M12_DeleteDataWipesAndReloadsTheMenu()
    {
        // After five seconds, setting coins to 50 and opening level 1, Delete data restores the
        // fresh-install values once the menu reloads.
        World.Run(5);
        GameConstants.SetCoins(50);
        GameConstants.SetLevelLockStatus(1, false);
        World.Menu.DeleteData();
        World.Run(0.1f);
        Assert.Equal(2000, GameConstants.GetCoins());
        Assert.True(GameConstants.GetLevelLockStatus(1));
        Assert.Equal(0, GameConstants.GetGameplayCount());
    }

    [Fact]
    public void M13_SettingsPagesSlideAndApplySaves()
    {
        TopPanel top = TopPanel.TPRef;
        // Opening control settings colours the first button's text (0, 255, 25) and slides the
        // holder to x = -237 within 0.6 s. By then the text's red channel is back to 1.
        top.Btn_ControlSettings();
        Assert.Equal(new Color32(0, 255, 25, 255).ToString(), ((Color32)top.SOArr[0].ButtonText[0].color).ToString());
        World.Run(0.6f);
        Assert.Equal(-237f, top.SettingsPanelHolder.transform.localPosition.x, 2);
        Assert.Equal(1f, top.SOArr[0].ButtonText[0].color.r);
        // Back discards the arrow choice and keeps 3. Apply after Tilt saves 1 and slides the
        // holder back to 0.
        top.Btn_ControlArrow();
        top.Btn_ControlBack();
        World.Run(0.7f);
        Assert.Equal(3, GameConstants.GetControls());
        top.Btn_ControlSettings();
        World.Run(0.6f);
        top.Btn_ControlTilt();
        top.Btn_ControlApply();
        World.Run(0.7f);
        Assert.Equal(1, GameConstants.GetControls());
        Assert.Equal(0f, top.SettingsPanelHolder.transform.localPosition.x, 2);
        top.Btn_LanguageSettings();
        World.Run(0.7f);
        // Language works the same way. Back keeps 0, while setLanguage(1) followed by Apply stores
        // 2, so the stored code is not the argument itself.
        top.setLanguage(2);
        top.Btn_LanguageBack();
        World.Run(0.7f);
        Assert.Equal(0, GameConstants.GetLanguage());
        top.Btn_LanguageSettings();
        World.Run(0.7f);
        top.setLanguage(1);
        top.Btn_LanguageApply();
        World.Run(1.1f);
        Assert.Equal(2, GameConstants.GetLanguage());
        Assert.Equal(0f, top.SettingsPanelHolder.transform.localPosition.x, 2);
        // The sound toggle disables the effects source and the intro music and shows the sound-off
        // button. A second press enables the background source and the intro music.
        top.SoundOnOff();
        Assert.False(AudioManager.instance.SfxSource.enabled || top.IntroMusic.enabled);
        Assert.True(World.Shown("Btn_SoundOff"));
        top.SoundOnOff();
        Assert.True(AudioManager.instance.BackgroundSource.enabled && top.IntroMusic.enabled);
        World.Menu.btn_Settings();
        top.CloseSettings();
        Assert.False(World.Shown("Setting_Screen"));
    }

    [Fact]
    public void M14_GasIsUsedRefilledAndRemindedAbout()
    {
        TopPanel top = TopPanel.TPRef;
        // The refill period is set to 10 s. Using one gas hides bar 4, and 10.5 s later gas is
        // back to 5 and the GasRefiller invoke has stopped.
        top.TimeToRefillGas = 10;
        top.UseGas();
        Assert.Equal(4, top.Gas);
        Assert.False(World.Shown("GasBar4"));
        World.Run(10.5f);
        Assert.Equal(5, top.Gas);
        Assert.True(World.Shown("GasBar4"));
        Assert.False(top.IsInvoking("GasRefiller"));
        // After 3.1 s into a second refill, losing focus saves gas 4 and counter 7 (10 - 3 = 7
        // whole seconds left) and schedules a notification 7 s ahead. Regaining focus clears the
        // schedule.
        top.UseGas();
        World.Run(3.1f);
        EngineHost.Focus(false);
        Assert.Equal(4, GameConstants.GetGas());
        Assert.Equal(7, GameConstants.GetCounter());
        Assert.Equal(7, Assets.SimpleAndroidNotifications.NotificationManager.Scheduled[0].Delay.TotalSeconds);
        EngineHost.Focus(true);
        Assert.Empty(Assets.SimpleAndroidNotifications.NotificationManager.Scheduled);
        // A restart resumes the refill with gas 4. A loss of focus and restart 7.1 s later finds
        // the gas full.
        World.Restart();
        Assert.Equal(4, TopPanel.TPRef.Gas);
        Assert.True(TopPanel.TPRef.IsInvoking("GasRefiller"));
        World.Run(7.1f);
        EngineHost.Focus(false);
        World.Restart();
        Assert.Equal(5, TopPanel.TPRef.Gas);
        // Reloading scene 0 must leave exactly one TopPanel.
        EngineHost.LoadScene(0);
        World.Run(0.1f);
        Assert.Single(EngineHost.Live(), go => go.name == "TopPanel");
    }

    [Fact]
    public void M15_BannersAreRequestedAndHiddenWhileAdsAreOn()
    {
        // After a restart the bottom banner is shown. Career adds a centre banner for the load
        // screen, which is gone after 6.1 s, and the bottom banner is back 2 s later.
        World.Run(5);
        World.Restart();
        Assert.Contains(BannerView.Shown, b => b.Position == AdPosition.Bottom);
        World.Menu.btn_Career();
        Assert.Contains(BannerView.Shown, b => b.Position == AdPosition.Center);
        World.Run(6.1f);
        Assert.DoesNotContain(BannerView.Shown, b => b.Position == AdPosition.Center);
        World.Run(2);
        Assert.Contains(BannerView.Shown, b => b.Position == AdPosition.Bottom);
        World.Menu.btn_Career();
        // Play hides the centre banner, and returning home leaves a single banner. With ads turned
        // off, no banner remains after career.
        World.Play(2);
        Assert.DoesNotContain(BannerView.Shown, b => b.Position == AdPosition.Center);
        World.Game.Home();
        World.Run(0.1f);
        Assert.Single(BannerView.Shown);
        GameConstants.SetshowAd(false);
        World.Menu.btn_Career();
        World.Run(8.1f);
        Assert.Empty(BannerView.Shown);
    }

    [Fact]
    public void M16_OneAudioManagerPlaysAndSilences()
    {
        // A second AudioManager is destroyed within 0.1 s, and the first stays the instance.
        AudioManager first = AudioManager.instance;
        GameObject second = new GameObject("AudioManager");
        second.AddComponent<AudioManager>();
        World.Run(0.1f);
        Assert.True(second == null);
        Assert.Same(first, AudioManager.instance);
        // DisbaleMusic turns off both the background and effects sources, and EnableMusic turns
        // effects back on. The rain and snow sources switch separately.
        first.DisbaleMusic();
        Assert.False(first.BackgroundSource.enabled || first.SfxSource.enabled);
        first.EnableMusic();
        Assert.True(first.SfxSource.enabled);
        first.playRainSFXoff();
        first.playSnowSFXoff();
        Assert.False(first.RainSource.enabled || first.SnowSource.enabled);
        first.playRainSFXon();
        Assert.True(first.RainSource.enabled);
    }
}
