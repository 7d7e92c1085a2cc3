using UnityEngine;

public class RateUs {
    static RateUs _instance = new RateUs();
    // Finished games in this run; UIManager.ShowGameOverMenu counts them.
    public int gameplayNumber;

    public static RateUs SharedInstance {
        get{
            return _instance;
        }
    }

    // Opens the store page and saves "_isRated", so the prompt is not shown again.
    public void ShowRateUs() {
        Application.OpenURL("market://dev?id=Sample+Studio");
        PlayerPrefs.SetInt("_isRated", 1);
        PlayerPrefs.Save();
    }
}
