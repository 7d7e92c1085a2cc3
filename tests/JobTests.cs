// A test for each job of the menus and game flow, with its branches; xunit runs one class's tests
// one at a time, each on a new instance, so each starts from a fresh scene and empty saved values.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests {
    readonly StringWriter printed = new StringWriter();
    readonly UIManager ui;

    public JobTests() {
        // FindObjectsOfType returns an array, so removing objects inside the loop does not change
        // what is being iterated.
        foreach (var item in UnityEngine.Object.FindObjectsOfType<GameObject>()) UnityEngine.Object.DestroyImmediate(item);
        // UIManager's static _instance is cleared so that the new UIManager is not taken for a
        // second one, which would destroy itself.
        typeof(UIManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.DeleteAll();
        RateUs.SharedInstance.gameplayNumber = 0;
        // Output is captured before BuildScene, so everything printed during the test can be
        // counted.
        Console.SetOut(printed);
        ui = Example.BuildScene();
    }

    void Start() { ui.gameObject.SendMessage("Start"); }
    void Pause() { GameObject.Find("Controller").GetComponent<EVP.VehicleManager>().OnPauseClick(); }
    string Open() { return Example.OpenMenus(ui); }
    /// <summary>
    /// Counts occurrences of the text: splitting "a X b X" on "X" gives three pieces, so the count
    /// is 2.
    /// </summary>
    int Printed(string text) { return printed.ToString().Split(text).Length - 1; }
    static int Cash { get { return PlayerPrefs.GetInt("_Cash", 0); } }
    static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }
    static bool Music { get { return AudioManager.Instance.MenuMusic.isPlaying; } }
    static GameObject Price(string label) { return GameObject.Find(label).transform.FindChild("Image").gameObject; }
    static GameController Game { get { return GameObject.Find("Controller").GetComponent<GameController>(); } }

    [Fact]
    public void StartUpSeedsTheFirstRunAndStartsMusicAndServices() {
        Start();
        // With no _Cash key saved, Start seeds 300 and marks car 0 and environment 0 as owned. The
        // next test shows that an existing key blocks both.
        Assert.Equal(300, Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Car:0", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Environment:0", 0));
        // -1 is SleepTimeout.NeverSleep.
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.True(Music);
        Assert.Equal(1, Printed("Game Center: signed in"));
        Assert.Equal(1, Printed("AdMob: banner"));
    }

    [Fact]
    public void StartUpKeepsSavedCash() {
        PlayerPrefs.SetInt("_Cash", 40);
        Start();
        Assert.Equal(40, Cash);
        Assert.False(PlayerPrefs.HasKey("Car:0"));
    }

    [Fact]
    public void SecondUIManagerDestroysItself() {
        Start();
        new GameObject("Second").AddComponent<UIManager>().gameObject.SendMessage("Start");
        Assert.Same(ui, UIManager.Instance);
        Assert.Null(GameObject.Find("Second"));
    }

    [Fact]
    public void PlayOpensTheCarMenuWithPricesAndCash() {
        Start();
        ui.OnPlayClick();
        // The main menu stays active under each menu that opens on top of it.
        Assert.Equal("_MainMenu, _CarSelectionMenu", Open());
        Assert.False(Price("Car_1").activeSelf);
        Assert.Equal("250", Price("Car_2").GetComponent<Text>().text);
        Assert.All(new[] { ui.CarSelectionCashText, ui.EnvironmentSelectionCashText, ui.AdvertCashText }, t => Assert.Equal("300", t.text));
    }

    [Fact]
    public void CarIsBoughtThenChosen() {
        Start();
        ui.OnPlayClick();
        // The first click on unowned car 1 buys it (300 - 250 = 50) without selecting it. The
        // second click selects it and moves on to the environment menu.
        ui.OnCarSelection(1);
        Assert.Equal(50, Cash);
        Assert.False(PlayerPrefs.HasKey("SelectedCar:"));
        ui.OnCarSelection(1);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar:", 0));
        Assert.Equal("_MainMenu, _EnvironmentSelectionMenu", Open());
        Assert.Equal("200", Price("Env_2").GetComponent<Text>().text);
    }

    [Fact]
    public void EnvironmentIsBoughtThenLoaded() {
        Start();
        ui.OnCarSelection(0);
        // Environment 1 costs 200, so cash goes from 300 to 100 and the menu stays open. The
        // second click loads scene 3 behind _Loading and stops the music.
        ui.OnEnvironmentSelection(1);
        Assert.Equal(100, Cash);
        Assert.Equal("_MainMenu, _EnvironmentSelectionMenu", Open());
        ui.OnEnvironmentSelection(1);
        Assert.Equal(2, Printed("AdMob: interstitial"));
        Assert.Equal("_Loading", Open());
        Assert.Equal(3, Scene);
        Assert.False(Music);
    }

    [Fact]
    public void TooDearCarOrEnvironmentOpensTheAdvertMenu() {
        Start();
        // Car 2 costs 1000, which is more than 300, so nothing is bought and the advert menu
        // opens. The same happens for environment 2.
        ui.OnCarSelection(2);
        Assert.Equal("_MainMenu, _AdvertMenu", Open());
        ui.AdvertCloseButton();
        ui.OnEnvironmentSelection(2);
        Assert.Equal("_MainMenu, _AdvertMenu", Open());
        Assert.Equal(300, Cash);
    }

    [Fact]
    public void SettingsSaveTheGyroAndClose() {
        Start();
        ui.OnSettingsClick();
        Assert.Equal("_MainMenu, _SettingScreen", Open());
        // Option 1 saves IsGyro as 0 and option 2 saves it as 1. The -1 default tells an unsaved
        // value apart from both.
        ui.OnSettingsSelection(1);
        Assert.Equal(0, PlayerPrefs.GetInt("IsGyro", -1));
        Assert.Equal("_MainMenu", Open());
        ui.OnSettingsSelection(2);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGyro", -1));
    }

    [Fact]
    public void CloseButtonsCloseTheirMenus() {
        Start();
        ui._AdvertMenu.SetActive(true);
        ui.AdvertCloseButton();
        ui.OnPlayClick();
        ui.CarSelectionCloseButton();
        ui._EnvironmentSelectionMenu.SetActive(true);
        ui.EnvironmentSelectionCloseButton();
        Assert.Equal("_MainMenu", Open());
    }

    [Fact]
    public void AdsForCashPlayOnceAndAddTheReward() {
        Start();
        // The ad stub reports each video as finished, so each ad adds its reward: 300 + 100 = 400
        // after the first and 500 after the gift.
        ui.OnAdvertMoreClick();
        Assert.Equal("400", ui.AdvertCashText.text);
        ui.OnGiftClick();
        Assert.Equal(1, Printed("Unity Ads: video"));
        Assert.Equal(1, Printed("Unity Ads: rewardedVideo"));
        Assert.Equal(500, Cash);
        Assert.Equal("500", ui.AdvertCashText.text);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStorePage() {
        Start();
        ui.OnRateUSClick();
        ui.OnFreeGames();
        Assert.Equal(2, Printed("Open URL: market://dev?id=Sample+Studio"));
    }

    [Fact]
    public void LeaderboardShowsAndTakesTheScore() {
        Start();
        ui.score = 150;
        ui.skoruisle();
        ui.YuksekSkorlar();
        // A submitted score is printed together with the leaderboard id it went to.
        Assert.Equal(1, Printed("Game Center: 150 submitted to LEADERBOARD_ID"));
        Assert.Equal(1, Printed("Game Center: LEADERBOARD_ID best"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRunsIt() {
        Start();
        Pause();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("_MainMenu, _PauseMenu", Open());
        ui.OnResumeClick();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("_MainMenu", Open());
    }

    [Fact]
    public void CrashOffersReviveThenGameOverAddsTheScoreOnce() {
        Start();
        Game.isGameRunning = true;
        // Showing the revive offer stops the run.
        ui.ShowResurrectMenu();
        Assert.False(Game.isGameRunning);
        Assert.Equal("_MainMenu, _ResurrectMenu", Open());
        ui.score = 120;
        ui.OnGameOverClick();
        Assert.Equal(1, Printed("Game Center: 120 submitted"));
        Assert.Equal("_MainMenu, _GameOverMenu", Open());
        // Game over adds the score to cash (300 + 120 = 420). A second ShowGameOverMenu in the
        // same run leaves cash at 420.
        Assert.Equal(420, Cash);
        ui.ShowGameOverMenu();
        Assert.Equal(420, Cash);
        ui.HideGameOverMenu();
        Assert.Equal("_MainMenu", Open());
    }

    [Fact]
    public void SecondGameAsksForARatingOnlyWhileNotRated() {
        Start();
        // The first game over shows an interstitial. The second shows the rating prompt instead
        // and saves _isRated. Once the count is set back to 1, the next game over counts as the
        // second again, but being rated it gives the interstitial (2 in all).
        ui.ShowGameOverMenu();
        Assert.Equal(1, Printed("AdMob: interstitial"));
        ui.ShowGameOverMenu();
        Assert.Equal(1, Printed("market://"));
        Assert.Equal(1, PlayerPrefs.GetInt("_isRated", 0));
        RateUs.SharedInstance.gameplayNumber = 1;
        ui.ShowGameOverMenu();
        Assert.Equal(1, Printed("market://"));
        Assert.Equal(2, Printed("AdMob: interstitial"));
    }

    [Fact]
    public void WatchedVideoRevivesThePlayer() {
        Start();
        var player = GameObject.FindGameObjectWithTag("Player").transform;
        player.rotation = new Quaternion { x = 1 };
        ui.ShowResurrectMenu();
        ui.OnShowVideo();
        // Reviving moves the player from (3, 1, 40) to (0, 1, 40), resets the rotation, repairs
        // the vehicle and resumes the run.
        Assert.Equal(new Vector3(0, 1, 40), player.position);
        Assert.Equal(Quaternion.identity, player.rotation);
        Assert.Equal(1, Printed("Vehicle repaired"));
        Assert.True(Game.isGameRunning);
        Assert.Equal("_MainMenu", Open());
    }

    [Fact]
    public void MainMenuReloadsTheMenuScene() {
        Start();
        // Environment 0 is owned, so this click loads scene 3 at once. Going back to the main menu
        // then loads scene 0, sets the time scale back to 1 after the pause and restarts the
        // music.
        ui.OnEnvironmentSelection(0);
        Pause();
        ui.ShowGameOverMenu();
        ui.OnMainMenuClick();
        Assert.Equal("_MainMenu, _Loading", Open());
        Assert.Equal(0, Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Music);
    }

    [Fact]
    public void HideLoadingHidesTheLoadingScreen() {
        Start();
        ui.OnEnvironmentSelection(0);
        ui.HideLoading();
        // _Loading was the only open menu, so hiding it leaves none open.
        Assert.Equal("", Open());
    }
}
