/*
 * A persistent singleton that runs the settings panel and a gas meter that refills over time. The
 * settings buttons slide SettingsPanelHolder sideways with HOTween, briefly flash the pressed
 * button green through short coroutines, and write the chosen control or language index to
 * GameConstants only when Apply is pressed. UseGas spends gas by hiding GasBar entries, and
 * GasRefiller adds one unit back every TimeToRefillGas seconds, driven by InvokeRepeating once a
 * second. On losing focus the gas, time and countdown are saved and a notification is scheduled;
 * on Start, InitialGasCheck reads them back and credits the refills earned while away.
 */
using UnityEngine;
using System.Collections;
using Assets.SimpleAndroidNotifications;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{
    /// <summary>
    /// The handlers use SOArr[0] for the first settings page (control, language and sound buttons),
    /// SOArr[1] for the control choices and SOArr[2] for the language choices.
    /// </summary>
    public  SettingsObjects[] SOArr;
    
    public int NumberOfLevels;
    public int Gas;

    public int MaxGas;
    /// <summary>
    /// Counts the missing units: Start sets it to MaxGas - Gas, UseGas raises it up to MaxGas, and
    /// each refill lowers it. LocalNotification uses it to work out how long until the tank is
    /// full.
    /// </summary>
    private int NoOfGasUsed = 0;
    /// <summary>
    /// Seconds needed to refill one unit, and the starting value of Counter for each countdown.
    /// </summary>
    public int TimeToRefillGas;


    // gas refiller
    private int Counter;
    

   
   
    /// <summary>
    /// Holds 1 for tilt, 2 for arrows and 3 for steering. It is only saved when Btn_ControlApply is
    /// pressed.
    /// </summary>
    private int ControlIndex;
    /// <summary>
    /// Holds langIndex + 1, so it is 1 to 3 once a language is picked and 0 before that.
    /// </summary>
    private int LanguageIndex;
    long SavedTime;

    
   
   public GameObject CoinIcon;
    /// <summary>
    /// Holds one image per unit, indexed by Gas - 1, so it needs at least MaxGas entries.
    /// </summary>
    public Image[] GasBar;
    public Text CompletedRouteText;
    public AudioSource IntroMusic;
    


    [System.Serializable]
    public class SettingsObjects {
        public Image[] BtnImages;
        
        public Text[] ButtonText;
        
        public Button[] Btn_Sound;
    }

    public static TopPanel TPRef;
    public GameObject SettingsPanelHolder;
    void Awake()
    {
        // Only the first instance is stored in TPRef; a later copy destroys itself.
        if (TPRef == null) {
            TPRef = this;
        } else {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        print(GameConstants.GetGameplayCount());
        DontDestroyOnLoad(gameObject);
            // Gas may be loaded from saved data here, so NoOfGasUsed has to be computed after this
            // call to match the restored count.
            InitialGasCheck();
            NoOfGasUsed = MaxGas - Gas;
    }



    //-----Coin Animation
    public void CoinAnimation()
    {
        // Spins the icon 360 degrees about y five times at 0.2 s each, which takes 1 s. Meanwhile
        // it grows to 1.3, then shrinks back to 1 once the 1 s delay has passed.
        Holoville.HOTween.HOTween.To(CoinIcon.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localRotation", new Vector3(0, 360f, 0), true).Loops(5));

        Holoville.HOTween.HOTween.To(CoinIcon.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 0.0f)));

        Holoville.HOTween.HOTween.To(CoinIcon.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f, 0.0f)).Delay(1.0f));
    }




    // control carousil or tilt settings

    public void Btn_ControlSettings()
    {
        // Started by name so the pressed label turns green for 0.1 s and then goes back to white.
        StartCoroutine("resetColor", SOArr[0].ButtonText[0]);
        
        // The target is taken from the current position, so each press moves the panel one
        // 237-unit slot from wherever it is now.
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x - 237, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false));

		AudioManager.instance.playButtonSound ();
    }



    public void Btn_ControlBack()
    {
        // Back slides the panel by the same 237 units but saves nothing, so the selected
        // ControlIndex is not applied.
        StartCoroutine("resetColor", SOArr[1].ButtonText[0]);
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x + 237, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false).Delay(0.1f));
		AudioManager.instance.playButtonSound ();
    }



    public void Btn_ControlApply()
    {
        StartCoroutine("resetColor", SOArr[1].ButtonText[1]);
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x + 237, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false).Delay(0.1f));


        // Only Apply writes the selection that the tilt, arrow and steering buttons set.
        GameConstants.SetControls(ControlIndex);

		AudioManager.instance.playButtonSound ();
    }


    public void Btn_ControlTilt()
    {
        
        // The chosen option turns green and the other two turn white, so only one button is
        // highlighted at a time.
        SOArr[1].BtnImages[0].color = new Color32(0, 255, 25, 255);
        SOArr[1].BtnImages[1].color = new Color32(255, 255, 255, 255);
        SOArr[1].BtnImages[2].color = new Color32(255, 255, 255, 255);

        ControlIndex = 1;
		AudioManager.instance.playButtonSound ();

    }
    public void Btn_ControlArrow()
    {
       

        SOArr[1].BtnImages[0].color = new Color32(255, 255, 255, 255);
        SOArr[1].BtnImages[1].color = new Color32(0, 255, 25, 255);
        SOArr[1].BtnImages[2].color = new Color32(255, 255, 255, 255);

        ControlIndex = 2;
		AudioManager.instance.playButtonSound ();

    }
    public void Btn_ControlSteering()
    {
        

        SOArr[1].BtnImages[0].color = new Color32(255, 255, 255, 255);
        SOArr[1].BtnImages[1].color = new Color32(255, 255, 255, 255);
        SOArr[1].BtnImages[2].color = new Color32(0, 255, 25, 255);

        ControlIndex = 3;
		AudioManager.instance.playButtonSound ();


    }


    /// <summary>
    /// Maps langIndex 0, 1 and 2 to LanguageIndex 1, 2 and 3 and highlights the matching label. Any
    /// other value changes nothing.
    /// </summary>
    public void setLanguage(int langIndex)

    {
        if (langIndex == 0)
        {
           

            SOArr[2].ButtonText[0].color = new Color32(0, 255, 25, 255);
            SOArr[2].ButtonText[1].color = new Color32(255, 255, 255, 255);
            SOArr[2].ButtonText[2].color = new Color32(255, 255, 255, 255);
            LanguageIndex = 1;


        }
        if (langIndex == 1)
        {
            

            SOArr[2].ButtonText[0].color = new Color32(255, 255, 255, 255);
            SOArr[2].ButtonText[1].color = new Color32(0, 255, 25, 255);
            SOArr[2].ButtonText[2].color = new Color32(255, 255, 255, 255);
            LanguageIndex = 2;

        }
        if (langIndex == 2)
        {
            

            SOArr[2].ButtonText[0].color = new Color32(255, 255, 255, 255);
            SOArr[2].ButtonText[1].color = new Color32(255, 255, 255, 255);
            SOArr[2].ButtonText[2].color = new Color32(0, 255, 25, 255);
            LanguageIndex = 3;



        }


    }


    // anglage Settings

    public void Btn_LanguageSettings()
    {
        StartCoroutine("resetColor", SOArr[0].ButtonText[1]);
        
        // 474 is twice 237, so the language page sits two slots to the side, where the control
        // page sits one slot away.
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x - 474, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false).Delay(0.1f));
    }
    public void Btn_LanguageBack()
    {

        StartCoroutine("resetColor", SOArr[2].ButtonText[3]);
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x + 474, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false).Delay(0.1f));
		AudioManager.instance.playButtonSound ();

    }

    public void Btn_LanguageApply()
    {
        StartCoroutine("resetColor", SOArr[2].ButtonText[4]);
        Vector3 endSlot = new Vector3(SettingsPanelHolder.transform.localPosition.x + 474, 0f, 0f);

        Holoville.HOTween.HOTween.To((SettingsPanelHolder.transform), 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", endSlot, false).Delay(0.5f));

        // As with the controls, the language is saved only here and not on Back.
        GameConstants.SetLanguage(LanguageIndex);

		AudioManager.instance.playButtonSound ();
    }
    public void SoundOnOff()
    {
        // Btn_Sound[0] being active means sound is on. Pressing swaps it for Btn_Sound[1] and
        // turns the music off. If neither button is active, nothing happens.
        if (SOArr[0].Btn_Sound[0].gameObject.activeSelf.Equals(true))
        {
            StartCoroutine("resetColor", SOArr[0].ButtonText[2]);
            SOArr[0].Btn_Sound[0].gameObject.SetActive(false);
            SOArr[0].Btn_Sound[1].gameObject.SetActive(true);
            StartCoroutine("resetButtonColor", SOArr[0].BtnImages[1]);

            AudioManager.instance.DisbaleMusic();
            IntroMusic.enabled = false;
        }
        else if (SOArr[0].Btn_Sound[1].gameObject.activeSelf.Equals(true))
        {
            StartCoroutine("resetColor", SOArr[0].ButtonText[2]);
            SOArr[0].Btn_Sound[0].gameObject.SetActive(true);
            SOArr[0].Btn_Sound[1].gameObject.SetActive(false);
            StartCoroutine("resetButtonColor", SOArr[0].BtnImages[0]);

            AudioManager.instance.EnableMusic();
            IntroMusic.enabled = true;
        }





    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so the green flash lasts longer when Time.timeScale is
    /// below 1.
    /// </summary>
    IEnumerator resetColor(Text ButtonText)
    {
        ButtonText.color = new Color32(0, 255, 25, 255);
        yield return new WaitForSeconds(0.1f);
        ButtonText.color = new Color32(255, 255, 255, 255);
    }
    IEnumerator resetButtonColor(Image ButtonImage)
    {
        ButtonImage.color = new Color32(0, 255, 25, 255);
        yield return new WaitForSeconds(0.1f);
        ButtonImage.color = new Color32(255, 255, 255, 255);
    }
    //close settings
    public void CloseSettings()
    {
        AllScreens.AllScreenRef.Setting_Screen.SetActive(false);
        AllScreens.AllScreenRef.Fade_in();
		AudioManager.instance.playButtonSound ();
    }


    //===================== Checking for Gas ========================

    public void UseGas()
    {

        // Caps the used count at MaxGas so that repeated use with an empty tank does not push the
        // notification delay further out.
        if (NoOfGasUsed < MaxGas)
        {
            NoOfGasUsed++;
        }

        // The time of every use is saved, not only when the app loses focus.
        GameConstants.SetTime(System.DateTime.Now.ToBinary().ToString());


        if (Gas > 0)
        {
            
            print(Gas);
            // Hides the top visible bar before decrementing. For example, with Gas at 3 it hides
            // GasBar[2] and Gas becomes 2.
            GasBar[Gas - 1].gameObject.SetActive(false);


            
            Gas--;
            print(Gas);



        }


        // Starts a countdown only if none is running, so using gas during a refill does not reset
        // Counter.
        if (!IsInvoking("GasRefiller"))
        {
            Counter = TimeToRefillGas;
            InvokeRepeating("GasRefiller", 1.0f, 1.0f);
           
        }



    }


    /// <summary>
    /// Called once a second. When Counter reaches zero it adds a unit and shows its bar, then
    /// restarts the countdown, or stops at MaxGas. With TimeToRefillGas at 60, Gas goes from 2 to 3
    /// after about 60 calls.
    /// </summary>
    public void GasRefiller()
    {
        if (Counter > 0)
        {
            Counter--;


            if (Counter == 0)
            {
                Gas++;
                print(Gas);
                
                    GasBar[Gas - 1].gameObject.SetActive(true);
                
                NoOfGasUsed--;


                if (Gas < MaxGas)
                {
                    
                    Counter = TimeToRefillGas;
                }
                else
                {
                    CancelInvoke("GasRefiller");

                }
            }



        }
    }

    void OnApplicationFocus(bool focus)
    {
        // On losing focus, save Gas; with fuel missing, also the time and Counter so the next start
        // can resume. Regaining focus cancels any pending reminders.
        if (focus == false)
        {
            GameConstants.SetGas(Gas);
           if (Gas < MaxGas)
            {
				print ("hi");
                // Saves the time and the remaining countdown so InitialGasCheck can work out the
                // refills earned while the app was away.
                GameConstants.SetTime(System.DateTime.Now.ToBinary().ToString());
                

                GameConstants.SetCounter(Counter);

               
                LocalNotification();
            }


        }
        else
        {

            // Reminders are only needed while the app is out of focus.
            NotificationManager.CancelAll();

        }
    }
    public void LocalNotification()
    {

        // The delay is the rest of the current countdown plus one full period for each further
        // missing unit. For example, Counter 20, TimeToRefillGas 60 and NoOfGasUsed 3 give 20 + 60
        // * 2 = 140 s. The Id is random.
        var notificationParams = new NotificationParams
    {

        Id = Random.Range(0, int.MaxValue),
        Delay = System.TimeSpan.FromSeconds(Counter + TimeToRefillGas * (NoOfGasUsed - 1)),
        Title = "BSI",
        Message = " Congratulations ! your Gas is refilled, you are ready to Roll",
        Ticker = " You are ready to Driver !!!",
        Sound = true,
        Vibrate = true,
        Light = true,
        LargeIcon = "Bell"

	};

    NotificationManager.SendCustom(notificationParams);


}

    public void InitialGasCheck()
    {
        
        // On the first play the inspector's Gas is kept, saved and shown, and a full countdown is
        // set.
        if (GameConstants.GetGameplayCount() == 0)
        {
            
            GameConstants.SetGas(Gas);
            for (int i = 0; i < Gas ; i++)
            {
                print(i);
                GasBar[i].gameObject.SetActive(true);
            }
            print("initial gas" );
            Counter = TimeToRefillGas;
        }
        else
        {
            Gas = GameConstants.GetGas();


            for (int i = 0; i < Gas ; i++)
            {
                print(i);
                GasBar[i].gameObject.SetActive(true);
            }

            // An empty saved time means there is no timestamp, so catching up on refills is
            // skipped.
            if (GameConstants.GetTime().Length!=0)
            {
                // The saved string holds a DateTime.ToBinary value, which is turned back into a
                // date here.
                SavedTime = System.Convert.ToInt64(GameConstants.GetTime());
                System.DateTime savedDate = System.DateTime.FromBinary(SavedTime);
                System.TimeSpan difference = System.DateTime.Now.Subtract(savedDate);
                // Whole days count in the hours.
                int hours = (int)difference.TotalHours * 3600;
                int minutes = difference.Minutes * 60;

                int seconds = difference.Seconds;
                // Gives the time away in seconds. For example, 1 h 30 m 15 s gives 3600 + 1800 +
                // 15 = 5415.
                int TotalTimeTaken = hours + minutes + seconds;

                // The first refill only needs what was left of the saved countdown, not a full
                // period.
                int SecondsToNextGas = GameConstants.GetCounter();

                if (Gas < MaxGas)
                {
                    // One unit when the saved countdown ends, then one every TimeToRefillGas
                    // seconds, up to MaxGas.
                    while (Gas < MaxGas && TotalTimeTaken >= SecondsToNextGas)
                    {

                        Gas++;
                        print(Gas + "in initial check");
                        GasBar[Gas - 1].gameObject.SetActive(true);

                        NoOfGasUsed--;
                        // For example, with a saved counter of 30, TimeToRefillGas 60, 100 s away
                        // and Gas 1: 100 ≥ 30 gives Gas 2 with 70 left, then 70 ≥ 60 gives Gas 3
                        // with 10 left.
                        TotalTimeTaken -= SecondsToNextGas;
                        SecondsToNextGas = TimeToRefillGas;
                    }
                    if (Gas < MaxGas)
                    {
                        // The loop ended with TotalTimeTaken below SecondsToNextGas, so Abs gives
                        // the seconds still to wait. In the example above this is |10 - 60| = 50.
                        Counter = System.Math.Abs(TotalTimeTaken - SecondsToNextGas);

                        if (Counter > 0)
                        {
                            InvokeRepeating("GasRefiller", 1.0f, 1.0f);
                        }
                    }
                }


            }


        }
    }

 
}
