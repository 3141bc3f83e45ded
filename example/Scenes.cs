// The scenes that Unity's scene files would hold, built in code: src/'s scripts attached, their fields
// wired, and each registered with the SceneManager under the name the scripts load it by.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder lays out one scene. The names given to Obj and Add are what the scripts and tests
/// find objects by, so renaming one breaks those lookups.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Register and the tests share these constants, so the scene names cannot drift apart.
    /// </summary>
    public const string Level = "Level";
    public const string LevelScroll = "LevelSelectionScroll";

    public static void Register()
    {
        Host.Register("MainMenu", MainMenu);
        Host.Register("LevelSelection", LevelSelection);
        Host.Register(LevelScroll, LevelSelectionScroll);
        Host.Register(Level, DrivingLevel);
    }

    /// <summary>
    /// With no parent, SetParent(null) leaves the object at the root. An inactive object also keeps
    /// its children out of GameObject.Find.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent?.transform);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// The new object is always active; callers that need it go through the component's gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// Only the component is disabled; its object stays active and findable, and show lists it as
    /// off.
    /// </summary>
    static T Off<T>(T behaviour) where T : Behaviour
    {
        behaviour.enabled = false;
        return behaviour;
    }

    static void MainMenu()
    {
        var menu = Obj("MainMenu");
        var script = menu.AddComponent<MainMenuScriptNew>();
        script.MainMenuButtons = Obj("MainMenuButtons");
        script.RateUsDialog = Obj("RateUsDialog");
        script.ExitDialog = Obj("ExitDialog");
        var animation = menu.AddComponent<MainMenuAnimationScript>();
        animation.img1 = Obj("img1");
        animation.img2 = Obj("img2");
        animation.img3 = Obj("img3");
        animation.img4 = Obj("img4");
    }

    static void LevelSelection()
    {
        var script = Add<LevelSelectionScript>("LevelSelection");
        Add<AudioSource>("buttonclick");
        // Loading starts hidden; picking a level makes it active.
        script.Loading = Obj("Loading", active: false);
        script.panel1 = Obj("panel1");
        script.lockpanel1 = Obj("lockpanel1");
        script.panel2 = Obj("panel2", active: false);
        script.lockpanel2 = Obj("lockpanel2", active: false);
        // Locks 1 to 10 go under lockpanel1 and 11 to 20 under lockpanel2, so lock11 shows only
        // with the second page. The twenty match the level cap in GameplayScript.
        script.locks = Enumerable.Range(1, 20).Select(i => Obj("lock" + i, i <= 10 ? script.lockpanel1 : script.lockpanel2)).ToArray();
    }

    static void LevelSelectionScroll()
    {
        Add<LevelSelectionScriptScroll>(LevelScroll);
        Add<AudioSource>("buttonclick");
        // This scene signals loading by enabling the Image, not by activating an object.
        Off(Add<Image>("Loading"));
    }

    static void DrivingLevel()
    {
        var manager = Obj("GameManager");
        var buttons = Obj("GameButtons");
        var gameplay = manager.AddComponent<GameplayScript>();
        gameplay.GameButtons = buttons;
        gameplay.LevelCompleteDialog = Obj("LevelCompleteDialog", active: false);
        manager.AddComponent<ObjectiveDialogScript>().ObjectiveDialog = Obj("ObjectiveDialog");

        var pause = manager.AddComponent<PauseMenuScript>();
        pause.PauseDialog = Obj("PauseDialog", active: false);
        // The checkmarks sit under PauseDialog, so Find misses them while it is closed. Their own
        // activeSelf still tells which option is on.
        pause.buttonschecked = Obj("buttonschecked", pause.PauseDialog);
        pause.steeringchecked = Obj("steeringchecked", pause.PauseDialog, false);
        pause.tiltchecked = Obj("tiltchecked", pause.PauseDialog, false);
        // The driving buttons sit under GameButtons and vanish with it.
        pause.LeftButton = Obj("LeftButton", buttons);
        pause.RightButton = Obj("RightButton", buttons);
        pause.Steering = Obj("Steering", buttons, false);

        var route = manager.AddComponent<RouteControlScript>();
        route.RouteDialouge = Obj("RouteDialog", active: false);
        route.SelectRouteDialouge = Obj("SelectRouteDialog", active: false);
        route.CamBtn = Obj("CamBtn", active: false);
        route.PauseBtn = Obj("PauseBtn", active: false);
        // Both destinations start hidden. The array index is the route number, so SelectRoute(1)
        // brings up FinalPosition2.
        route.finalposition = new[] { FinalPosition("FinalPosition1"), FinalPosition("FinalPosition2") };

        // IndicatorScript finds the lamps, horn, headlight button and light by name when parking
        // switches it on, so they stay outside the hidden extra controls.
        var controls = Obj("Controls");
        var extra = Obj("ExtraControls", active: false);
        controls.AddComponent<ExtraControlsScript>().ExtraControls = extra;
        // IndicatorScript starts off and is switched on by parking. Its buttons are Images because
        // a tap changes their alpha.
        var indicators = Off(controls.AddComponent<IndicatorScript>());
        indicators.LeftBtn = Add<Image>("LeftIndicatorBtn", extra).gameObject;
        indicators.RighttBtn = Add<Image>("RightIndicatorBtn", extra).gameObject;
        indicators.CenterBtn = Add<Image>("HazardBtn", extra).gameObject;
        Obj("HornBtn", extra);
        indicators.indicatorSound = Off(Add<AudioSource>("IndicatorSound"));
        Obj("LeftIndi");
        Obj("RightIndi");
        Add<AudioSource>("HORN");
        Add<Image>("headlightbtn");
        Obj("SpotLight");

        // The tests show the parking zone reacting to the Player-tagged Truck and the final
        // position ending the level for the Vehicle-tagged Bus.
        Body("Truck", "Player").AddComponent<CarController>();
        // Both buses start hidden until ActiveBus shows one.
        Body("Bus", "Vehicle").AddComponent<VehicleSelectedScript>().Buses = new[] { Obj("Bus1", active: false), Obj("Bus2", active: false) };

        var parking = Obj("ParkingZone");
        var park = parking.AddComponent<ParkingPositionScript>();
        Obj("ParkingMarker", parking);
        Obj("ParkingArrow", parking);
        park.fakeCamera = Obj("FakeCamera");
        park.MainCamera = Obj("MainCamera", active: false);
        park.fakeTruck = new[] { Obj("FakeTruck1"), Obj("FakeTruck2") };
        park.fakeTrailer = Obj("FakeTrailer");
        // The real trailer and camera stay hidden until parking swaps them in for the fake ones.
        park.originalTrailer = Obj("Trailer", active: false);

        Add<PassengerEndPosition>("PassengerEnd");
        for (int i = 1; i <= 3; i++) Body("Passenger" + i, "passengers");

        // One sound is shared, so the train trigger and the barrier switch the same source.
        var trainSound = Off(Add<AudioSource>("TrainSound"));
        var train = Add<MoveTrain>("TrainTrigger");
        train.train = Off(Add<Animator>("Train"));
        train.trainSound = trainSound;
        var barrier = Add<OpenBarrier>("Barrier");
        barrier.phatak1 = Off(Add<Animator>("Gate1"));
        barrier.phatak2 = Off(Add<Animator>("Gate2"));
        barrier.trainSound = trainSound;
    }

    static GameObject FinalPosition(string name)
    {
        // Each destination carries both scripts, so one trigger can end the level and also remove
        // and count passengers.
        var final = Obj(name, active: false);
        final.AddComponent<ParkAtFinal>();
        final.AddComponent<PassengerEndPositionFinalPosition>();
        return final;
    }

    // Something that drives or walks into a trigger.
    static GameObject Body(string name, string tag)
    {
        var body = Obj(name, tag: tag);
        body.AddComponent<Collider>();
        return body;
    }
}
