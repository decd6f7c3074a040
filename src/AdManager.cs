/*
 * Keeps one persistent Unity Monetization ad manager, which is initialised in Start when the
 * platform supports it. ShowAd and ShowVideoAd each start a coroutine that waits for its placement
 * and shows the ad. AdFinished then applies a reward chosen by the string Btn_Name. Callers must
 * set Btn_Name before showing an ad, because the callback reads it only when the ad ends. Failed
 * and skipped ads still carry out every action except the coin reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
    public string Btn_Name;
    public static AdManager instance;
    public string placementId = "rewardedVideo";
    public string placementId_video = "video";

    private string gameId = "YOUR_UNITY_GAME_ID";
    private bool testMode = true;


    /// <summary>
    /// The first instance becomes the shared one and later copies are destroyed.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        if (Monetization.isSupported)
        {
            Monetization.Initialize(gameId, testMode);
        }
    }

    public void ShowAd()
    {
        StartCoroutine(WaitForAd());
    }
    public void ShowVideoAd()
    {
        StartCoroutine(WaitForVideoAd());
    }

    /// <summary>
    /// Polls once per frame with no timeout, so if the placement never becomes ready, the coroutine
    /// waits for as long as this object lives.
    /// </summary>
    IEnumerator WaitForAd()
    {
        while (!Monetization.IsReady(placementId))
        {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        // If the content is not a ShowAdPlacementContent, nothing is shown and AdFinished never
        // runs.
        if (ad != null)
        {
            ad.Show(AdFinished);
        }
    }
    IEnumerator WaitForVideoAd()
    {
        while (!Monetization.IsReady(placementId_video))
        {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId_video) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show(AdFinished);
        }
    }


    void AdFinished(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Reads the stored coin total, adds RewardCoinAmount and writes the total back; only a
            // finished ad reaches this branch.
            if(Btn_Name == "freecoin")
            {
                int NewCoins = GameConstants.GetCoins();
                NewCoins += AllScreens.AllScreenRef.RewardCoinAmount;
                GameConstants.SetCoins(NewCoins);            
            }
            if (Btn_Name == "doubleyes")
            {
                // Loads the scene at build index 1.
                SceneManager.LoadScene(1);
            }
            if (Btn_Name == "save")
            {
                GameplayManager.GamePlayRef.SaveCheckPoint_Screen.SetActive(false);
                GameplayManager.GamePlayRef.SaveNotification.SetActive(true);
            }
            if (Btn_Name == "repair")
            {
                GameplayManager.GamePlayRef.DamageBar.fillAmount = 1;
                RepairBus.instance.gameObject.SetActive(false);
            }
            if (Btn_Name == "trywithad")
            {
                AllScreens.AllScreenRef.TryLevelAfterWatchAd();
            }

        }

        // Mirrors the finished branch without "freecoin", so saving, repairing, retrying and the
        // scene load go ahead even when the ad is not watched.
        if (result == ShowResult.Failed || result == ShowResult.Skipped)
        {
            if (Btn_Name == "save")
            {
                GameplayManager.GamePlayRef.SaveCheckPoint_Screen.SetActive(false);
                GameplayManager.GamePlayRef.SaveNotification.SetActive(true);
            }
            if (Btn_Name == "doubleyes")
            {
                SceneManager.LoadScene(1);
            }
            if (Btn_Name == "repair")
            {
                GameplayManager.GamePlayRef.DamageBar.fillAmount = 1;
                RepairBus.instance.gameObject.SetActive(false);
            }
            if (Btn_Name == "trywithad")
            {
                AllScreens.AllScreenRef.TryLevelAfterWatchAd();
            }

        }
    }
}
