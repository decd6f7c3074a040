/*
 * Runs one session of a bus-driving level, with its behaviour chosen by
 * AllScreens.SelectedLevelNo. Level 0 is a timed try level, 1 is free roam with coin pickup, and
 * higher numbers are checkpoint levels whose progress, remaining time, stars, score and coins are
 * saved through GameConstants. Awake registers the static instance and reads the saved control
 * scheme. Start then spawns the chosen bus, sets up the HUD for the level, restores the countdown
 * and spawns the next checkpoint or a coin. Update watches the damage bar and refreshes the coin
 * and checkpoint texts every frame, while a self-restarting one-second Timer coroutine counts down
 * and opens a screen at zero. The public methods are UI handlers that switch panels, save progress
 * and load scene 1, and Time.timeScale ties them together: pausing sets it to 0, which also
 * freezes the timer, fog and blink coroutines because they wait in scaled time.
 */
using System.Collections;
using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;

using Holoville.HOTween;

using UnityEngine.SceneManagement;




public class GameplayManager : MonoBehaviour
{



    /// <summary>
    /// Text fields for the countdown (filled as mm:ss by Timer) and other HUD readouts.
    /// </summary>
    public Text GameplayTime, speed,TimeOverBuyThisVehicle;

    [Header("Game Panels")]
    public GameObject Panel_Gas,

        TapControlEnableDisable,
        SteeringControlEnableDisable,
        GasOver_Screen,

        TimeOver_Screen,
        DoubleReward_Screen,

        Win_Screen,

        Fail_Screen,

        HUD_Screen,

        Pause_Screen,
        SaveCheckPoint_Screen,
        SaveNotification,

        Repair_Screen,
        InGameUI_Screen,

        ControlSelect_Screen;


    [Space(10f)]
    public GameObject[] Bus;

    public Image DamageBar;
    public Button btn_Drive, btn_Reverse, btn_Home, btn_Exit, btn_Retry, btn_FailRetry;

    [HideInInspector]
    public GameObject HittedCheckpoint;



    /// <summary>
    /// Static, so it outlives scene loads. Start resets it to false so each session begins in
    /// drive.
    /// </summary>
    public static bool isReverse;

    public GameObject Panel_ControlsHolder;

    /// <summary>
    /// 2 selects tap controls and 3 selects the steering wheel. With 1, Start leaves both control
    /// panels as the scene has them.
    /// </summary>
    [Range(1, 3)]
    public int controlIndex;

    /// <summary>
    /// Seconds left on the countdown. Timer lowers it by one each second, and SaveNotificationOk
    /// stores it as the level's saved time.
    /// </summary>
    public int TimeCount;
    public int Score;
    public int Stars;
    public int coins, CollectedCoins;
    public int Next;


    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    float GasCounter;

    public GameObject InstantiatedVehicle;

    public LevelData[] LevelDefiner;

    /// <summary>
    /// Singleton reference. Only the first instance to reach Awake claims it.
    /// </summary>
    public static GameplayManager GamePlayRef;

    public Sprite DriveButtonUnpressed,
                DriveButtonpressed,
                ReverseButtonUnpressed,
            ReverseButtonpressed;


    /// <summary>
    /// Toggle state of each blinker. The *PlayIndicator flags keep the matching blink loop running,
    /// and clearing one ends that loop within one 0.2 s cycle.
    /// </summary>
    bool RightIndicator;
    bool LeftIndicator, ParkingPlayIndicator;
    bool LeftPlayIndicator;
    bool RightPlayIndicator;

    void Awake()
    {

        if (GamePlayRef == null)
        {

          

            GamePlayRef = this;
        }






        // The centre banner is hidden first. A normal banner is requested only when the saved ad
        // flag equals 1.
        AdMobAds.AdMobRef.HideBannerCentre();

        //if show ad = 1
        if (GameConstants.GetshowAd() == 1)
        {
            AdMobAds.AdMobRef.RequestBanner();
        }




        // Loads the saved scheme before Start reads controlIndex to pick the control panel.
        controlIndex = GameConstants.GetControls();

    }

