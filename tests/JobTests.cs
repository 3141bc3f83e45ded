/*
 * Drives the example scenes through their scripts and checks what is shown, what is logged, which
 * scene is active and what PlayerPrefs hold. The constructor gives each test fresh state: prefs
 * cleared, time scale 1, the scripts' static flags and counter reset, scenes registered, and the
 * console sent into a log that Said reads and empties. A test loads a scene with Load, which also
 * runs one frame. It then calls script methods directly or feeds triggers, key presses and time
 * through Host. Because all of this state is process-wide, the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the example's scenes, then the rules they rest on.
public class JobTests
{
    /// <summary>
    /// Debug.Log output reaches this writer, as the ad and sign-in messages the tests look for
    /// show.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        // Static fields and saved prefs outlive a test, so each one starts by clearing them.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.LastUrl = null;
        Host.QuitAsked = false;
        GameplayScript.isGameStarted = false;
        FinalPositionScript.PassengerCount = 0;
        Scenes.Register();
        // Each test gets its own writer, so output from an earlier test never shows up in Said.
        Console.SetOut(log);
    }

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Running a frame after loading lets the scene's start-up work happen before anything is
        // asserted.
        Host.Wait(0);
    }

    static GameObject Obj(string name) => GameObject.Find(name);
    /// <summary>
    /// Find only sees objects active in the hierarchy, so a child under a hidden parent counts as
    /// not shown even when its own activeSelf is true. Tests that need the object's own flag use
    /// activeSelf instead.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Keeps the order the names were given in: with only panel2 and lockpanel2 active, the four
    /// panel names give "panel2,lockpanel2".
    /// </summary>
    static string Visible(params string[] names) => string.Join(",", names.Where(Shown));
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Scene => SceneManager.GetActiveScene().name;

    // The log since the last call.
    string Said()
    {
        var text = log.ToString();
        // Clearing the builder means the next call returns only what was logged after this one.
        log.GetStringBuilder().Clear();
        return text;
    }

    static IndicatorScript Park(int bus = 1)
    {
        // SelectedBus is one-based, so Park(2) should leave Bus2 showing.
        PlayerPrefs.SetInt("SelectedBus", bus);
        Load(Scenes.Level);
        Host.Enter(Obj("ParkingZone"), Obj("Truck"));
        // The zone reacts on the frame after the Truck enters, so checks come after this wait.
        Host.Wait(0);
        return Get<IndicatorScript>("Controls");
    }

    [Fact]
    public void MainMenuOpens()
    {
        Load("MainMenu");
        var said = Said();
        // Loading the menu asks for a banner and signs the player in through Social.Active.
        Assert.Contains("banner asked", said);
        Assert.Contains("Login Success", said);
        Assert.True(Shown("MainMenuButtons"));
        Assert.False(Shown("RateUsDialog") || Shown("ExitDialog"));
    }

    [Fact]
    public void MainMenuNavigation()
    {
        Load("MainMenu");
        var menu = Get<MainMenuScriptNew>("MainMenu");
        menu.MoreAppsButtonClicked();
        Assert.Equal("market://search?q=pub:SelteTra", Host.LastUrl);
        menu.FreeModeButtonClicked();
        // The -1 default tells an explicit 0 apart from a key that was never set.
        Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection", -1));
        Assert.Equal("Evnironment Selection", Scene);
        Load("MainMenu");
        // Earlier output is thrown away, so the next check sees only what PlayButtonClicked
        // logged.
        Said();
        Get<MainMenuScriptNew>("MainMenu").PlayButtonClicked();
        Assert.Contains("banner hidden", Said());
        Assert.Equal(1, PlayerPrefs.GetInt("ModeSelection"));
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void RatePromptLikeAndLater()
    {
        Load("MainMenu");
        var menu = Get<MainMenuScriptNew>("MainMenu");
        menu.ShowRateDialog();
        menu.LaterButtonClicked();
        Assert.False(Shown("RateUsDialog"));
        Assert.True(Shown("MainMenuButtons"));
        Assert.Null(Host.LastUrl);
        menu.ShowRateDialog();
        menu.LikeButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.False(Shown("RateUsDialog"));
        Assert.StartsWith("market://details?id=", Host.LastUrl);
    }

    [Fact]
    public void RatePromptShowsEveryThirdVisitUntilLiked()
    {
        // Select is lazy, so the six loads run inside Assert.Equal, in order. Visits 3 and 6 bring
        // up the prompt.
        var shown = Enumerable.Range(0, 6).Select(_ => { Load("MainMenu"); return Shown("RateUsDialog"); });
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);
        // After Like, three more loads bring the count to nine, a multiple of three, and still no
        // prompt appears.
        Get<MainMenuScriptNew>("MainMenu").LikeButtonClicked();
        Load("MainMenu");
        Load("MainMenu");
        Load("MainMenu");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void ExitDialog()
    {
        Load("MainMenu");
        // The key is read during a frame, hence the wait before checking.
        Host.Press(KeyCode.Escape);
        Host.Wait(0);
        Assert.True(Shown("ExitDialog"));
        Assert.False(Shown("MainMenuButtons"));
        var menu = Get<MainMenuScriptNew>("MainMenu");
        menu.NoButtonClicked();
        Assert.False(Shown("ExitDialog"));
        Assert.True(Shown("MainMenuButtons"));
        // The quit button opens the same dialog that Escape does.
        menu.QuitButtonClicked();
        Assert.True(Shown("ExitDialog"));
        menu.YesButtonClicked();
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void AchievementsAndLeaderboardAreAsked()
    {
        Load("MainMenu");
        Get<MainMenuScriptNew>("MainMenu").ShowAchievement();
        Get<MainMenuScriptNew>("MainMenu").ShowLeaderBoard();
        var said = Said();
        Assert.Contains("achievements screen asked", said);
        Assert.Contains("leaderboard screen asked", said);
    }

    [Fact]
    public void MenuAnimationCyclesEverySixSeconds()
    {
        Load("MainMenu");
        var seen = Enumerable.Range(0, 5).Select(i =>
        {
            // The first image is read at once; each later step waits six seconds. After img4 the
            // cycle wraps back to img1.
            if (i > 0) Host.Wait(6);
            return Visible("img1", "img2", "img3", "img4");
        });
        Assert.Equal(new[] { "img1", "img2", "img3", "img4", "img1" }, seen);
    }

    [Fact]
    public void LevelSelection()
    {
        Load("LevelSelection");
        var levels = Get<LevelSelectionScript>("LevelSelection");
        // With fresh prefs only level 1 is open, so lock i is active exactly when i > 1.
        Assert.Equal(Enumerable.Range(1, 20).Select(i => i > 1), levels.locks.Select(l => l.activeSelf));
        levels.rightButtonClick();
        Assert.Equal("panel2,lockpanel2", Visible("panel1", "lockpanel1", "panel2", "lockpanel2"));
        levels.lefttButtonClick();
        Assert.Equal("panel1,lockpanel1", Visible("panel1", "lockpanel1", "panel2", "lockpanel2"));
        Said();
        // The stored level is one more than the argument: 4 gives CurrentLevel 5.
        levels.LevelButtonClicked(4);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(levels.Loading.activeSelf);
        Assert.Contains("interstitial", Said());
        // The level picked here leads on to bus selection, not straight into driving.
        Assert.Equal("BusSelection", Scene);
        Load("LevelSelection");
        Get<LevelSelectionScript>("LevelSelection").BackButtonClicked();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ScrollingLevelSelection()
    {
        Load(Scenes.LevelScroll);
        var loading = Get<Image>("Loading");
        // Here too the argument is one less than the stored level: 2 gives 3.
        Get<LevelSelectionScriptScroll>(Scenes.LevelScroll).LevelButtonClicked(2);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.True(loading.enabled);
        Assert.Equal("Environment Selection", Scene);
        Load(Scenes.LevelScroll);
        Get<LevelSelectionScriptScroll>(Scenes.LevelScroll).BackButtonClicked();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ObjectiveDialogStartsTheGame()
    {
        Load(Scenes.Level);
        Assert.False(Shown("GameButtons"));
        // The OK button both starts the game and brings back the driving buttons.
        Get<ObjectiveDialogScript>("GameManager").OkButtonClicked();
        Assert.True(Shown("GameButtons"));
        Assert.True(GameplayScript.isGameStarted);
        Assert.False(Shown("ObjectiveDialog"));
    }

    [Fact]
    public void ParkingZoneSwapsInTheRealTruck()
    {
        var indicators = Park(2);
        Assert.True(indicators.enabled);
        Assert.True(Shown("Trailer") && Shown("MainCamera") && Shown("Bus2") && Shown("FakeTruck1"));
        Assert.True(Shown("RouteDialog") && Shown("SelectRouteDialog"));
        // The second argument names the object in the failure message.
        foreach (var hidden in new[] { "FakeTruck2", "FakeTrailer", "FakeCamera", "Bus1", "GameButtons", "ParkingMarker", "ParkingArrow" })
            Assert.False(Shown(hidden), hidden);
    }

    [Fact]
    public void ParkingZoneActsOncePerLoad()
    {
        Load(Scenes.Level);
        // The Bus entering the zone does nothing; only the Truck starts parking.
        Host.Enter(Obj("ParkingZone"), Obj("Bus"));
        Host.Wait(0);
        Assert.False(Shown("RouteDialog"));
        Park();
        // After a route is picked, leaving and entering again does not reopen the route dialog.
        Get<RouteControlScript>("GameManager").SelectRoute(0);
        Host.Exit(Obj("ParkingZone"), Obj("Truck"));
        Host.Enter(Obj("ParkingZone"), Obj("Truck"));
        Host.Wait(0);
        Assert.False(Shown("RouteDialog"));
        Assert.True(Shown("GameButtons"));
        // Reloading the scene lets parking act once more.
        Park();
        Assert.True(Shown("RouteDialog"));
    }

    [Fact]
    public void RouteSelection()
    {
        Park();
        // The select-route prompt is still up after half a second and gone after one.
        Host.Wait(0.5);
        Assert.True(Shown("SelectRouteDialog"));
        Host.Wait(0.5);
        Assert.False(Shown("SelectRouteDialog"));
        Get<RouteControlScript>("GameManager").SelectRoute(1);
        Assert.True(Shown("FinalPosition2") && Shown("GameButtons") && Shown("ExtraControls") && Shown("PauseBtn") && Shown("CamBtn"));
        Assert.False(Shown("FinalPosition1") || Shown("RouteDialog"));
    }

    [Fact]
    public void RouteSelectionLeavesOneDestination()
    {
        Load(Scenes.Level);
        var route = Get<RouteControlScript>("GameManager");
        // Picking a second route leaves only its destination showing.
        route.SelectRoute(0);
        route.SelectRoute(1);
        Assert.False(Shown("FinalPosition1"));
        Assert.True(Shown("FinalPosition2"));
    }

    [Fact]
    public void IndicatorsHornAndHeadlight()
    {
        var indicators = Park();
        var left = indicators.LeftBtn.GetComponent<Image>();
        // The tap dims the button to alpha 0.5 at once; the lamp lights only after half a second.
        indicators.LeftIndicatorButtonclicked();
        Assert.False(Shown("LeftIndi"));
        Assert.Equal(0.5f, left.color.a);
        Host.Wait(0.5);
        // At that point the button is back to full alpha. Half a second later the lamp is dark
        // again, so one blink takes a second.
        Assert.True(Shown("LeftIndi"));
        Assert.Equal(1f, left.color.a);
        Assert.True(indicators.indicatorSound.enabled);
        Host.Wait(0.5);
        Assert.False(Shown("LeftIndi"));
        // Hazard lights both lamps; in this check the indicator sound is then off.
        indicators.CenterIndicatorButtonclicked();
        Host.Wait(0.5);
        Assert.True(Shown("LeftIndi") && Shown("RightIndi"));
        Assert.False(indicators.indicatorSound.enabled);
        indicators.HornButtonDown();
        Assert.True(Get<AudioSource>("HORN").enabled);
        indicators.HornButtonUp();
        Assert.False(Get<AudioSource>("HORN").enabled);
        // The button's sprite names what the next tap does: lightoff while the light is on.
        indicators.LightButtonClicked();
        Assert.True(Shown("SpotLight"));
        Assert.Equal("lightoff", Get<Image>("headlightbtn").sprite.name);
        indicators.LightButtonClicked();
        Assert.False(Shown("SpotLight"));
        Assert.Equal("lighton", Get<Image>("headlightbtn").sprite.name);
    }

    [Fact]
    public void IndicatorModesExcludeEachOtherAndASecondTapTurnsOff()
    {
        var indicators = Park();
        // Left, then Right, then Left leaves only the left mode. A fourth tap on Left turns it
        // off.
        indicators.LeftIndicatorButtonclicked();
        indicators.RightIndicatorButtonclicked();
        indicators.LeftIndicatorButtonclicked();
        Host.Wait(0.5);
        Assert.True(Shown("LeftIndi"));
        Assert.False(Shown("RightIndi"));
        indicators.LeftIndicatorButtonclicked();
        // A full second with neither lamp lit and the sound off shows that nothing is still
        // blinking.
        Host.Wait(1);
        Assert.False(Shown("LeftIndi") || Shown("RightIndi"));
        Assert.False(indicators.indicatorSound.enabled);
    }

    [Fact]
    public void PauseFreezesTheBlink()
    {
        var indicators = Park();
        var pause = Get<PauseMenuScript>("GameManager");
        indicators.LeftIndicatorButtonclicked();
        // With time frozen, the 0.75-second wait lights nothing.
        pause.PauseButtonClicked();
        Host.Wait(0.75);
        Assert.False(Shown("LeftIndi"));
        pause.ResumeButtonClicked();
        // After resume, half a second lights the lamp, as it would without a pause.
        Host.Wait(0.5);
        Assert.True(Shown("LeftIndi"));
    }

    [Fact]
    public void PauseMenu()
    {
        Load(Scenes.Level);
        var pause = Get<PauseMenuScript>("GameManager");
        pause.PauseButtonClicked();
        Assert.Contains("video ad asked", Said());
        Assert.True(Shown("PauseDialog"));
        // Pausing sets the time scale to 0; resume, restart and home each set it back to 1.
        Assert.Equal(0, Time.timeScale);
        pause.ResumeButtonClicked();
        Assert.False(Shown("PauseDialog"));
        Assert.Equal(1, Time.timeScale);
        var manager = Obj("GameManager");
        pause.PauseButtonClicked();
        pause.RestartButtonClicked();
        Assert.Contains("interstitial", Said());
        Assert.Equal(1, Time.timeScale);
        // Restart rebuilds the scene, so GameManager is a new object and the script must be
        // fetched again.
        Assert.NotSame(manager, Obj("GameManager"));
        pause = Get<PauseMenuScript>("GameManager");
        pause.PauseButtonClicked();
        pause.HomeButtonClicked();
        Assert.Contains("interstitial", Said());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ControlOptions()
    {
        Load(Scenes.Level);
        var pause = Get<PauseMenuScript>("GameManager");
        pause.SteeringOptionClicked();
        // Controls holds 1 for buttons, 2 for steering and 3 for tilt; tiltEnabled is 1 only for
        // tilt.
        Assert.Equal(2, PlayerPrefs.GetInt("Controls"));
        Assert.True(pause.steeringchecked.activeSelf && pause.Steering.activeSelf);
        Assert.False(pause.buttonschecked.activeSelf || pause.LeftButton.activeSelf);
        pause.TiltOptionClicked();
        Assert.Equal(3, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(1, PlayerPrefs.GetInt("tiltEnabled"));
        Assert.True(pause.tiltchecked.activeSelf);
        Assert.False(pause.steeringchecked.activeSelf || pause.Steering.activeSelf || pause.RightButton.activeSelf);
        // Choosing tilt also updates the Truck's CarController at once.
        Assert.True(Get<CarController>("Truck").isTiltEnabled);
        pause.ButtonsOptionClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("Controls"));
        Assert.Equal(0, PlayerPrefs.GetInt("tiltEnabled"));
        Assert.True(pause.buttonschecked.activeSelf && pause.LeftButton.activeSelf && pause.RightButton.activeSelf);
        Assert.False(pause.tiltchecked.activeSelf || pause.Steering.activeSelf);
    }

    [Fact]
    public void PassengersAreRemovedAndCountedAtTheFinalPosition()
    {
        Load(Scenes.Level);
        Host.Enter(Obj("PassengerEnd"), Obj("Passenger1"));
        // The passenger end removes passengers but not the truck, and it does not add to the
        // count.
        Host.Enter(Obj("PassengerEnd"), Obj("Truck"));
        Assert.False(Shown("Passenger1"));
        Assert.True(Shown("Truck"));
        Assert.Equal(0, FinalPositionScript.PassengerCount);
        // The destination must be active before Find can reach it.
        Get<RouteControlScript>("GameManager").SelectRoute(0);
        Host.Enter(Obj("FinalPosition1"), Obj("Passenger2"));
        Host.Enter(Obj("FinalPosition1"), Obj("Passenger3"));
        Assert.Equal(2, FinalPositionScript.PassengerCount);
        Assert.False(Shown("Passenger2") || Shown("Passenger3"));
    }

    [Fact]
    public void ParkingAtTheFinalPositionCompletesTheLevel()
    {
        // Level mode at level 4, so completing the level should unlock level 5.
        PlayerPrefs.SetInt("ModeSelection", 1);
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Load(Scenes.Level);
        Get<RouteControlScript>("GameManager").SelectRoute(0);
        // The Truck alone does not finish the level; the Bus does.
        Host.Enter(Obj("FinalPosition1"), Obj("Truck"));
        Assert.False(Shown("LevelCompleteDialog"));
        Host.Enter(Obj("FinalPosition1"), Obj("Bus"));
        Assert.True(Shown("LevelCompleteDialog"));
        Assert.False(Shown("GameButtons"));
        Assert.Equal(5, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void UnlockNeverLowersNorPassesTwentyNorHappensInFreeMode()
    {
        Load(Scenes.Level);
        var gameplay = Get<GameplayScript>("GameManager");
        PlayerPrefs.SetInt("CurrentLevel", 5);
        gameplay.ShowGameComplete();
        // In free mode, with ModeSelection unset and so read as 0, totalLevels stays unset and
        // reads the -1 default.
        Assert.Equal(-1, PlayerPrefs.GetInt("totalLevels", -1));
        PlayerPrefs.SetInt("ModeSelection", 1);
        PlayerPrefs.SetInt("CurrentLevel", 20);
        gameplay.ShowGameComplete();
        // From level 20, the next level 21 is capped to 20.
        Assert.Equal(20, PlayerPrefs.GetInt("totalLevels"));
        PlayerPrefs.SetInt("CurrentLevel", 3);
        gameplay.ShowGameComplete();
        // From level 3, next is 4, which is below 20, so nothing is lowered.
        Assert.Equal(20, PlayerPrefs.GetInt("totalLevels"));
    }

    [Fact]
    public void LevelCrossing()
    {
        Load(Scenes.Level);
        // The Truck entering the trigger starts the train animation and its sound.
        Host.Enter(Obj("TrainTrigger"), Obj("Truck"));
        Assert.True(Get<Animator>("Train").enabled);
        Assert.True(Get<AudioSource>("TrainSound").enabled);
        Get<OpenBarrier>("Barrier").openGates();
        Assert.True(Get<Animator>("Gate1").enabled && Get<Animator>("Gate2").enabled);
        // The sound is still on 2.5 seconds after the gates open and off by 3 seconds.
        Host.Wait(2.5);
        Assert.True(Get<AudioSource>("TrainSound").enabled);
        Host.Wait(0.5);
        Assert.False(Get<AudioSource>("TrainSound").enabled);
    }
}
