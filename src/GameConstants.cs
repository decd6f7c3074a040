/*
 * Stores player progress and settings in Unity's PlayerPrefs through static getter and setter
 * pairs, each reading and writing one key. Per-level and per-vehicle keys are built by appending
 * the index to a prefix. Booleans are stored as 1 or 0, and GetInt returns 0 for a missing key, so
 * every unset flag reads false and every unset count reads 0. Most setters call Save straight
 * after writing. DeleteData wipes the whole store.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	/// <summary>
	/// Held only in memory, so it goes back to false on each launch.
	/// </summary>
	public static bool tutorial;
	
	public static void DeleteData()
	{
		print ("deleted");
		// Removes every key, including ones written outside this class; the Save that follows
		// makes the removal persist.
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Starts at 1000 on each launch and is kept apart from the stored "Coins" key, which GetCoins
	/// reads as 0 until SetCoins is first called.
	/// </summary>
	public static int Coins = 1000;

	public static int DailyRewardStreak {
		get {
			// A streak that was never set reads as 0.
			return PlayerPrefs.GetInt ("DAILY_REWARD_STREAK");
		}
		set {
			PlayerPrefs.SetInt ("DAILY_REWARD_STREAK", value);
			PlayerPrefs.Save ();
		}
	}

	public static void SetGameplayCount(int GCount)
	{
		PlayerPrefs.SetInt ("GamePlayCount",GCount);
		PlayerPrefs.Save ();
	}

	public static int GetGameplayCount()
	{
		return PlayerPrefs.GetInt ("GamePlayCount");
	}

	public static void SetTime(string sysTime)
	{
		PlayerPrefs.SetString ("OldTime", sysTime);
		PlayerPrefs.Save ();
	}

	public static string GetTime()
	{
		return PlayerPrefs.GetString ("OldTime");
	}

	public static void SetCounter(int counter)
	{
		
		PlayerPrefs.SetInt ("Counter", counter);
		PlayerPrefs.Save ();
	}

	public static int GetCounter()
	{
		
		return PlayerPrefs.GetInt ("Counter");
	}

	public static void SetCoins(int Coins)
	{
		PlayerPrefs.SetInt ("Coins", Coins);
		PlayerPrefs.Save ();
	}

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt ("Coins");
	}

	public static void SetIsVehicleTried(int VehicleIndex, bool Tried)
	{
		// The index is appended to the key, so index 2 gives VehicleTried_2.
		PlayerPrefs.SetInt ("VehicleTried_" + VehicleIndex,Tried ? 1:0);
		PlayerPrefs.Save ();
	}

	public static bool GetIsVehicleTried(int VehicleIndex)
	{
		return (PlayerPrefs.GetInt ("VehicleTried_" + VehicleIndex) == 1);
	}

	public static void SetVehicleLockStatus(int VehicleIndex, bool Status)
	{
		PlayerPrefs.SetInt ("VehicleNumber_" + VehicleIndex,Status? 1:0);
		PlayerPrefs.Save ();
	}

	public static bool GetVehicleLockStatus(int VehicleIndex)
	{
		// Returns true only when the stored value is exactly 1, so a vehicle that was never set
		// reads false.
		return (PlayerPrefs.GetInt ("VehicleNumber_" + VehicleIndex) == 1);
	}

    public static void SetshowAd(bool Status)
    {
        if (Status)
            PlayerPrefs.SetInt("showAd", 1);
        else
            PlayerPrefs.SetInt("showAd", 0);
    }

    /// <summary>
    /// Returns the raw stored int, which is 1 or 0, rather than a bool.
    /// </summary>
    public static int GetshowAd()
    {
        return PlayerPrefs.GetInt("showAd");
    }

        public static void SetGas(int gas)
	{
		PlayerPrefs.SetInt ("Gas",gas);
		PlayerPrefs.Save ();
	}

	public static int GetGas()
	{
		return PlayerPrefs.GetInt ("Gas");
	}

	public static void SetScore(int level,int Score)
	{
		// For level 3 the key is Levelno_3Score. Only the suffix keeps it apart from the
		// checkpoint key Levelno_3 and from the Time and Seconds keys.
		PlayerPrefs.SetInt ("Levelno_"+level + "Score",Score);
		PlayerPrefs.Save ();
	}

	public static int GetScore(int level)
	{
		return PlayerPrefs.GetInt ("Levelno_"+level + "Score");
	}

	public static void SetLevelCompletedTime(int level,int Time)
	{
		PlayerPrefs.SetInt ("Levelno_" + level + "Time", Time);
		PlayerPrefs.Save ();
	}

	public static int GetLevelCompletedTime(int level)
	{
		return PlayerPrefs.GetInt ("Levelno_" + level + "Time");
	}




	public static void SetStars(int Level, int NoOfStars)
	{
		// Stars use the Level_ prefix, so Level_3 does not clash with Levelno_3.
		PlayerPrefs.SetInt ("Level_" + Level, NoOfStars);
		PlayerPrefs.Save ();
	}

	public static int GetStars(int Level)
	{
		return PlayerPrefs.GetInt ("Level_" + Level);
	}


	public static void SetControls(int ControlIndex)
	{
		PlayerPrefs.SetInt ("Control", ControlIndex);
		PlayerPrefs.Save ();
	}
	
	public static int GetControls()
	{
		return PlayerPrefs.GetInt ("Control");
	}

	public static void SetLanguage(int LanguageIndex)
	{
		PlayerPrefs.SetInt ("Language", LanguageIndex);
		PlayerPrefs.Save ();
	}
	
	public static int GetLanguage()
	{
		return PlayerPrefs.GetInt ("Language");
	}

	public static void SetCheckPointIndex(int Level,int CheckPointNo)
	{
		PlayerPrefs.SetInt ("Levelno_" + Level, CheckPointNo);
		PlayerPrefs.Save ();
	}

	public static int GetCheckPointIndex(int Level)
	{
		// Returns 0 when no checkpoint has been saved for the level.
		return PlayerPrefs.GetInt ("Levelno_" + Level);
	}


	public static void SetLevelSavedTime(int Level,int Seconds)
	{
		PlayerPrefs.SetInt ("Levelno_" + Level+"Seconds", Seconds);
		PlayerPrefs.Save ();
	}

	public static int GetLevelSavedTime(int Level)
	{
		return PlayerPrefs.GetInt ("Levelno_" + Level+"Seconds");
	}

	public static bool IsSoundEnabled{
		// Sound reads as off until it is first set.
		get{ return (PlayerPrefs.GetInt ("IS_SOUND_ENABLED") == 1); }
		set {
			
			PlayerPrefs.SetInt ("IS_SOUND_ENABLED", value ? 1 : 0);
			
			PlayerPrefs.Save ();
		
		}
	
	}


	public static void SetLevelLockStatus(int LevelIndex, bool Status)
	{
		PlayerPrefs.SetInt ("LevelLock_" + LevelIndex, Status? 1:0);
		PlayerPrefs.Save ();
	}

	public static bool GetLevelLockStatus(int LevelIndex)
	{
		// An index that was never written reads false.
		return (PlayerPrefs.GetInt ("LevelLock_" + LevelIndex) == 1);
	}


	public static void SetLevelWinStatus(int LevelIndex, bool Status)
	{
		PlayerPrefs.SetInt ("LevelWin_" + LevelIndex, Status? 1:0);
		PlayerPrefs.Save ();
	}

	public static bool GetLevelWinStatus(int LevelIndex)
	{
		return (PlayerPrefs.GetInt ("LevelWin_" + LevelIndex) == 1);
	}

	public static void SetDailyRewardTime(string sysTime)
	{
		PlayerPrefs.SetString ("DailyRewardOldTime", sysTime);
		PlayerPrefs.Save ();
	}

	public static string GetDailyRewardTime()
	{
		return PlayerPrefs.GetString ("DailyRewardOldTime");
	}

}