    public GameObject[] WinStars;
    public Text WinScore, WinCoins, WinTime;
    public Text[] CheckPointCount;
    public Text IngameCoinText, CollectedCoinText,DoubleCoinText;
    /// <summary>
    /// Index of the next star StarActiveDelay reveals. It is never reset, so a second call only
    /// reveals stars beyond those already shown.
    /// </summary>
    int starNo;

    public GameObject CollidedObject;
    public GameObject DamageBarObject;
    public GameObject Reward100;
    public GameObject TutorialImage;

    /// <summary>
    /// Waits 5 seconds of scaled time, then hides the tutorial and clears GameConstants.tutorial so
    /// Start skips it on later runs.
    /// </summary>
    IEnumerator tutorialOff() {
        yield return new WaitForSeconds(5);
       
        TutorialImage.gameObject.SetActive(false);
        GameConstants.tutorial=false;
    }
    void Start()
    {
        // Creates a fresh empty object in the scene as a placeholder until a collision replaces
        // the reference.
        CollidedObject = new GameObject();
        // The bus chosen in the menu.
        InstantiatedVehicle = Instantiate(Bus[AllScreens.Selected_Vno]);
        InGameUI_Screen.gameObject.SetActive(true);

        // The tutorial only applies to checkpoint levels (number above 1).
        if (GameConstants.tutorial && AllScreens.SelectedLevelNo >1) {
            TutorialImage.gameObject.SetActive(true);
            StartCoroutine(tutorialOff());
        }
        else if (!GameConstants.tutorial && AllScreens.SelectedLevelNo > 1)
        {
            TutorialImage.gameObject.SetActive(false);
        }

        // During a try run of a checkpoint level, both retry buttons are disabled.
        if (AllScreens.isTryingLevel && AllScreens.SelectedLevelNo > 1)
        {
            btn_Retry.interactable = false;
            btn_FailRetry.interactable = false;
        }
        else if (!AllScreens.isTryingLevel && AllScreens.SelectedLevelNo > 1)
        {
            btn_Retry.interactable = true;
            btn_FailRetry.interactable = true;
        }

        // Fills the checkpoint counter once before the first Update.
        SavedCheckPointCount();
        print("this is selected level no " + AllScreens.SelectedLevelNo);







        // Free roam has no damage bar and swaps the home button for an exit button.
        if (AllScreens.SelectedLevelNo == 1)
        {
            btn_Home.gameObject.SetActive(false);

            btn_Exit.gameObject.SetActive(true);
           
            DamageBarObject.gameObject.SetActive(false);

        }


        else if (AllScreens.SelectedLevelNo > 1)
        {
            btn_Home.gameObject.SetActive(true);
            btn_Exit.gameObject.SetActive(false);
            DamageBarObject.gameObject.SetActive(true);


        }



        // The free-roam counter starts at zero each session, because SetFreeRoamCollectedCoins
        // shows it directly.
        CollectedCoins = 0;
        isReverse = false;
        // Spawns the first objective, either a checkpoint or a coin.
        SetLevel();

        // Levels 6 and 9 switch fog on and thicken it gradually through callFog.
        if ((AllScreens.SelectedLevelNo == 6) || (AllScreens.SelectedLevelNo == 9))
        {

            RenderSettings.fog = true;
            callFog();
        }

        if (controlIndex == 3)
        {
            TapControlEnableDisable.gameObject.SetActive(false);
            SteeringControlEnableDisable.gameObject.SetActive(true);

        }
        else if (controlIndex == 2)

        {
            TapControlEnableDisable.gameObject.SetActive(true);
            SteeringControlEnableDisable.gameObject.SetActive(false);


        }





        // The try level always gets its full time, for example 4 minutes becomes 240 seconds.
        // Level 1 starts no timer here.
        if (AllScreens.SelectedLevelNo == 0)
        {

            TimeCount = LevelDefiner[AllScreens.SelectedLevelNo].LevelTimeInMinutes * 60;

            StartCoroutine(Timer());

        }


        if (AllScreens.SelectedLevelNo > 1)
        {
            int OriginalLevelTimer = LevelDefiner[AllScreens.SelectedLevelNo].LevelTimeInMinutes * 60;



            // Index 0 means no checkpoint is saved, so the saved time is subtracted from the full
            // time. For example, 300 - 0 gives the full 300 seconds.
            if (GameConstants.GetCheckPointIndex(AllScreens.SelectedLevelNo) == 0)
            {

                TimeCount = OriginalLevelTimer - GameConstants.GetLevelSavedTime(AllScreens.SelectedLevelNo);

                StartCoroutine(Timer());
            }

            else if (GameConstants.GetCheckPointIndex(AllScreens.SelectedLevelNo) > 0)
            {
                // This reduces to the saved time itself. For example, with a full time of 300 and
                // 180 saved, 300 - (300 - 180) = 180 seconds remain.
                TimeCount = OriginalLevelTimer - (OriginalLevelTimer - GameConstants.GetLevelSavedTime(AllScreens.SelectedLevelNo));

                StartCoroutine(Timer());
            }

        }


        // Level 2, resumed from checkpoint 3, thickens fog without enabling RenderSettings.fog
        // here.
        if ((AllScreens.SelectedLevelNo == 2) && (GameConstants.GetCheckPointIndex(AllScreens.SelectedLevelNo) == 3)) {
            callFog();
        }

        // Clears the exit and reward flags that DoubleRewardYes and DoubleRewardNo set, so they do
        // not carry over from an earlier session.
        AllScreens.IsFreeRoamExit = false;
        AllScreens.IsDoubleReward = false;
    }


