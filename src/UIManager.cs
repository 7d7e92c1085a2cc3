/*
 * Runs the persistent menu and shop layer: it keeps a single instance across scene loads, stores
 * cash and owned items in PlayerPrefs, and moves the player from car choice to environment choice
 * to a level load. PlayerPrefs keys "_Cash", "Car:i" and "Environment:i" (1 means owned) are
 * shared by the buy, reward and game-over paths, and every change to them is followed by a label
 * refresh. Game-over flow runs resurrect menu, then an optional ad revive via RestartNow, or
 * OnGameOverClick, which submits the score and then banks it as cash.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class UIManager : MonoBehaviour {
    public GameObject _MainMenu;
    public GameObject _CarSelectionMenu;
    public GameObject _ResurrectMenu;
    public GameObject _EnvironmentSelectionMenu;
    public GameObject _Loading;
    public GameObject _PauseMenu;
    public GameObject _GameOverMenu;
    public GameObject moreGamesWindow;
    public GameObject _AdvertMenu;
    public GameObject _SettingScreen;
    public Text CarSelectionCashText;
    public Text EnvironmentSelectionCashText;
    public Text AdvertCashText;

    /// <summary>
    /// Set by the first Start to run; later copies see it non-null and destroy themselves.
    /// </summary>
    static UIManager _instance;
    /// <summary>
    /// Points from the current run, added to cash and reset to 0 in ShowGameOverMenu.
    /// </summary>
    public int score;
    /// <summary>
    /// Indexed by the zero-based car index parsed from UI label names, so it needs an entry for
    /// every tagged label.
    /// </summary>
    public int[] CarPrices;
    public int[] EnvironmentPrices;
    public int AdvertReward = 100;

    // Use this for initialization
    void Start () {
        // These ad and leaderboard setup calls and the banner call at the end run on every Start,
        // whether or not this copy becomes the instance.
        Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
        AdmobPlugin.CreateInterstitial("ADMOB_INTERSTITIAL_UNIT_ID", false);
        KTGameCenter.SharedCenter().Authenticate();
        if (_instance == null) {
            _instance = this;
            // A missing cash key marks a first run: the player starts with 300 cash and owns car 0
            // and environment 0, so one free choice always exists.
            if (!PlayerPrefs.HasKey("_Cash")) {
                PlayerPrefs.SetInt("_Cash", 300);
                PlayerPrefs.SetInt("Car:0", 1);
                PlayerPrefs.SetInt("Environment:0", 1);
                PlayerPrefs.Save();
            }
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            AudioManager.Instance.PlayMenuBG();
            // Keeps this object, and the menus under it, alive when the level scenes load.
            DontDestroyOnLoad(gameObject);

        } else {
            DestroyImmediate(gameObject);
        }
        AdsManager.Instance.ShowBanner();
    }

    public static UIManager Instance {
        get{
            return _instance;
        }
    }

    // MainMenu Buttons
    public void OnPlayClick() {
        // The menu is activated before prices are set because tag lookups only find active
        // objects.
        SetCashLabels();
        _CarSelectionMenu.SetActive(true);
        SetCarPrices();
        AudioManager.Instance.ButtonClickSound();
    }
    public void OnSettingsClick() {
        _SettingScreen.SetActive(true);
        AudioManager.Instance.ButtonClickSound();
    }
    public void OnAdvertMoreClick() {
        AudioManager.Instance.ButtonClickSound();
        if (Advertisement.IsReady()) {
            Advertisement.Show();
            PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) + AdvertReward);
            PlayerPrefs.Save();
            SetCashLabels();
        }
    }
    public void OnRateUSClick() {
        AudioManager.Instance.ButtonClickSound();
        Application.OpenURL("market://dev?id=Sample+Studio");
    }
    public void YuksekSkorlar() {
        AudioManager.Instance.ButtonClickSound();
        KTGameCenter.SharedCenter().ShowLeaderboard("LEADERBOARD_ID");

    }

    public void OnGiftClick() {
        AudioManager.Instance.ButtonClickSound();

        if (Advertisement.IsReady("rewardedVideo")) {
            Advertisement.Show("rewardedVideo", new ShowOptions());
            PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) + AdvertReward);
            PlayerPrefs.Save();
            SetCashLabels();
        }
    }

    public void OnFreeGames() {
        AudioManager.Instance.ButtonClickSound();
        Application.OpenURL("market://dev?id=Sample+Studio");
    }

    /// <summary>
    /// Index 1 turns gyro steering off; any other index turns it on.
    /// </summary>
    public void OnSettingsSelection(int index) {
        AudioManager.Instance.ButtonClickSound();
        if (index == 1) {
            PlayerPrefs.SetInt("IsGyro", 0);
        } else {
            PlayerPrefs.SetInt("IsGyro", 1);
        }
        PlayerPrefs.Save();
        SettingCloseButton();
    }
    public void OnCarSelection(int index) {

		AudioManager.Instance.ButtonClickSound();
		// An owned car is selected and the flow moves on; an unowned one is bought only, so the
		// player must tap it again to select it.
		if(PlayerPrefs.GetInt("Car:"+index, 0) == 1)
		{
			PlayerPrefs.SetInt("SelectedCar:", index);
			PlayerPrefs.Save();
			
			_CarSelectionMenu.SetActive(false);
			_EnvironmentSelectionMenu.SetActive(true);
			
			SetEnvironmentPrices();
		}
		else
		{
			// For example cash 300 and price 250 leave 50, mark the car owned and redraw the price
			// badges; with too little cash the advert menu offers a way to earn more.
			if (PlayerPrefs.GetInt("_Cash", 0) >= CarPrices[index]) {
				PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) - CarPrices[index]);
				PlayerPrefs.SetInt("Car:"+index, 1);
				PlayerPrefs.Save();
				
				SetCarPrices();
			}
			else{
				_AdvertMenu.SetActive(true);
			}

		}
    }
    public void OnEnvironmentSelection(int index) {
        // The interstitial is shown on every tap, before ownership is checked.
        AdmobPlugin.ShowInterstitial();
        AudioManager.Instance.ButtonClickSound();
        if (PlayerPrefs.GetInt("Environment:" + index, 0) == 1) {
            _EnvironmentSelectionMenu.SetActive(false);
            _MainMenu.SetActive(false);
            _Loading.SetActive(true);
            // Build scenes start at index 2 for environment 0, so environment i loads scene i + 2;
            // scene 0 is the main menu loaded by OnMainMenuClick.
            SceneManager.LoadScene(index + 2);
            AudioManager.Instance.StopBG();
        }
        else
		{
			if (PlayerPrefs.GetInt("_Cash", 0) >= EnvironmentPrices[index]) {
				PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) - EnvironmentPrices[index]);
				PlayerPrefs.SetInt("Environment:"+index, 1);
				PlayerPrefs.Save();
				
				SetEnvironmentPrices();
			}
			else{
				_AdvertMenu.SetActive(true);
			}
			
		}
    }
    public void HideLoading() {
        _Loading.SetActive(false);
    }

    // GameOver Menu
    public void OnMainMenuClick() {
        AudioManager.Instance.ButtonClickSound();
        AudioManager.Instance.PlayMenuBG();
        _GameOverMenu.SetActive(false);
        _PauseMenu.SetActive(false);
        _MainMenu.SetActive(true);
        SceneManager.LoadScene(0);
        // Puts the time scale back to 1 so the loaded scene runs at normal speed whatever scale it
        // was left at.
        Time.timeScale = 1;
    }

    public void OnResumeClick() {
        AudioManager.Instance.ButtonClickSound();
        GameObject.Find("Controller").GetComponent<EVP.VehicleManager>().OnPauseClick();
    }

    public void ShowPauseMenu() {
        _PauseMenu.SetActive(true);
    }
    public void HidePauseMenu() {
        _PauseMenu.SetActive(false);
    }



    public void skoruisle() {

        // Submits the score as it stands, so it must run before ShowGameOverMenu zeroes it.
        KTGameCenter.SharedCenter().SubmitScore(UIManager.Instance.score, "LEADERBOARD_ID");
    }

    public void ShowGameOverMenu() {
        RateUs.SharedInstance.gameplayNumber++;
        // Only on exactly the second game of the session, and only if not yet rated, does the rate
        // prompt replace the interstitial.
        if (RateUs.SharedInstance.gameplayNumber==2 && PlayerPrefs.GetInt("_isRated",0)==0) {
           
            RateUs.SharedInstance.ShowRateUs();

        }else
        {


            AdsManager.Instance.ShowInterstitial();
            
        }
        // The run's score becomes cash: for example 500 cash and a score of 120 give 620, then the
        // score is cleared for the next run.
        PlayerPrefs.SetInt("_Cash", PlayerPrefs.GetInt("_Cash", 0) + score);
        PlayerPrefs.Save();
        SetCashLabels();
        score = 0;
		Debug.Log("UIManager.Instance.score = (int)");
        _GameOverMenu.SetActive(true);
    }
    public void ShowResurrectMenu() {
        // Stops the game while the player decides between reviving and ending the run.
        GameObject.Find("Controller").GetComponent<GameController>().isGameRunning= false;
        _ResurrectMenu.SetActive(true);
    }


    public void HideGameOverMenu() {

        _GameOverMenu.SetActive(false);
    }


    // Get and Set Prices
    public void SetCarPrices() {
        GameObject[] CarUILabels = GameObject.FindGameObjectsWithTag("CarUI");
        for (int i = 0; i < CarUILabels.Length; i++) {
            // The fifth character of each label name is read as a one-based digit, so a name with
            // '3' there maps to car index 2; only nine items fit this scheme.
            int index = Int32.Parse(CarUILabels[i].name.Substring(4, 1)) - 1;

            if (PlayerPrefs.GetInt("Car:"+index, 0) == 1) {
                // Owned items hide their price badge; unowned ones show it with the price text.
                CarUILabels[i].transform.FindChild("Image").gameObject.SetActive(false);
            } else {
                CarUILabels[i].transform.FindChild("Image").gameObject.SetActive(true);
                CarUILabels[i].transform.FindChild("Image").GetComponentInChildren<Text>().text = string.Empty + (CarPrices[index]);
            }


        }
        SetCashLabels();
    }
    public void SetEnvironmentPrices() {
        GameObject[] EnvironmentUILabels = GameObject.FindGameObjectsWithTag("EnvUI");
        for (int i = 0; i < EnvironmentUILabels.Length; i++) {
            int index = Int32.Parse(EnvironmentUILabels[i].name.Substring(4, 1)) - 1;
            Debug.Log("Index : " + index);
            if (PlayerPrefs.GetInt("Environment:"+index, 0) == 1) {
                EnvironmentUILabels[i].transform.FindChild("Image").gameObject.SetActive(false);
            } else {
                EnvironmentUILabels[i].transform.FindChild("Image").gameObject.SetActive(true);
                EnvironmentUILabels[i].transform.FindChild("Image").GetComponentInChildren<Text>().text = string.Empty + (EnvironmentPrices[index]);
            }
        }
        SetCashLabels();
    }
    public void SetCashLabels() {
        // Each cash label reads the same stored value, so all three always agree after a call.
        AdvertCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
        CarSelectionCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
        EnvironmentSelectionCashText.text = string.Empty + PlayerPrefs.GetInt("_Cash", 0);
    }

    // Close Buttons
    public void AdvertCloseButton() {
        AudioManager.Instance.ButtonClickSound();
        _AdvertMenu.SetActive(false);
    }
    public void SettingCloseButton() {
        AudioManager.Instance.ButtonClickSound();
        _SettingScreen.SetActive(false);
    }
    public void CarSelectionCloseButton() {
        AudioManager.Instance.ButtonClickSound();
        _CarSelectionMenu.SetActive(false);
    }
    public void EnvironmentSelectionCloseButton() {
        AudioManager.Instance.ButtonClickSound();
        _EnvironmentSelectionMenu.SetActive(false);
    }

    public void OnShowVideo() {
        ShowOptions options = new ShowOptions();
        // The reward is tied to the result callback, so the revive happens only when the ad
        // reports how it ended.
        options.resultCallback = AdCallbackhandler;
        
        // When no ad is ready nothing happens and the resurrect menu stays open.
        if (Advertisement.IsReady()) {
            Advertisement.Show(options);
        }
    }

    void AdCallbackhandler(ShowResult result) {
        switch (result) {
            // Only a finished ad revives the player; skipped or failed ads leave the resurrect
            // menu open.
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                RestartNow();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void OnGameOverClick() {
        AudioManager.Instance.ButtonClickSound();
			// Score is sent before ShowGameOverMenu adds it to cash and resets it to 0.
			KTGameCenter.SharedCenter().SubmitScore(UIManager.Instance.score, "LEADERBOARD_ID");
        _ResurrectMenu.SetActive(false);
		ShowGameOverMenu();
    }
    public void RestartNow() {
        // The vehicle is moved back to x = 0, keeping its height and forward position, set upright
        // and repaired, then the game resumes.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(0, GameObject.FindGameObjectWithTag("Player").transform.position.y, GameObject.FindGameObjectWithTag("Player").transform.position.z);
        GameObject.FindGameObjectWithTag("Player").transform.rotation = Quaternion.identity;
        GameObject.FindGameObjectWithTag("Player").GetComponent<EVP.VehicleDamage>().Repair();
        GameObject.Find("Controller").GetComponent<GameController>().isGameRunning = true;
        _ResurrectMenu.SetActive(false);
    }
}
