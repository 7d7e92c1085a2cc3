// Stand-in for the Unity Ads and AdMob plugins: there is no ad network here, so each ad is only
// printed, and Unity Ads reports every video as watched to the end.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show() { Show(new ShowOptions()); }
        public static void Show(ShowOptions options) { Show("video", options); }
        public static void Show(string placementId, ShowOptions options) {
            Console.WriteLine("Unity Ads: " + placementId + " shown");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public static class AdmobPlugin {
    static string interstitialUnitId;
    public static void CreateInterstitial(string unitId, bool isTesting) { interstitialUnitId = unitId; }
    public static void ShowInterstitial() { Console.WriteLine("AdMob: interstitial " + interstitialUnitId + " shown"); }
    public static void CreateBanner(string unitId, bool isTesting) { Console.WriteLine("AdMob: banner " + unitId + " shown"); }
}