    void Update()
    {
        // VehicleDamage lowers the bar in exact 0.25 steps, so four hits from full reach exactly 0
        // and the == 0 test fires. Normal play offers repair, while a try run fails outright.
        if ((DamageBar.fillAmount == 0) && (!AllScreens.isTryingLevel))
        {
            Repair_Screen.gameObject.SetActive(true);
        }
        else if ((DamageBar.fillAmount == 0) && (AllScreens.isTryingLevel))
        {
            // The check keeps the fail screen from being re-activated on every frame while the bar
            // stays empty.
            if (!Fail_Screen.gameObject.activeSelf)
            {
                Fail_Screen.gameObject.SetActive(true);
            }

        }

        // Checkpoint levels show the saved coin total. Levels 0 and 1 show this session's
        // collected coins.
        if(AllScreens.SelectedLevelNo>1)
        SetInGameCoins();

        else
            SetFreeRoamCollectedCoins();

        SavedCheckPointCount();
    }
    /// <summary>
    /// Grades a finished level by the seconds still left on TimeCount. It saves stars and the
    /// accumulated score, adds a random coin reward to the saved total and records the time used.
    /// </summary>
    public void Stars_Score()
    {
        int OriginalLevelTimer = LevelDefiner[AllScreens.SelectedLevelNo].LevelTimeInMinutes * 60;
        int CurrentTimeCount = TimeCount;

        int UsedTimeCount = OriginalLevelTimer - CurrentTimeCount;


        // Worked example: 5 minutes gives 300 s, so the thresholds are 90, 60 and 30 s. With 100 s
        // left the player gets 3 stars and 400–500 coins.
        double ThreeStarTime = OriginalLevelTimer * 0.3;
        double TwoStarTime = OriginalLevelTimer * 0.2;
        double OneStarTime = OriginalLevelTimer * 0.1;

        // ThreeStarTime or more left gives 3 stars, TwoStarTime or more gives 2, anything less 1.
        if (CurrentTimeCount >= ThreeStarTime)
        {
            Stars = 3;
            GameConstants.SetStars(AllScreens.SelectedLevelNo, Stars);

            //stores the score
            Score += CurrentTimeCount;
            GameConstants.SetScore(AllScreens.SelectedLevelNo, Score);

            //random no from 400-500
            coins = Random.Range(400, 501);
        }
        else if (CurrentTimeCount >= TwoStarTime)
        {
            Stars = 2;
            GameConstants.SetStars(AllScreens.SelectedLevelNo, Stars);

            //stores the score
            Score += CurrentTimeCount;
            GameConstants.SetScore(AllScreens.SelectedLevelNo, Score);

            //random no from 300-400
            coins = Random.Range(300, 401);
        }
        else if (CurrentTimeCount <= OneStarTime || CurrentTimeCount >= 0)
        {
            Stars = 1;
            GameConstants.SetStars(AllScreens.SelectedLevelNo, Stars);

            //stores the score
            Score += CurrentTimeCount;
            GameConstants.SetScore(AllScreens.SelectedLevelNo, Score);

            //random no from 200-300
            coins = Random.Range(200, 301);
        }


        // Stars are revealed over time after this method returns, while the texts below are filled
        // at once.
        StartCoroutine(StarActiveDelay());

        WinScore.text = Score.ToString();
        WinCoins.text = coins.ToString();


        // With 200 seconds used, the text reads "03:20s".
        int minutesUsed = UsedTimeCount / 60;

        int secondsUsed = UsedTimeCount % 60;
        WinTime.text = string.Format("{0:00}:{1:00}s", minutesUsed, secondsUsed);

        // Adds the reward to the stored total and records the time used for this level.
        GameConstants.SetCoins(GameConstants.GetCoins() + coins);
        GameConstants.SetLevelCompletedTime(AllScreens.SelectedLevelNo, UsedTimeCount);
    }

