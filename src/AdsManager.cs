using UnityEngine;

public class AdsManager : MonoBehaviour {
    static AdsManager _instance;

    // Set in Awake so it is there before UIManager.Start runs.
    void Awake () {
        _instance = this;
    }

    public static AdsManager Instance {
        get{
            return _instance;
        }
    }

    public void ShowBanner() {
        AdmobPlugin.CreateBanner("ADMOB_BANNER_UNIT_ID", false);
    }
    // Shows the interstitial that UIManager.Start created.
    public void ShowInterstitial() {
        AdmobPlugin.ShowInterstitial();
    }
}
