/*
 * Drives the main menu scene. It switches between mode, level, vehicle and store panels by
 * CurrentScreenNo, shows and slides vehicle models, and reads and writes saved coins, lock and win
 * status through GameConstants. Button handlers set CurrentScreenNo and PreviousScreenNo and then
 * call setScreen, which activates the matching panel. Update then syncs the home, settings, title
 * and store buttons to whichever panel is active each frame. Starting a level goes through play or
 * freeTrail, which show the ad-backed loading image and then load a scene chosen from
 * SelectedLevelNo. Static fields carry the selected vehicle, level and reward flags across scene
 * loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Holoville.HOTween;
using UnityEngine.SceneManagement;

public class AllScreens : MonoBehaviour {



	/// <summary>
	/// Inspector-assigned panels and buttons that the screen handlers toggle with SetActive.
	/// </summary>
	public GameObject Main_Canvas, Mode_selectScreen, Level_selectScreen, Store_Screen, Daily_bonus, Rate_screen, Vehicle_SelectScreen, Vehicle_Holder,Panel_Discount,
	Btn_RightArrow, Btn_LeftArrow, Btn_Paly, Btn_TryVehicle, Btn_BuyVehicle, Btn_BuyAllVehicles, Panel_NotEnoughCoins, Panel_Title, Panel_ExitPopup, Setting_Screen, UnlockOrTryLevel_Screen;




	public Image Img_LoadScreen, Fade_screen, Img_Lock, MainBackgroundImage;
	public Button Home_btn, Settings_btn, Btn_Bargain, Btn_Store;
	public Text txt_Coins, txt_Life, txt_VehiclePrice;



	/// <summary>
	/// Selected_Vno indexes Bus, FinalBusPosition, the three stat arrays and VehiclePrices
	/// together, so these arrays must line up. SelectedLevelNo is offset by 2 from the lock index,
	/// e.g. level 2 reads lock index 0.
	/// </summary>
	public static int Selected_Vno, SelectedLevelNo;
	public static AllScreens AllScreenRef;

	
	 /// <summary>
	 /// Screen codes used by setScreen are 1 mode select, 2 level select, 3 vehicle select and 4
	 /// store; any other value activates none of them. PreviousScreenNo lets btn_Back return from
	 /// the store or the vehicle screen.
	 /// </summary>
	 public static int CurrentScreenNo, PreviousScreenNo;
	int Total_NumOfVehicle;

	/// <summary>
	/// Vehicle models; each is parked hidden at InitialBusPosition and tweened to its own
	/// FinalBusPosition entry when shown.
	/// </summary>
	public GameObject[] Bus;
	[SerializeField]
	public Vector3 InitialBusPosition;
	[SerializeField]
	public Vector3[] FinalBusPosition;
	// Speed, Brake, Streering
	[Header("vehicle Speed")]
	public float[] VehicleSpeed;
	[Header("vehicle Brake")]
	public float[] VehicleBrake;
	[Header("vehicle Steering")]
	public float[] VehicleSteering;


	// price of vehicles
	public int[] VehiclePrices;

	public Button[] Level_Buttons;
	public Image[] LevelLock;

	[Header("Stats Attribute")]
	public Image Stats_Speed;
	public Image Stats_Brake;
	public Image Stats_Streeing;


	[Header("Double Coin Notification")]
	public GameObject DoubleCoinNotification;
	public Text EarnedCoins;

	public int CollectedCoins;

	/// <summary>
	/// Start reads these to decide whether to show the coin notification and whether its amount is
	/// doubled.
	/// </summary>
	public static bool IsFreeRoamExit;
	public static bool IsDoubleReward;
	/// <summary>
	/// True while a locked level is being played on trial; outside browse mode, isVehiclelocked
	/// then hides the vehicle Try button.
	/// </summary>
	public static bool isTryingLevel = false;
	public int RewardCoinAmount;

	/// <summary>
	/// True when the vehicle screen was opened from mode select through Buses. In this browse mode
	/// isVehiclelocked hides Play even for owned vehicles.
	/// </summary>
	static bool isBuses= false;

	/// <summary>
	/// When 1, Start opens the level select screen instead of screen 0.
	/// </summary>
	public static int Next;

	/// <summary>
	/// Keeps the first instance as AllScreenRef, resets the timescale to normal speed, parks all
	/// buses, and requests the standard banner only while the saved ad setting is 1.
	/// </summary>
	void Awake()
	{
		Time.timeScale = 1;


		if (AllScreenRef == null)
			AllScreenRef = this;

		InitializeBusPosition();
		AdMobAds.AdMobRef.HideBannerCentre();
		if (GameConstants.GetshowAd() == 1)
		{
			AdMobAds.AdMobRef.RequestBanner();
		}
	}

	/// <summary>
	/// Order matters here. Total_NumOfVehicle must be set before initialData, which loops over it
	/// to lock every vehicle after the first. Selected_Vno must be 0 before setScreen and
	/// isVehiclelocked read it.
	/// </summary>
	void Start(){
       if (Next == 1)
       {
          CurrentScreenNo = 2;
       }
       else
       {
         CurrentScreenNo = 0;
       }
		Total_NumOfVehicle = Bus.Length;
        initialData ();
		Daily_bonus.GetComponent<DailyRewards> ().CheckAvaibility ();
		txt_Coins.text = GameConstants.GetCoins ().ToString ();
		Selected_Vno = 0;
		setScreen ();
		Btn_LeftArrow.gameObject.SetActive (false);
       
		isVehiclelocked ();
		CompletedRoute ();
       
        isBuses = false;
		isTryingLevel = false;

		// show double payMent UI
		if (IsFreeRoamExit) {

			if (GameplayManager.GamePlayRef.CollectedCoins > 0) {
				DoubleCoinNotification.gameObject.SetActive (true);

				if (IsDoubleReward) {
					EarnedCoins.text = (GameplayManager.GamePlayRef.CollectedCoins * 2).ToString ();
				} else if (!IsDoubleReward) {
					EarnedCoins.text = (GameplayManager.GamePlayRef.CollectedCoins).ToString ();
				}

			}

		}

	}

	/// <summary>
	/// With WatchVideo fixed at 1, IsDoubleReward is set and twice CollectedCoins is added to the
	/// saved total, e.g. 150 collected with 1000 held gives 1300. The single-amount branch then
	/// sees IsDoubleReward true and does not run.
	/// </summary>
	public void EarnedCoinsOK()
	{
		DoubleCoinNotification.gameObject.SetActive (false);



		int WatchVideo = 1;

		if (WatchVideo == 1) {
			IsDoubleReward = true;
		} 
		if (WatchVideo == 1) {
			int EarnedCoins = GameplayManager.GamePlayRef.CollectedCoins * 2;

			int currentCoins = GameConstants.GetCoins ();
		
			GameConstants.SetCoins (EarnedCoins + currentCoins);
			TopPanel.TPRef.CoinAnimation ();
			txt_Coins.text = GameConstants.GetCoins ().ToString ();
		
		}
		if (!IsDoubleReward) {
			int EarnedCoins = GameplayManager.GamePlayRef.CollectedCoins;

			int currentCoins = GameConstants.GetCoins ();

			GameConstants.SetCoins (EarnedCoins + currentCoins);
			TopPanel.TPRef.CoinAnimation ();
			txt_Coins.text =GameConstants.GetCoins().ToString();
		}
	}
    /// <summary>
    /// Counts levels with a saved win among the first Level_Buttons.Length indices and shows the
    /// total in the top panel, e.g. 3 wins with 10 buttons reads ROUTES UNLOCKED 3/10.
    /// </summary>
    public void CompletedRoute()
    {
        int count = 0;

        for (int i = 0; i < Level_Buttons.Length; i++)
        {

            if (GameConstants.GetLevelWinStatus(i))
            {
                count += 1;
            }


        }
        print("completed routed" + count);
        print(" no of levels " + Level_Buttons.Length);
        TopPanel.TPRef.CompletedRouteText.text =
            "ROUTES UNLOCKED "+ count + "/"  + Level_Buttons.Length;
    }
    /// <summary>
    /// Logs the index of each level whose lock status is false; it changes no state.
    /// </summary>
    public void SetLevelLocked()
    {
		for (int i = 0; i < Level_Buttons.Length; i++)
		{
			if (GameConstants.GetLevelLockStatus(i))
			{
				continue;

			}
			print(i);
		}

		

	}

	/// <summary>
	/// SelectedLevelNo maps to lock index SelectedLevelNo - 2, so this unlocks the following level:
	/// finishing level 3 (index 1) unlocks index 2.
	/// </summary>
	public void SetlevelUnlockAfterWin()
	{
		int index = SelectedLevelNo - 2;
		GameConstants.SetLevelLockStatus(index + 1, false);
	}

	/// <summary>
	/// Resets every bus to the start position and hides it, so only a bus that a caller reactivates
	/// afterwards is visible.
	/// </summary>
	void InitializeBusPosition()
	{
		for (int i = 0; i < Bus.Length; i++)
		{
			Bus[i].transform.localPosition = InitialBusPosition;
			Bus[i].gameObject.SetActive(false);

			print(i);
		}
	}

	// available screen for change
	void setScreen(){
		// Play is re-enabled on every switch; callers that need it hidden, such as Buses, turn it
		// off after this call.
		Btn_Paly.gameObject.SetActive (true);
		if (CurrentScreenNo == 1) {
			Mode_selectScreen.gameObject.SetActive (true);
			Level_selectScreen.gameObject.SetActive (false);
			Vehicle_SelectScreen.gameObject.SetActive (false);
			Store_Screen.gameObject.SetActive (false);
			MainBackgroundImage.enabled = true;
			isTryingLevel = false;
		}
		if (CurrentScreenNo == 2) {
			isTryingLevel = false;
			// Level select also runs the loading overlay with its ad, which lasts about eight
			// seconds.
			StartCoroutine (LoadScreenFade ());
			Mode_selectScreen.gameObject.SetActive (false);
			Level_selectScreen.gameObject.SetActive (true);
			Vehicle_SelectScreen.gameObject.SetActive (false);
			Store_Screen.gameObject.SetActive (false);
			MainBackgroundImage.enabled = true;
			for (int i = 0; i < Level_Buttons.Length; i++) {
				print (GameConstants.GetLevelLockStatus (i));
			}

		
		}

		if (CurrentScreenNo == 3) {
			Mode_selectScreen.gameObject.SetActive (false);
			Level_selectScreen.gameObject.SetActive (false);
			Vehicle_SelectScreen.gameObject.SetActive (true);
			Store_Screen.gameObject.SetActive (false);
			MainBackgroundImage.enabled = false;

		
			// Stats are read at Selected_Vno, so callers set it before switching to screen 3.
			UpdateVehicleStats ();

		}

		if (CurrentScreenNo == 4) {
			Mode_selectScreen.gameObject.SetActive (false);
			Level_selectScreen.gameObject.SetActive (false);
			Vehicle_SelectScreen.gameObject.SetActive (false);
			Store_Screen.gameObject.SetActive (true);
			MainBackgroundImage.enabled = true;
		}
	}

	/// <summary>
	/// Clears saved data through GameConstants and reloads this scene, so Awake and Start run again
	/// against the cleared values.
	/// </summary>
	public void DeleteData(){
		GameConstants.DeleteData ();
		SceneManager.LoadScene ("AllScreens");
	}

	/// <summary>
	/// Covers the screen with Img_LoadScreen for 6 s, with a rectangle banner when ads are on. It
	/// then hides that banner, waits 1 s, fades the image out over 1 s and disables it.
	/// </summary>
	IEnumerator LoadScreenFade() {
		print("ad status "+GameConstants.GetshowAd());
		AdMobAds.AdMobRef.HideBannerBottom();
		print("activating load");
		
		print("showing ad");
		Img_LoadScreen.gameObject.SetActive(true);
		if (GameConstants.GetshowAd() == 1)
		{
			AdMobAds.AdMobRef.RequestBannerRectangle();
		}
		yield return new WaitForSeconds (6);
		print("hiding ads ");
		AdMobAds.AdMobRef.HideBannerCentre();
		yield return new WaitForSeconds (1);

		print("loading alpha");
		Img_LoadScreen.CrossFadeAlpha(0, 1, true);
		yield return new WaitForSeconds(1);

		print("deactivating load");
		Img_LoadScreen.gameObject.SetActive(false);

		// Alpha is set back to 1 while the image is inactive so the next showing starts opaque;
		// otherwise it would reappear faded out.
		Img_LoadScreen.CrossFadeAlpha(1, 0.001f, true);

		if (GameConstants.GetshowAd() == 1)
		{
			AdMobAds.AdMobRef.RequestBanner();
		}

	}

	/// <summary>
	/// Runs only when the saved gameplay count is 0. It grants 2000 coins, unlocks vehicle 0 and
	/// level 0 and locks all others, clears every win flag, and stores the current time as the
	/// daily reward reference.
	/// </summary>
	void  initialData () {
        if (GameConstants.GetGameplayCount() == 0)
        {
            Debug.Log("Gameplay Count = " + GameConstants.GetGameplayCount());
            GameConstants.SetshowAd(true);
            GameConstants.SetControls(3);
			GameConstants.SetCoins(2000);


			GameConstants.SetVehicleLockStatus (0, false);
			GameConstants.tutorial = true;
			for (int i = 1; i < Total_NumOfVehicle; i++) {
				GameConstants.SetVehicleLockStatus (i, true);
			}

			GameConstants.SetDailyRewardTime (System.DateTime.Now.ToBinary ().ToString ());
			GameConstants.SetLevelLockStatus (0, false);
			for (int i = 1; i < Level_Buttons.Length; i++) {
				GameConstants.SetLevelLockStatus (i, true);

			}



		for(int i=0;i<Level_Buttons.Length;i++)
		{
			GameConstants.SetLevelWinStatus (i, false);
		}
       

		

		

		// The gameplay count is set after a 5 s delay, on the persistent top panel so that leaving
		// the scene earlier does not stop it.
		TopPanel.TPRef.StartCoroutine(fivesecDelay());






        }



      
	}

    IEnumerator fivesecDelay()
    {
		yield return new WaitForSeconds (5);
					GameConstants.SetGameplayCount(1);
    }
    // Update is called once per frame
    void Update () {



		// Polls which panel is active each frame and syncs the background, home, settings, title
		// and store buttons to it; handlers that toggle panels directly, such as Yes, rely on
		// this.
		if (Vehicle_SelectScreen.gameObject.activeSelf) {
			MainBackgroundImage.enabled = false;
			// Keeps the left arrow hidden on the first vehicle, since there is nothing before
			// index 0.
			if (Selected_Vno == 0)
				Btn_LeftArrow.gameObject.SetActive (false);

		} else {
			MainBackgroundImage.enabled = true;
		}

		if (Mode_selectScreen.gameObject.activeSelf.Equals (true)) {
			Settings_btn.gameObject.SetActive (true);
			Home_btn.gameObject.SetActive (false);
		} else {
			Home_btn.gameObject.SetActive (true);
			Settings_btn.gameObject.SetActive (false);
		
		}


		if (Mode_selectScreen.gameObject.activeSelf.Equals (true) || Level_selectScreen.gameObject.activeSelf.Equals (true)) {
			
			Panel_Title.gameObject.SetActive (true);

		} else {
			Panel_Title.gameObject.SetActive (false);
		}

		if (Store_Screen.gameObject.activeSelf.Equals (true)) {

			Btn_Store.gameObject.SetActive (false);
			AdMobAds.AdMobRef.HideBannerBottom();

		}else {

			Btn_Store.gameObject.SetActive (true);
		}
	}

	

	/// <summary>
	/// Fades the overlay from its current alpha to clear over 1 s. Fade_out then restores its alpha
	/// and disables it, so the overlay is ready for the next call.
	/// </summary>
	public void Fade_in() {
		
		Fade_screen.gameObject.SetActive (true);
		Fade_screen.CrossFadeAlpha (0,1, true);
		 
		StartCoroutine (Fade_out ());

	}
    
	IEnumerator Fade_out() {
		yield return new WaitForSeconds (1);
		Fade_screen.CrossFadeAlpha (1, 0.1f, true);
		Fade_screen.gameObject.SetActive (false);


	}

	public void Exit_Yes() {
		Application.Quit();
	}
	public void Exit_No() {
		Panel_ExitPopup.gameObject.SetActive(false);
	}


	/// <summary>
	/// Each check reads the panels before setScreen runs at the end, so every branch sees the
	/// screen being left. From the level or vehicle screen it steps CurrentScreenNo down by one.
	/// The last check overrides that to 1 when the vehicle screen was entered from mode select.
	/// </summary>
	public void btn_Back() {

		Selected_Vno = 0;
		Btn_RightArrow.gameObject.SetActive (true);
		InitializeBusPosition ();
		isBuses = false;
		// On mode select there is no earlier screen, so the exit popup opens and scales from half
		// size to full over 0.2 s.
		if (CurrentScreenNo == 1 || Mode_selectScreen.gameObject.activeSelf) {

			Panel_ExitPopup.transform.localScale = new Vector3(0.5f,0.5f,1);
			Panel_ExitPopup.gameObject.SetActive(true);
			HOTween.To(Panel_ExitPopup.transform, 0.2f, new TweenParms()
				.Prop("localScale", new Vector3 (1, 1, 1)));



		}


		if (Level_selectScreen.gameObject.activeSelf) {
			CurrentScreenNo--;

		}
		if (Vehicle_SelectScreen.gameObject.activeSelf) {
			isVehiclelocked ();
			InitializeBusPosition ();
			CurrentScreenNo--;
			
		}

		// From the store it returns to PreviousScreenNo and slides the selected bus in again,
		// since InitializeBusPosition has just hidden all of them.
		if (Store_Screen.gameObject.activeSelf) {
			CurrentScreenNo = PreviousScreenNo;
			InitializeBusPosition ();
			Bus [Selected_Vno].gameObject.SetActive (true);
			HOTween.To(Bus[Selected_Vno].transform, 1, new TweenParms()
				.Prop("localPosition", FinalBusPosition[Selected_Vno],false)
				.OnComplete( ()=> 
					{
						print("DONE TWEENING");
					}));

		} 
		if (Vehicle_SelectScreen.gameObject.activeSelf && PreviousScreenNo == 1) {
			CurrentScreenNo = 1;

		} 

	
		setScreen ();


	}

	/// <summary>
	/// Records which screen the store was opened from, so btn_Back can restore it through
	/// PreviousScreenNo.
	/// </summary>
	public void btn_Addcash() {
		MainBackgroundImage.enabled = true;
		Selected_Vno = 0;
		CurrentScreenNo = 4;
		if(Mode_selectScreen.gameObject.activeSelf)
		PreviousScreenNo = 1;
		if(Level_selectScreen.gameObject.activeSelf)
		PreviousScreenNo = 2;
		if(Vehicle_SelectScreen.gameObject.activeSelf)
		PreviousScreenNo = 3;
		setScreen ();
	}

    public void btn_Freecoins(string btn_Name)
    {
        #region Freecoins
        AdManager.instance.Btn_Name = btn_Name;
        AdManager.instance.ShowVideoAd();
        #endregion
    }

	public void btn_Settings() {
		Setting_Screen.gameObject.SetActive (true);
	}

	public void btn_Home() {
		MainBackgroundImage.enabled = true;
		CurrentScreenNo = 1;
		setScreen ();
	}
	/// <summary>
	/// Parks the buses and resets the vehicle index before opening level select.
	/// </summary>
	public void btn_Career() {
		
		InitializeBusPosition ();
		Selected_Vno = 0;
		CurrentScreenNo = 2;
		setScreen ();
		AudioManager.instance.playButtonSound ();
	}
	/// <summary>
	/// Opens the vehicle screen in browse mode from mode select. isBuses keeps Play hidden,
	/// PreviousScreenNo 1 makes btn_Back return to mode select, and only bus 0 slides in.
	/// </summary>
	public void Buses()
	{
		isBuses=true;
		PreviousScreenNo = 1;
		CurrentScreenNo = 3;
		Fade_in();
		Btn_LeftArrow.gameObject.SetActive (false);
		setScreen ();
		Btn_Paly.gameObject.SetActive (false);


		Bus [0].gameObject.SetActive( true);
		HOTween.To(Bus[0].transform, 1, new TweenParms()
			.Prop("localPosition", FinalBusPosition[0],false));

        AudioManager.instance.playButtonSound();
	}

	/// <summary>
	/// Free roam uses SelectedLevelNo 1, which SetLevel turns into scene index 3.
	/// </summary>
	public void btn_Freeroam() {
		StartCoroutine( LoadScreenFade ());
		InitializeBusPosition ();
		SelectedLevelNo = 1;
		Selected_Vno = 0;
	
		CurrentScreenNo = 3;
		setScreen ();
		Bus [0].gameObject.SetActive (true);
		HOTween.To(Bus[0].transform, 1, new TweenParms()
			.Prop("localPosition", FinalBusPosition[0],false));
		AudioManager.instance.playButtonSound ();
	}

	/// <summary>
	/// Adds the claimed amount to the saved coins, e.g. 1000 held and 100 claimed gives 1100, then
	/// closes the calendar.
	/// </summary>
	public void DailyBonusClaim( int CoinAmount)
	{
		DailyRewards.instance.CloseDR ();//close calender
		int currentCoins = GameConstants.GetCoins();
		GameConstants.SetCoins(CoinAmount + currentCoins);
		TopPanel.TPRef.CoinAnimation();
		txt_Coins.text = GameConstants.GetCoins().ToString();
	}
	/// <summary>
	/// Lvlno maps to lock index Lvlno - 2. An unlocked level goes straight to the vehicle screen
	/// with bus 0 sliding in. A locked one opens the unlock-or-try panel and leaves CurrentScreenNo
	/// at 3 for the follow-up handlers.
	/// </summary>
	public void btn_Level(int Lvlno) {
		CurrentScreenNo = 3;
		PreviousScreenNo = 2;
		SelectedLevelNo =Lvlno;
		if (!GameConstants.GetLevelLockStatus (SelectedLevelNo - 2)) {
			Fade_in ();

			Btn_LeftArrow.gameObject.SetActive (false);
			setScreen ();	
			Bus [0].gameObject.SetActive (true);
			HOTween.To(Bus[0].transform, 1, new TweenParms()
				.Prop("localPosition", FinalBusPosition[0],false));

		} else {
			UnlockOrTryLevel_Screen.gameObject.SetActive (true);
		}
		AudioManager.instance.playButtonSound ();

	}

	/// <summary>
	/// When the balance covers Level_Price it deducts it, e.g. 2000 coins and a price of 500 leave
	/// 1500, unlocks lock index SelectedLevelNo - 2 and continues to the vehicle screen. Otherwise
	/// it swaps the panel for the not-enough-coins prompt.
	/// </summary>
	public void UnlockLevelWithCoins(int Level_Price){
		if (Level_Price <= GameConstants.GetCoins ()) {
			print ("unlocking");
			int currentCoins;
			currentCoins = GameConstants.GetCoins ();
			currentCoins = currentCoins - Level_Price;
			GameConstants.SetCoins (currentCoins);
			GameConstants.SetLevelLockStatus(SelectedLevelNo-2,false);
			txt_Coins.text = currentCoins.ToString ();
			TopPanel.TPRef.CoinAnimation();
			Fade_in ();

			Btn_LeftArrow.gameObject.SetActive (false);
			UnlockOrTryLevel_Screen.gameObject.SetActive(false);
			setScreen ();	
			Bus [0].gameObject.SetActive (true);
			HOTween.To(Bus[0].transform, 1, new TweenParms()
				.Prop("localPosition", FinalBusPosition[0],false));
		} else {
			UnlockOrTryLevel_Screen.gameObject.SetActive(false);
			Panel_NotEnoughCoins.gameObject.SetActive (true);

		}
		AudioManager.instance.playButtonSound ();
	}



	public void CloseUnlockLevelPanel () {
		UnlockOrTryLevel_Screen.gameObject.SetActive(false);
		AudioManager.instance.playButtonSound ();
	}



	public void WatchAd (string btn_Name) {
        AdManager.instance.Btn_Name = btn_Name;
		AdManager.instance.ShowVideoAd ();
		AudioManager.instance.playButtonSound ();
	}

	/// <summary>
	/// Relies on btn_Level having set SelectedLevelNo and CurrentScreenNo 3. isTryingLevel is set
	/// before setScreen because screen 3 does not reset it, and isVehiclelocked reads it.
	/// </summary>
	public void TryLevelAfterWatchAd () {
		Fade_in ();

		Btn_LeftArrow.gameObject.SetActive (false);
		UnlockOrTryLevel_Screen.gameObject.SetActive (false);
		isTryingLevel = true;
		setScreen ();	
		Bus [0].gameObject.SetActive (true);
		HOTween.To(Bus[0].transform, 1, new TweenParms()
			.Prop("localPosition", FinalBusPosition[0],false));

	}

	/// <summary>
	/// Fill amounts are the stat values divided by 100, so stats sit on a 0 to 100 scale, e.g. a
	/// speed of 75 fills 0.75 of the bar.
	/// </summary>
	public void  UpdateVehicleStats () {
		float speed ;
		float brake;
		float steering;
		
		speed = VehicleSpeed[Selected_Vno] / 100;
		brake = VehicleBrake [Selected_Vno] / 100;
		steering = VehicleSteering [Selected_Vno] / 100;
		
		Stats_Speed.fillAmount = speed;
		Stats_Brake.fillAmount = brake;
		Stats_Streeing.fillAmount = steering;
		Debug.Log ("speed of vehicle" + speed);

	}

	public void Bargain () {
		
		Btn_Bargain.gameObject.SetActive (false);
		Panel_Discount.gameObject.SetActive (true);
		AudioManager.instance.playButtonSound ();
	}
	/// <summary>
	/// Applies a 20 percent discount to the displayed price, e.g. 1500 becomes 1200; BuyVehicle
	/// charges whatever this label holds.
	/// </summary>
	public void Ok () {
		double price = int.Parse (txt_VehiclePrice.text);
		price = 0.8 * price;

		txt_VehiclePrice.text = price.ToString ();
		Panel_Discount.gameObject.SetActive (false);
		AudioManager.instance.playButtonSound ();
	
	}

	public void SetvehiclePrice(int VehicleIndex)
	{
		txt_VehiclePrice.text = VehiclePrices[VehicleIndex].ToString();
	}
	/// <summary>
	/// Ignored while the current bus is still tweening. Otherwise it hides and parks the current
	/// bus, advances Selected_Vno, slides the next bus in, and refreshes the lock buttons, price
	/// and stats. The right arrow is hidden on reaching index Total_NumOfVehicle - 1.
	/// </summary>
	public void Btn_Right(){
		if(!HOTween.IsTweening(Bus[Selected_Vno].transform)){
		if(Selected_Vno > 0)
		{
			Btn_RightArrow.gameObject.SetActive (true); 
		}
		Btn_LeftArrow.gameObject.SetActive (true);
		if (Selected_Vno < Total_NumOfVehicle) {

			Bus [Selected_Vno].gameObject.SetActive (false);
			Bus [Selected_Vno].transform.localPosition = InitialBusPosition;

			Selected_Vno++;

			Bus [Selected_Vno].gameObject.SetActive (true);

			HOTween.To(Bus[Selected_Vno].transform, 1, new TweenParms()
				.Prop("localPosition", FinalBusPosition[Selected_Vno],false));

			isVehiclelocked ();

			SetvehiclePrice (Selected_Vno);
			UpdateVehicleStats ();
		}

		if (Selected_Vno == Total_NumOfVehicle - 1) {
			Btn_RightArrow.gameObject.SetActive(false);

		}
			AudioManager.instance.playButtonSound ();
		}
	}
		/// <summary>
		/// Mirrors Btn_Right but steps Selected_Vno down, and hides the left arrow on reaching
		/// index 0.
		/// </summary>
		public void Btn_Left(){	
		if(!HOTween.IsTweening(Bus[Selected_Vno].transform)){
		if(Selected_Vno < Total_NumOfVehicle)
		{
			Btn_RightArrow.gameObject.SetActive (true);
		}
		Btn_LeftArrow.gameObject.SetActive (true);
		if (Selected_Vno < Total_NumOfVehicle) {
				
			Bus [Selected_Vno].gameObject.SetActive (false);
				Bus [Selected_Vno].transform.localPosition = InitialBusPosition;

			Selected_Vno--;

				Bus [Selected_Vno].gameObject.SetActive (true);
				HOTween.To(Bus[Selected_Vno].transform, 1, new TweenParms()
					.Prop("localPosition", FinalBusPosition[Selected_Vno],false));

			isVehiclelocked ();

			SetvehiclePrice (Selected_Vno);
			UpdateVehicleStats ();
		}

		if (Selected_Vno == 0) {
			Btn_LeftArrow.gameObject.SetActive (false);
		}

			AudioManager.instance.playButtonSound ();

		}
	}

	/// <summary>
	/// Marks the vehicle as tried so its Try button stays hidden later. It then loads with
	/// SelectedLevelNo 0, which SetLevel maps to scene index 2.
	/// </summary>
	public void freeTrail(){

		StartCoroutine( LoadScreenFade ());
		isBuses = false;
		GameConstants.SetIsVehicleTried (Selected_Vno,true);
		Btn_TryVehicle.gameObject.SetActive (false);
		SelectedLevelNo = 0;
		SetLevel ();
      
		AudioManager.instance.playButtonSound ();
	}

	/// <summary>
	/// Sets the lock image and the Play, Buy, Bargain and Try buttons from the saved lock state of
	/// Selected_Vno. Outside browse mode an owned vehicle shows Play; in browse mode Play stays
	/// hidden. A locked vehicle offers Try only if it was never tried and, outside browse mode, no
	/// level trial is running.
	/// </summary>
	void isVehiclelocked() {

		if(!isBuses){
		if (GameConstants.GetVehicleLockStatus (Selected_Vno) ) {

			Img_Lock.gameObject.SetActive (true);
			Btn_Paly.gameObject.SetActive (false);
			Btn_BuyVehicle.gameObject.SetActive (true);
			Btn_Bargain.gameObject.SetActive (true);

			if (GameConstants.GetIsVehicleTried (Selected_Vno)) {
					Btn_TryVehicle.gameObject.SetActive (false);
				
			} else if (!isTryingLevel) {
					Btn_TryVehicle.gameObject.SetActive (true);
				
			} else {
					Btn_TryVehicle.gameObject.SetActive (false);
				}
		} else if (!GameConstants.GetVehicleLockStatus (Selected_Vno)) {
			Img_Lock.gameObject.SetActive (false);
			Btn_Paly.gameObject.SetActive (true);
			Btn_BuyVehicle.gameObject.SetActive (false);
			Btn_TryVehicle.gameObject.SetActive (false);
			Btn_Bargain.gameObject.SetActive (false);
			} 

			
		
	}
		else if(isBuses){
			if (GameConstants.GetVehicleLockStatus (Selected_Vno) ) {

				Img_Lock.gameObject.SetActive (true);
				Btn_Paly.gameObject.SetActive (false);
				Btn_BuyVehicle.gameObject.SetActive (true);
				Btn_Bargain.gameObject.SetActive (true);

				if (GameConstants.GetIsVehicleTried (Selected_Vno)) {
					Btn_TryVehicle.gameObject.SetActive (false);

				} else  {
					Btn_TryVehicle.gameObject.SetActive (true);

				}
			} else if (!GameConstants.GetVehicleLockStatus (Selected_Vno)) {
				Img_Lock.gameObject.SetActive (false);
				Btn_Paly.gameObject.SetActive (false);
				Btn_BuyVehicle.gameObject.SetActive (false);
				Btn_TryVehicle.gameObject.SetActive (false);
				Btn_Bargain.gameObject.SetActive (false);
			} 

		}
	}

	/// <summary>
	/// Reads the price from the label rather than VehiclePrices, so a bargain discount applies. On
	/// success it deducts the price, unlocks Selected_Vno and refreshes the buttons with isBuses
	/// cleared.
	/// </summary>
	public void BuyVehicle(){
		isBuses=false;
		int price = int.Parse (txt_VehiclePrice.text);
		if (price <= GameConstants.GetCoins ()) {
		
			int currentCoins = GameConstants.GetCoins ();
			currentCoins = currentCoins - price;
			GameConstants.SetCoins (currentCoins);
			GameConstants.SetVehicleLockStatus (Selected_Vno, false);
			isVehiclelocked ();
			txt_Coins.text = GameConstants.GetCoins ().ToString ();
		} else if (price > GameConstants.GetCoins()) {
			Panel_NotEnoughCoins.gameObject.SetActive (true);
		}
		AudioManager.instance.playButtonSound ();
	}
		
	/// <summary>
	/// Uses gas, shows the loading overlay, and loads the level scene 2 s later through
	/// LevelLoadWait.
	/// </summary>
	public void play() {
		AudioManager.instance.playButtonSound ();
		TopPanel.TPRef.UseGas ();
			StartCoroutine (LoadScreenFade ());
		
			   StartCoroutine(LevelLoadWait());
		
	}

	IEnumerator LevelLoadWait(){
		yield return new WaitForSeconds (2);
		SetLevel ();
	}
	/// <summary>
	/// Maps SelectedLevelNo to a build index: below 6 it adds 2 (0 gives 2, 1 gives 3, 5 gives 7),
	/// and from 6 up it subtracts 2 (8 gives 6).
	/// </summary>
	public void SetLevel() {
		
		if(SelectedLevelNo<6){
		SceneManager.LoadScene (SelectedLevelNo+2);
		}else if(SelectedLevelNo>5){
			SceneManager.LoadScene(SelectedLevelNo-2);
}
	}


	/// <summary>
	/// Opens the store directly from the not-enough-coins prompt without changing CurrentScreenNo
	/// or PreviousScreenNo.
	/// </summary>
	public void Yes(){
		Panel_NotEnoughCoins.gameObject.SetActive (false);
		Vehicle_SelectScreen.gameObject.SetActive(false);
		Store_Screen.gameObject.SetActive (true);
		AudioManager.instance.playButtonSound ();
	}
	public void No(){
		Panel_NotEnoughCoins.gameObject.SetActive (false);
		AudioManager.instance.playButtonSound ();
	}

	void ConsumGas(){
		int Gas = GameConstants.GetGas (); 	

	}

	/// <summary>
	/// Logs the saved lock status of each bus for debugging.
	/// </summary>
	public void check()
	{
		for (int i = 0; i < Bus.Length; i++) {
			print ("bus status "+ i +" "+GameConstants.GetVehicleLockStatus (i));
		}
	}

}