    IEnumerator StarActiveDelay()
    {


        // Each star pops to 1.5 scale, becomes visible after 0.5 s and shrinks back to 1 over 0.5
        // s. With 3 stars this takes about 1.5 s.
        while (starNo < Stars)
        {
            HOTween.To(WinStars[starNo].transform, 0.01f, new TweenParms()
                .Prop("localScale", new Vector3(1.5f, 1.5f, 1.5f)));
            yield return new WaitForSeconds(0.5f);
            print("animating");
            WinStars[starNo].gameObject.SetActive(true);

            HOTween.To(WinStars[starNo].transform, 0.5f, new TweenParms()
               .Prop("localScale", new Vector3(1f, 1f, 1f)));


            starNo++;
        }




    }


    /// <summary>
    /// Stores the button name on AdManager, then shows a rewarded video only when ads are enabled.
    /// Time is not resumed here.
    /// </summary>
    public void SaveCheckYes(string btn_Name)
    {
        AdManager.instance.Btn_Name = btn_Name;


        if (GameConstants.GetshowAd() == 1)
        {
            AdManager.instance.ShowVideoAd();
        }

        SaveCheckPoint_Screen.SetActive(false);
        AudioManager.instance.playButtonSound();

    }
    public void SaveCheckNo()
    {

        // Declining the save resumes the game and spawns the next point, Point[index + 1], with a
        // solid collider instead of a trigger.
        Time.timeScale = 1;
        print("hitted checkpoint index " + HittedCheckpoint.gameObject.GetComponent<CheckPointIndex>().CheckPoint_Index);

        int CheckPointindex = HittedCheckpoint.gameObject.GetComponent<CheckPointIndex>().CheckPoint_Index;

        GameObject Point = Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].Point[CheckPointindex + 1]);
        Point.GetComponent<CapsuleCollider>().isTrigger = false;
        SaveCheckPoint_Screen.gameObject.SetActive(false);
        AudioManager.instance.playButtonSound();
    }
    /// <summary>
    /// Accepting the save spawns the next point and the arrow for index - 1, so it needs a hit
    /// checkpoint index of at least 1. It then saves that index, grants 100 coins and stores the
    /// remaining seconds for Start to restore later.
    /// </summary>
    public void SaveNotificationOk()
    {
        int CheckPointindex = HittedCheckpoint.gameObject.GetComponent<CheckPointIndex>().CheckPoint_Index;
        print(CheckPointindex);
        Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].Point[CheckPointindex + 1]);
        Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].ArrowIndicator[CheckPointindex -1]);

        // This runs before SaveCheckPoint, so the counter still shows the old index until the next
        // Update refreshes it.
        SavedCheckPointCount();

        print("hitted checkpoint index " + HittedCheckpoint.gameObject.GetComponent<CheckPointIndex>().CheckPoint_Index);

        SaveCheckPoint(HittedCheckpoint.gameObject.GetComponent<CheckPointIndex>().CheckPoint_Index);
        GameConstants.SetCoins(GameConstants.GetCoins() + 100);




        Time.timeScale = 1;
        SaveNotification.gameObject.SetActive(false);

        GameConstants.SetLevelSavedTime(AllScreens.SelectedLevelNo,GameplayManager.GamePlayRef.TimeCount);

        rewardAnimation();
        AudioManager.instance.playButtonSound();
    }



    public void VehicleDamage()
    {
        print(" damaging");
        // Four hits empty a full bar: 1 → 0.75 → 0.5 → 0.25 → 0.
        DamageBar.fillAmount = DamageBar.fillAmount - 0.25f;
    }
    public void DeathDamage()
    {
        // An empty bar makes Update open the repair or fail screen on the next frame.
        DamageBar.fillAmount = 0;
    }
    public void setControls()
    {
        ControlSelect_Screen.gameObject.SetActive(true);
        AudioManager.instance.playButtonSound();
    }


    /// <summary>
    /// Passes the chosen next step to AllScreens and clears the level's saved time so a later start
    /// gets the full countdown. Scene 1 loads on the next frame, so the lines after LoadScene still
    /// run.
    /// </summary>
    public void WinScreen_Next(int next)
    {

        AllScreens.Next = next;
        AdMobAds.AdMobRef.HideBanners();
        GameConstants.SetLevelSavedTime(AllScreens.SelectedLevelNo, 0);
        SceneManager.LoadScene(1);
        InGameUI_Screen.gameObject.SetActive(true);
        AudioManager.instance.playButtonSound();



    }
    public void WinScreen_Home()
    {
        AllScreens.CurrentScreenNo = 1;
        AdMobAds.AdMobRef.HideBanners();
        GameConstants.SetLevelSavedTime(AllScreens.SelectedLevelNo, 0);
        Win_Screen.gameObject.SetActive(false);
        SceneManager.LoadScene(1);
        InGameUI_Screen.gameObject.SetActive(true);
        AudioManager.instance.playButtonSound();
    }


    /// <summary>
    /// Hides the win screen and hands level setup to AllScreens without loading a scene.
    /// </summary>
    public void WinScreen_Retry()
    {
        AdMobAds.AdMobRef.HideBanners();
        GameConstants.SetLevelSavedTime(AllScreens.SelectedLevelNo, 0);
        Win_Screen.gameObject.SetActive(false);
        AllScreens.AllScreenRef.SetLevel();
        AudioManager.instance.playButtonSound();
    }


    /// <summary>
    /// Saves scheme 2 so Awake restores tap controls on the next load.
    /// </summary>
    public void TapControl()
    {
        controlIndex = 2;
        GameConstants.SetControls(controlIndex);

        TapControlEnableDisable.gameObject.SetActive(true);
        SteeringControlEnableDisable.gameObject.SetActive(false);
        ControlSelect_Screen.gameObject.SetActive(false);
        AudioManager.instance.playButtonSound();
    }
    public void SteeringControl()
    {
        controlIndex = 3;
        GameConstants.SetControls(controlIndex);

        TapControlEnableDisable.gameObject.SetActive(false);
        SteeringControlEnableDisable.gameObject.SetActive(true);
        ControlSelect_Screen.gameObject.SetActive(false);
        AudioManager.instance.playButtonSound();
    }
    /// <summary>
    /// 1 selects drive and 2 selects reverse. Any other value changes nothing.
    /// </summary>
    public void DriveReverse(int ButtonNO)
    {
        if (ButtonNO == 1)
        {
            btn_Drive.image.sprite = DriveButtonpressed;
            btn_Reverse.image.sprite = ReverseButtonUnpressed;
            isReverse = false;

        }
        else if (ButtonNO == 2)
        {
            btn_Drive.image.sprite = DriveButtonUnpressed;
            btn_Reverse.image.sprite = ReverseButtonpressed;
            isReverse = true;
        }
    }


    public void callFog()
    {

        StartCoroutine(fog());
    }

    /// <summary>
    /// Density added per step. Starting from 0, reaching the 0.03 cap takes about 30 steps, roughly
    /// 30 seconds.
    /// </summary>
    float den=0.001f;
    /// <summary>
    /// Each run waits one scaled second, adds den once and starts a fresh copy of itself until the
    /// density reaches 0.03.
    /// </summary>
    IEnumerator fog()
    {

        yield return new WaitForSeconds(1f);
        if (RenderSettings.fogDensity < 0.03f)
            {
                RenderSettings.fogDensity += den;
                StartCoroutine(fog());
            }

    }

    /// <summary>
    /// Level 0 is the try level, level 1 is free roam, and every other number is a checkpoint
    /// level.
    /// </summary>
    public void SetLevel()
    {

        if (AllScreens.SelectedLevelNo == 0)
        {
            TryLevel(AllScreens.SelectedLevelNo);
        }
        else if (AllScreens.SelectedLevelNo == 1)
        {
            FreeRoamLevel(AllScreens.SelectedLevelNo);
        }
        else
        {
            Level(AllScreens.SelectedLevelNo);
        }
    }

    void Level(int SelectedLevel)
    {
        // A normal run resumes from the saved checkpoint index. If the index is at or past
        // Point.Length, nothing is spawned.
        if (!AllScreens.isTryingLevel)
        {
            print(LevelDefiner.Length);


            int CheckPointindex = GameConstants.GetCheckPointIndex(AllScreens.SelectedLevelNo);

            if (CheckPointindex == 0)
            {
                // Index 0 and the positive in-range case spawn the same next point,
                // Point[CheckPointindex + 1]. When CheckPointindex is the last valid index,
                // CheckPointindex + 1 overflows the array.
                Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].Point[CheckPointindex + 1]);

            }

            else if ((CheckPointindex > 0) && (CheckPointindex < LevelDefiner[AllScreens.SelectedLevelNo].Point.Length))
            {
                Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].Point[CheckPointindex + 1]);
                print("else temp not 0");
            }
        }

        else
        {
            // A try run skips straight to the last point in the array, the finish.
            Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].Point[LevelDefiner[AllScreens.SelectedLevelNo].Point.Length - 1]);
            print("finish index" + LevelDefiner[AllScreens.SelectedLevelNo].Point.Length);
        }




    }

    /// <summary>
    /// Only logs. The try level's timer is started in Start.
    /// </summary>
    void TryLevel(int SelectedLevel)
    {

        print(LevelDefiner.Length);


        print(LevelDefiner[SelectedLevel].LevelTimeInMinutes);
    }

    void FreeRoamLevel(int SelectedLevel)
    {
        print(LevelDefiner.Length);

        RandomCoinSpawn();
    }


    /// <summary>
    /// Places one coin on a random point. The int Random.Range excludes max, so the index runs from
    /// 0 to Point.Length - 1.
    /// </summary>
    public void RandomCoinSpawn()
    {
        int min = 0;
        int max = LevelDefiner[AllScreens.SelectedLevelNo].Point.Length;
        GameObject Coin = Instantiate(LevelDefiner[AllScreens.SelectedLevelNo].CoinPrefab);
        Coin.transform.position = LevelDefiner[AllScreens.SelectedLevelNo].Point[Random.Range(min, max)].transform.position;
    }

    public void SavedCheckPointCount()
    {
        
        CheckPointCount[0].text = GameConstants.GetCheckPointIndex(AllScreens.SelectedLevelNo).ToString();
        //length-1 for first free check point
        CheckPointCount[1].text ="/ "+(LevelDefiner[AllScreens.SelectedLevelNo].Point.Length-1).ToString();

    }

    public void SetInGameCoins()
    {
        IngameCoinText.text = GameConstants.GetCoins().ToString();

    }

    /// <summary>
    /// Ticks once per scaled second and restarts itself until TimeCount reaches exactly 0. Then it
    /// opens time-over on the try level, double reward in free roam, or the fail screen with a
    /// sound on checkpoint levels.
    /// </summary>
    IEnumerator Timer()
    {

        yield return new WaitForSeconds(1f);

        TimeCount = TimeCount - 1;
        // For example, 125 seconds displays as "02:05".
        int minutes = TimeCount / 60;

        int seconds = TimeCount % 60;
        GameplayTime.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        if (TimeCount != 0)
        {
            StartCoroutine(Timer());
        }
        else
        {
            StopCoroutine("Timer");
            if (AllScreens.SelectedLevelNo == 0)
            {
                TimeOver_Screen.gameObject.SetActive(true);
            }


            else if (AllScreens.SelectedLevelNo == 1)
            {
               
                DoubleReward_Screen.SetActive(true);
            }
            else
            {
                AudioManager.instance.PlayGameOverSound();
                Fail_Screen.gameObject.SetActive(true);
                InGameUI_Screen.gameObject.SetActive(false);
            }

        }
    }

    public void SetFreeRoamCollectedCoins()
    {
        IngameCoinText.text = CollectedCoins.ToString();
        CollectedCoinText.text = CollectedCoins.ToString();
        DoubleCoinText.text = (CollectedCoins * 2).ToString();
    }
   


    /// <summary>
    /// If any coins were collected, the player is offered a doubled reward. Otherwise scene 1 loads
    /// directly.
    /// </summary>
    public void ExitFreeRoam()
    {


        Pause_Screen.gameObject.SetActive(false);

        if (CollectedCoins > 0)
        {
            DoubleReward_Screen.SetActive(true);

        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }


    /// <summary>
    /// The flags are stored on AllScreens before the ad, so they are already set when the ad flow
    /// continues. The ad is shown only when the saved flag equals 1.
    /// </summary>
    public void DoubleRewardYes(string Btn_Name)
    {

        AllScreens.IsFreeRoamExit = true;
        AllScreens.IsDoubleReward = true;
        AdManager.instance.Btn_Name = Btn_Name;

        DoubleReward_Screen.gameObject.SetActive(false);

        if (GameConstants.GetshowAd() == 1)
        {
            AdManager.instance.ShowAd();
        }

        AudioManager.instance.playButtonSound();

    }
    /// <summary>
    /// Resumes time before loading scene 1, since pausing set it to 0.
    /// </summary>
    public void DoubleRewardNo()
    {

        AllScreens.IsFreeRoamExit = true;
        AllScreens.IsDoubleReward = false;
        DoubleReward_Screen.SetActive(false);


        Time.timeScale = 1;


        SceneManager.LoadScene(1);
        AudioManager.instance.playButtonSound();

    }
    /// <summary>
    /// 1 toggles the left blinker and 2 the right. Pressing one side clears the other side's flags,
    /// so its loop finishes its current cycle with the lamp off.
    /// </summary>
    public void TurnIndicator(int i)
    {
        if (i == 1)
        {


            //Left Indicator Clicked


            //right indicator false
            RightPlayIndicator = false;
            RightIndicator = false;

            //stop right indicator coroutine
            StopCoroutine(RightIndicatorBlink());


            // Flips the left blinker between on and off on each press.
            if (!LeftIndicator)
            {
                //left indicator on
                LeftIndicator = true;
            }
            else if (LeftIndicator)
            {
                //left indicator off
                LeftIndicator = false;
            }

            //if left indicator on then true
            if (LeftIndicator)
            {
                LeftPlayIndicator = true;
                StartCoroutine(LeftIndicatorBlink());
            }

            //if left indicator off then false
            else if (!LeftIndicator)
            {
                // Switches the lamp off at once instead of waiting for the loop to see its cleared
                // flag.
                MSVehicleControllerFree.VehicleIndicator.TurnIndicator[0].SetActive(false);

                LeftPlayIndicator = false;
                Debug.Log("stop Coroutine");

                StopCoroutine(LeftIndicatorBlink());
            }


        }

        if (i == 2)
        {
            //right Indicator Clicked


            //left indicator false
            LeftPlayIndicator = false;
            LeftIndicator = false;

            //stop left indicator coroutine
            StopCoroutine(LeftIndicatorBlink());


            // Flips the right blinker between on and off on each press.
            if (!RightIndicator)
            {
                //Right indicator on
                RightIndicator = true;
            }
            else if (RightIndicator)
            {
                //Right indicator off
                RightIndicator = false;
            }

            //if right indicator on then true
            if (RightIndicator)
            {
                RightPlayIndicator = true;
                StartCoroutine(RightIndicatorBlink());
            }

            //if right indicator off then false
            else if (!RightIndicator)
            {

                MSVehicleControllerFree.VehicleIndicator.TurnIndicator[1].SetActive(false);

                RightPlayIndicator = false;
                Debug.Log("stop Coroutine");
                StopCoroutine(RightIndicatorBlink());
            }
        }




    }

    /// <summary>
    /// Blinks at 5 Hz: 0.1 s on, then 0.1 s off. The flag is checked only at the start of each
    /// cycle, so the loop always leaves with the lamp off.
    /// </summary>
    public IEnumerator LeftIndicatorBlink()
    {

        while (LeftPlayIndicator)
        {
            MSVehicleControllerFree.VehicleIndicator.TurnIndicator[0].SetActive(true);

            yield return new WaitForSeconds(0.1f);

            Debug.Log("stopping");
            MSVehicleControllerFree.VehicleIndicator.TurnIndicator[0].SetActive(false);
            yield return new WaitForSeconds(0.1f);

        }

    }

    public IEnumerator RightIndicatorBlink()
    {


        while (RightPlayIndicator)
        {
            MSVehicleControllerFree.VehicleIndicator.TurnIndicator[1].SetActive(true);


            yield return new WaitForSeconds(0.1f);



            Debug.Log("stopping");
            MSVehicleControllerFree.VehicleIndicator.TurnIndicator[1].SetActive(false);
            yield return new WaitForSeconds(0.1f);

        }

    }


    /// <summary>
    /// The condition always holds, so each call flips the hazard flag. The coroutine started on the
    /// off press exits at once because its loop sees false.
    /// </summary>
    public void ParkingIndicatorOnOff()
    {

        if (ParkingPlayIndicator != !ParkingPlayIndicator)
        {

            ParkingPlayIndicator = !ParkingPlayIndicator;
        }
        

        StartCoroutine(ParkingIndicatorBlink());
    }

    /// <summary>
    /// Both hazard lamps blink together on the same 0.1 s on/off rhythm as the turn signals.
    /// </summary>
    public IEnumerator ParkingIndicatorBlink()
    {

        while (ParkingPlayIndicator)
        {
            MSVehicleControllerFree.VehicleIndicator.ParkingIndicator[0].SetActive(true);
            MSVehicleControllerFree.VehicleIndicator.ParkingIndicator[1].SetActive(true);

            yield return new WaitForSeconds(0.1f);

            Debug.Log("stopping");
            MSVehicleControllerFree.VehicleIndicator.ParkingIndicator[0].SetActive(false);
            MSVehicleControllerFree.VehicleIndicator.ParkingIndicator[1].SetActive(false);
            yield return new WaitForSeconds(0.1f);

        }

    }



    public void Horn()
    {

        AudioManager.instance.PlayplayerBusHorn();
    }
    /// <summary>
    /// A time scale of 0 freezes physics and every scaled wait in this class, including Timer, fog
    /// and the blinkers.
    /// </summary>
    public void PauseMenu()
    {

        Time.timeScale = 0;
        Pause_Screen.gameObject.SetActive(true);
        AudioManager.instance.playButtonSound();
    }
    /// <summary>
    /// Restores time before handing level setup to AllScreens.
    /// </summary>
    public void Retry()
    {


        Pause_Screen.gameObject.SetActive(false);
        Time.timeScale = 1;

        AllScreens.AllScreenRef.SetLevel();


        AudioManager.instance.playButtonSound();

    }
    /// <summary>
    /// Loads scene 1 without restoring Time.timeScale.
    /// </summary>
    public void Home()
    {

        Pause_Screen.gameObject.SetActive(false);


        SceneManager.LoadScene(1);
        AudioManager.instance.playButtonSound();
    }
    public void Resume()
    {

        Pause_Screen.gameObject.SetActive(false);


        Time.timeScale = 1;
        AudioManager.instance.playButtonSound();
    }




    /// <summary>
    /// Stores the checkpoint for the current level. Start and Level read it back to resume from
    /// here.
    /// </summary>
    public void SaveCheckPoint(int CPindex)
    {
        GameConstants.SetCheckPointIndex(AllScreens.SelectedLevelNo, CPindex);
    }

    /// <summary>
    /// Shows the +100 badge for 2 seconds of scaled time.
    /// </summary>
    public void rewardAnimation()
    {
        Reward100.gameObject.SetActive(true);
        StartCoroutine(deactive100reward());

    }
    IEnumerator deactive100reward()
    {
        yield return new WaitForSeconds(2);
        Reward100.gameObject.SetActive(false);



    }






}
