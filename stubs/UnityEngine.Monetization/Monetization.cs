// Stand-in for Unity Ads (UnityEngine.Monetization), an ad service that is not rebuilt: placements
// are ready once initialized, and a video "shows" at once, ending as the host chose for the next ad
// (Finished unless it chose Skipped or Failed).
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult result);

    public class PlacementContent { }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdFinishCallback callback)
        {
            ShowResult result = Monetization.NextResult;
            Monetization.NextResult = ShowResult.Finished;
            Console.WriteLine("video ad: " + result);
            callback(result);
        }
    }

    public static class Monetization
    {
        static bool initialized;

        /// <summary>How the next video ad ends; the host sets it.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static PlacementContent GetPlacementContent(string placementId) { return new ShowAdPlacementContent(); }

        internal static void Reset()
        {
            initialized = false;
            NextResult = ShowResult.Finished;
        }
    }
}
