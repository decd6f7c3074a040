/*
 * Decides on each check whether a daily reward is due by comparing now with the saved time. A
 * streak kept in GameConstants picks which claim button appears.
 */
using UnityEngine;
using System;

public class DailyRewards : MonoBehaviour {

	private DateTime currentDate;
	private DateTime oldDate;
	public GameObject[] ClaimButtons;
	public static DailyRewards instance;
	private long savedTime;


	void Awake(){
		if (instance == null)
			instance = this;

	}

	public void CheckAvaibility(){
		currentDate = System.DateTime.Now;
		savedTime = Convert.ToInt64(GameConstants.GetDailyRewardTime ());

		DateTime oldDate = DateTime.FromBinary (savedTime);

		TimeSpan difference = currentDate.Subtract(oldDate);

		// The streak is capped at 4 and post-incremented, so index 4 is the highest ClaimButtons
		// entry used.
		if (GameConstants.DailyRewardStreak > 4) {
			GameConstants.DailyRewardStreak = 4;
		}

		// A gap of exactly one whole day shows the panel. More than one day resets the streak, and
		// less than a day changes nothing. The time is saved again afterwards, so each check
		// measures from the previous one.
		if (difference.Days == 1) {
			gameObject.SetActive (true);

			ClaimButtons [GameConstants.DailyRewardStreak++].SetActive (true);

		} else if (difference.Days > 1) {
			GameConstants.DailyRewardStreak = 0;
		}
		GameConstants.SetDailyRewardTime (System.DateTime.Now.ToBinary ().ToString ());
	}



	public void CloseDR()
	{
		gameObject.SetActive (false);
	}

	void OnApplicationQuit(){
		Debug.Log ("Saving this date to prefs: " + System.DateTime.Now);
		GameConstants.SetDailyRewardTime(System.DateTime.Now.ToBinary().ToString());
	}
}
