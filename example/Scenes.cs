/*
 * Builds every scene of the game out of plain GameObjects and components and registers the
 * builders with EngineHost: Boot for scene 0, Menu for scene 1 and Level for each of scenes 2 to
 * 7. The helpers Obj, Add, Label, Btn, Children, Images and Labels create named objects under a
 * parent and return them. The builders store those objects straight into the public fields of the
 * game's scripts, so each field the scripts read must be filled here. Start makes a fresh world
 * and then loads scene 0 and scene 1 in that order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as its build holds them, built on the engine stand-in: 0 boot, 1 "AllScreens"
/// (the menu), 2 to 7 the levels. Each object that carries a script is named after the script, the
/// others after the fields that hold them; art is a blank placeholder and numbers are scene data.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Buses matches the three entries of each vehicle array in Menu; CareerLevels sizes the level
    /// buttons and locks and sets TopPanel.NumberOfLevels; RoutePoints is the count of checkpoints
    /// on the route.
    /// </summary>
    public const int Buses = 3, CareerLevels = 8, RoutePoints = 5;
    /// <summary>
    /// Gap along z between route points, so point i stands at z = 40 × (i + 1).
    /// </summary>
    public const float PointSpacing = 40;

    /// <summary>A fresh world with the scenes registered: builds scene 0, runs its first frame, then
    /// loads scene 1, as the game's boot does.</summary>
    public static void Start()
    {
        EngineHost.NewWorld();
        EngineHost.RegisterScene(0, "Boot", Boot);
        EngineHost.RegisterScene(1, "AllScreens", Menu);
        for (int i = 2; i <= 7; i++)
        {
            int index = i;
            EngineHost.RegisterScene(index, "Level" + index, Level);
        }
        // Scene 0 is loaded and run for one 0.02 second step before scene 1 is loaded, so Boot's
        // scripts get a frame before the menu is built.
        EngineHost.LoadScene(0);
        EngineHost.Run(0.02f);
        EngineHost.LoadScene(1);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, bool active = true)
    {
        Button b = Add<Button>(name, parent, active);
        b.gameObject.AddComponent<Image>();
        return b;
    }

    static T Named<T>(string name) where T : Object, new()
    {
        // Only the name is set; the asset is attached to no GameObject.
        return new T { name = name };
    }

    static GameObject[] Children(string name, int count, GameObject parent, bool active)
    {
        var list = new GameObject[count];
        // Names count up from name + 0, so Children("Bus", 3, ...) gives Bus0, Bus1 and Bus2.
        for (int i = 0; i < count; i++) list[i] = Obj(name + i, parent, active);
        return list;
    }

    static Image[] Images(string name, int count, GameObject parent, bool active = true)
    {
        var list = new Image[count];
        for (int i = 0; i < count; i++) list[i] = Add<Image>(name + i, parent, active);
        return list;
    }

    static Text[] Labels(string name, int count, GameObject parent)
    {
        var list = new Text[count];
        // Each label's text starts as its own name, such as SettingsText0, until a script sets it.
        for (int i = 0; i < count; i++) list[i] = Label(name + i, parent, name + i);
        return list;
    }

    static void Boot()
    {
        AudioManager audio = Add<AudioManager>("AudioManager");
        // The four sources are made as children of the AudioManager's object rather than loose in
        // the scene.
        audio.BackgroundSource = Add<AudioSource>("BackgroundSource", audio.gameObject);
        audio.SfxSource = Add<AudioSource>("SfxSource", audio.gameObject);
        audio.RainSource = Add<AudioSource>("RainSource", audio.gameObject);
        audio.SnowSource = Add<AudioSource>("SnowSource", audio.gameObject);
        audio.coinclip = Named<AudioClip>("coin");
        audio.dashclip = Named<AudioClip>("dash");
        audio.GameoverClip = Named<AudioClip>("game over");
        audio.AIBusHorn = Named<AudioClip>("AI bus horn");
        audio.PlayerBusHorn = Named<AudioClip>("bus horn");
        audio.ButtonSound = Named<AudioClip>("button");

        Add<AdMobAds>("AdMobAds");
        Add<AdManager>("AdManager");

        TopPanel top = Add<TopPanel>("TopPanel");
        GameObject panel = top.gameObject;
        top.NumberOfLevels = CareerLevels;
        // Gas starts full, Gas equal to MaxGas at 5, and GasBar below holds the same count of five
        // images, all inactive at first.
        top.Gas = 5;
        top.MaxGas = 5;
        top.TimeToRefillGas = 300;
        top.CoinIcon = Obj("CoinIcon", panel);
        top.GasBar = Images("GasBar", 5, panel, false);
        top.CompletedRouteText = Label("CompletedRouteText", panel);
        top.IntroMusic = Add<AudioSource>("IntroMusic", panel);
        top.SettingsPanelHolder = Obj("SettingsPanelHolder", panel);
        GameObject main = Obj("SettingsPage", top.SettingsPanelHolder);
        GameObject control = Obj("ControlPage", top.SettingsPanelHolder);
        GameObject language = Obj("LanguagePage", top.SettingsPanelHolder);
        // SOArr has one entry per settings page, in the order main page, control page, language
        // page. Fields an entry does not set stay null, so the language entry has no images and
        // only the main entry has sound buttons.
        top.SOArr = new[]
        {
            new TopPanel.SettingsObjects
            {
                // Of the sound buttons set below, Btn_SoundOn starts active and Btn_SoundOff
                // inactive.
                BtnImages = Images("SoundImage", 2, main),
                ButtonText = Labels("SettingsText", 3, main),
                Btn_Sound = new[] { Btn("Btn_SoundOn", main), Btn("Btn_SoundOff", main, false) }
            },
            new TopPanel.SettingsObjects { BtnImages = Images("ControlImage", 3, control), ButtonText = Labels("ControlText", 2, control) },
            new TopPanel.SettingsObjects { ButtonText = Labels("LanguageText", 5, language) }
        };
    }

    static void Menu()
    {
        AllScreens menu = Add<AllScreens>("AllScreens");
        // Every menu screen hangs under Main_Canvas; of the objects directly under it, only
        // Panel_Title, MainBackgroundImage, the Home, Settings and Store buttons and the coin and
        // life texts start active.
        GameObject canvas = menu.Main_Canvas = Obj("Main_Canvas");
        menu.Mode_selectScreen = Obj("Mode_selectScreen", canvas, false);
        menu.Level_selectScreen = Obj("Level_selectScreen", canvas, false);
        menu.Store_Screen = Obj("Store_Screen", canvas, false);
        menu.Rate_screen = Obj("Rate_screen", canvas, false);
        // The holder, arrows, Play button, stat images and price text under Vehicle_SelectScreen
        // are created active themselves; only the screen object is inactive.
        GameObject vehicles = menu.Vehicle_SelectScreen = Obj("Vehicle_SelectScreen", canvas, false);
        menu.Vehicle_Holder = Obj("Vehicle_Holder", vehicles);
        menu.Panel_Discount = Obj("Panel_Discount", canvas, false);
        menu.Btn_RightArrow = Obj("Btn_RightArrow", vehicles);
        menu.Btn_LeftArrow = Obj("Btn_LeftArrow", vehicles);
        menu.Btn_Paly = Obj("Btn_Paly", vehicles);
        menu.Btn_TryVehicle = Obj("Btn_TryVehicle", vehicles, false);
        menu.Btn_BuyVehicle = Obj("Btn_BuyVehicle", vehicles, false);
        menu.Btn_BuyAllVehicles = Obj("Btn_BuyAllVehicles", vehicles);
        menu.Panel_NotEnoughCoins = Obj("Panel_NotEnoughCoins", canvas, false);
        menu.Panel_Title = Obj("Panel_Title", canvas);
        menu.Panel_ExitPopup = Obj("Panel_ExitPopup", canvas, false);
        menu.Setting_Screen = Obj("Setting_Screen", canvas, false);
        menu.UnlockOrTryLevel_Screen = Obj("UnlockOrTryLevel_Screen", canvas, false);
        menu.Img_LoadScreen = Add<Image>("Img_LoadScreen", canvas, false);
        menu.Fade_screen = Add<Image>("Fade_screen", canvas, false);
        menu.Img_Lock = Add<Image>("Img_Lock", vehicles, false);
        menu.MainBackgroundImage = Add<Image>("MainBackgroundImage", canvas);
        menu.Home_btn = Btn("Home_btn", canvas);
        menu.Settings_btn = Btn("Settings_btn", canvas);
        menu.Btn_Bargain = Btn("Btn_Bargain", vehicles, false);
        menu.Btn_Store = Btn("Btn_Store", canvas);
        menu.txt_Coins = Label("txt_Coins", canvas);
        menu.txt_Life = Label("txt_Life", canvas);
        menu.txt_VehiclePrice = Label("txt_VehiclePrice", vehicles, "0");

        menu.InitialBusPosition = new Vector3(-10, 0, 0);
        // Bus0 to Bus2 go under Vehicle_Holder, inactive. Index i of Bus, FinalBusPosition,
        // VehicleSpeed, VehicleBrake, VehicleSteering and VehiclePrices all describe the same
        // vehicle, so each array holds Buses entries.
        menu.Bus = Children("Bus", Buses, menu.Vehicle_Holder, false);
        menu.FinalBusPosition = new[] { Vector3.zero, Vector3.zero, Vector3.zero };
        menu.VehicleSpeed = new float[] { 60, 75, 90 };
        menu.VehicleBrake = new float[] { 50, 70, 85 };
        menu.VehicleSteering = new float[] { 55, 65, 80 };
        menu.VehiclePrices = new[] { 0, 1500, 3000 };
        menu.Stats_Speed = Add<Image>("Stats_Speed", vehicles);
        menu.Stats_Brake = Add<Image>("Stats_Brake", vehicles);
        menu.Stats_Streeing = Add<Image>("Stats_Streeing", vehicles);

        menu.Level_Buttons = new Button[CareerLevels];
        menu.LevelLock = new Image[CareerLevels];
        for (int i = 0; i < CareerLevels; i++)
        {
            // Names count from 2, the first level scene's number: i = 0 gives Level_Button2 and i
            // = 7 gives Level_Button9.
            menu.Level_Buttons[i] = Btn("Level_Button" + (i + 2), menu.Level_selectScreen);
            // Each lock image is a child of its button, so LevelLock2 sits under Level_Button2.
            menu.LevelLock[i] = Add<Image>("LevelLock" + (i + 2), menu.Level_Buttons[i].gameObject);
        }

        menu.DoubleCoinNotification = Obj("DoubleCoinNotification", canvas, false);
        menu.EarnedCoins = Label("EarnedCoins", menu.DoubleCoinNotification);
        menu.RewardCoinAmount = 500;

        DailyRewards daily = Add<DailyRewards>("DailyRewards", canvas, false);
        // Daily_bonus is the DailyRewards script's own object, inactive at first, with its five
        // ClaimButtons also inactive under it.
        menu.Daily_bonus = daily.gameObject;
        daily.ClaimButtons = Children("ClaimButton", 5, menu.Daily_bonus, false);
    }

    static void Level()
    {
        // Level is registered for scenes 2 to 7 alike, so each of those scenes is built from
        // exactly these objects.
        GameplayManager game = Add<GameplayManager>("GameplayManager");
        // Most screens are made as inactive roots with no parent; InGameUI_Screen is inactive too,
        // so the HUD, controls and labels made under it start under an inactive screen.
        GameObject ui = game.InGameUI_Screen = Obj("InGameUI_Screen", null, false);
        game.GameplayTime = Label("GameplayTime", ui);
        game.speed = Label("speed", ui);
        game.TimeOverBuyThisVehicle = Label("TimeOverBuyThisVehicle", ui);
        game.Panel_Gas = Obj("Panel_Gas", ui, false);
        game.Panel_ControlsHolder = Obj("Panel_ControlsHolder", ui);
        game.TapControlEnableDisable = Obj("TapControlEnableDisable", game.Panel_ControlsHolder, false);
        game.SteeringControlEnableDisable = Obj("SteeringControlEnableDisable", game.Panel_ControlsHolder, false);
        game.GasOver_Screen = Obj("GasOver_Screen", null, false);
        game.TimeOver_Screen = Obj("TimeOver_Screen", null, false);
        game.DoubleReward_Screen = Obj("DoubleReward_Screen", null, false);
        game.Win_Screen = Obj("Win_Screen", null, false);
        game.Fail_Screen = Obj("Fail_Screen", null, false);
        game.HUD_Screen = Obj("HUD_Screen", ui);
        game.Pause_Screen = Obj("Pause_Screen", null, false);
        game.SaveCheckPoint_Screen = Obj("SaveCheckPoint_Screen", null, false);
        game.SaveNotification = Obj("SaveNotification", null, false);
        // Repair_Screen is the only screen that carries a script, RepairBus; the field keeps that
        // script's GameObject.
        game.Repair_Screen = Add<RepairBus>("Repair_Screen", null, false).gameObject;
        game.ControlSelect_Screen = Obj("ControlSelect_Screen", null, false);
        game.DamageBarObject = Obj("DamageBarObject", ui);
        game.DamageBar = Add<Image>("DamageBar", game.DamageBarObject);
        game.btn_Drive = Btn("btn_Drive", ui);
        game.btn_Reverse = Btn("btn_Reverse", ui);
        game.btn_Home = Btn("btn_Home", ui);
        game.btn_Exit = Btn("btn_Exit", ui, false);
        // The two retry buttons sit on the Pause and Fail screens, while the other buttons are
        // under InGameUI_Screen.
        game.btn_Retry = Btn("btn_Retry", game.Pause_Screen);
        game.btn_FailRetry = Btn("btn_FailRetry", game.Fail_Screen);
        game.DriveButtonUnpressed = Named<Sprite>("drive");
        game.DriveButtonpressed = Named<Sprite>("drive pressed");
        game.ReverseButtonUnpressed = Named<Sprite>("reverse");
        game.ReverseButtonpressed = Named<Sprite>("reverse pressed");
        game.WinStars = Children("WinStar", 3, game.Win_Screen, false);
        game.WinScore = Label("WinScore", game.Win_Screen);
        game.WinCoins = Label("WinCoins", game.Win_Screen);
        game.WinTime = Label("WinTime", game.Win_Screen);
        // Index 0 is the label named CheckPointCount and index 1 the one named CheckPointTotal.
        game.CheckPointCount = new[] { Label("CheckPointCount", ui), Label("CheckPointTotal", ui) };
        game.IngameCoinText = Label("IngameCoinText", ui);
        game.CollectedCoinText = Label("CollectedCoinText", game.DoubleReward_Screen);
        game.DoubleCoinText = Label("DoubleCoinText", game.DoubleReward_Screen);
        game.Reward100 = Obj("Reward100", ui, false);
        game.TutorialImage = Obj("TutorialImage", ui, false);

        // One route for every level number: Point[0] the free start, the last the finish.
        var points = new GameObject[RoutePoints];
        // Point0 stands at (0, 0, 40) and Point4 at (0, 0, 200); each carries its own index in
        // CheckPointIndex and a trigger capsule of radius 2.
        for (int i = 0; i < RoutePoints; i++)
        {
            points[i] = EngineHost.Prefab(Obj("Point" + i));
            points[i].transform.position = new Vector3(0, 0, PointSpacing * (i + 1));
            points[i].AddComponent<CheckPointIndex>().CheckPoint_Index = i;
            CapsuleCollider trigger = points[i].AddComponent<CapsuleCollider>();
            trigger.isTrigger = true;
            trigger.radius = 2;
        }
        // Only the inner points get arrows: RoutePoints - 2 = 3 arrows, ArrowIndicator1 to
        // ArrowIndicator3, placed on Point1 to Point3 and none on the start or the finish.
        var arrows = new GameObject[RoutePoints - 2];
        for (int i = 0; i < arrows.Length; i++)
        {
            arrows[i] = EngineHost.Prefab(Obj("ArrowIndicator" + (i + 1)));
            arrows[i].transform.position = points[i + 1].transform.position;
        }
        // The coin is tagged Coin, has a trigger sphere, and its RotationHelper gets a rotation of
        // 360 over a duration of 1.
        GameObject coin = EngineHost.Prefab(Obj("Coin"));
        coin.tag = "Coin";
        coin.AddComponent<SphereCollider>().isTrigger = true;
        RotationHelper spin = coin.AddComponent<RotationHelper>();
        spin.duration = 1;
        spin.rotation = 360;
        // All ten LevelDefiner entries share the same points, arrows and coin; entry 0 allows 2
        // minutes and entries 1 to 9 allow 5.
        game.LevelDefiner = new LevelData[10];
        for (int i = 0; i < 10; i++)
            game.LevelDefiner[i] = new LevelData { LevelTimeInMinutes = i == 0 ? 2 : 5, Point = points, ArrowIndicator = arrows, CoinPrefab = coin };

        game.Bus = new GameObject[Buses];
        for (int i = 0; i < Buses; i++) game.Bus[i] = PlayerBus("Bus" + i);

        // The death zone is a trigger sphere of radius 3 tagged death at x = -30, away from the
        // route, which runs along x = 0.
        GameObject death = Obj("DeathZone");
        death.tag = "death";
        death.transform.position = new Vector3(-30, 0, 0);
        SphereCollider deathArea = death.AddComponent<SphereCollider>();
        deathArea.isTrigger = true;
        deathArea.radius = 3;

        // The two signals are built alike, and only their tag, Red or Green, and their position
        // tell them apart.
        Signal("RedSignal", "Red", new Vector3(10, 0, -10));
        Signal("GreenSignal", "Green", new Vector3(-10, 0, -10));
        // The corners mark a 60 by 60 square from x 80 to 140 and z -20 to 40. TrafficBus2 goes
        // round the same corners in the same order but starts at the opposite corner, square[2],
        // so the two buses begin half a loop apart.
        var square = new[] { new Vector3(80, 0, -20), new Vector3(140, 0, -20), new Vector3(140, 0, 40), new Vector3(80, 0, 40) };
        TrafficBus("TrafficBus1", square);
        TrafficBus("TrafficBus2", new[] { square[2], square[3], square[0], square[1] });

        // The three waypoints form a closed ring, 1 to 2 to 3 and back to 1, with Waypoint1 marked
        // as the start; Waypoint1's position is never set here.
        Waypoint first = Add<Waypoint>("Waypoint1"), second = Add<Waypoint>("Waypoint2"), third = Add<Waypoint>("Waypoint3");
        first.isStart = true;
        first.next = second;
        second.next = third;
        third.next = first;
        second.transform.position = new Vector3(20, 0, 0);
        third.transform.position = new Vector3(20, 0, 20);

        BezierSpline spline = Add<BezierSpline>("BezierSpline");
        // The spline object stands at z = -40, behind Point0. Its seven points start at (0, 0, 0),
        // swing out to x 20 and end at (0, 0, 40).
        spline.transform.position = new Vector3(0, 0, -40);
        spline.points = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(20, 0, 10), new Vector3(20, 0, 20), new Vector3(20, 0, 30), new Vector3(10, 0, 40), new Vector3(0, 0, 40) };
        SplineDecorator decorator = spline.gameObject.AddComponent<SplineDecorator>();
        decorator.spline = spline;
        decorator.frequency = 2;
        decorator.lookForward = true;
        decorator.items = new[] { EngineHost.Prefab(Obj("StreetLamp")).transform, EngineHost.Prefab(Obj("Tree")).transform };

        PathInputDemo walker = Add<PathInputDemo>("PathInputDemo");
        walker.gameObject.AddComponent<Animator>();
        // The walker's path runs 50 units along z at x = -50, to the side of the route.
        walker.gameObject.AddComponent<SWS.splineMove>().path = new[] { new Vector3(-50, 0, 0), new Vector3(-50, 0, 50) };
        CameraInputDemo camera = Add<CameraInputDemo>("CameraInputDemo");
        // The camera's path keeps y at 20 and runs from z -20 to z 200, ending level with the
        // finish point.
        camera.gameObject.AddComponent<SWS.splineMove>().path = new[] { new Vector3(0, 20, -20), new Vector3(0, 20, 200) };
    }

    static GameObject PlayerBus(string name)
    {
        // Each player bus is a prefab tagged Bus, the tag Program.Show uses to print bus
        // positions.
        GameObject bus = EngineHost.Prefab(Obj(name));
        bus.tag = "Bus";
        // This solid sphere of radius 1.5 is the bus's body collider; of the bus's colliders only
        // the AIDetector child's sphere is a trigger.
        bus.AddComponent<SphereCollider>().radius = 1.5f;
        bus.AddComponent<BusColliding>();
        MSVehicleControllerFree lamps = bus.AddComponent<MSVehicleControllerFree>();
        lamps.TurnIndicator = new[] { Obj("TurnIndicatorLeft", bus, false), Obj("TurnIndicatorRight", bus, false) };
        lamps.ParkingIndicator = new[] { Obj("ParkingIndicatorLeft", bus, false), Obj("ParkingIndicatorRight", bus, false) };
        for (int i = 0; i < 4; i++)
        {
            WheelCollidingDeath wheel = Add<WheelCollidingDeath>("Wheel" + i, bus);
            // i % 2 picks the side and i < 2 the end: Wheel0 at (-1, -0.5, 1.5), Wheel1 at (1,
            // -0.5, 1.5), Wheel2 at (-1, -0.5, -1.5) and Wheel3 at (1, -0.5, -1.5), so the first
            // two sit toward +z.
            wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
            wheel.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
        }
        Add<AIDetector>("AIDetector", bus).gameObject.AddComponent<SphereCollider>().isTrigger = true;
        return bus;
    }

    static void Signal(string name, string tag, Vector3 position)
    {
        GameObject signal = Obj(name);
        signal.tag = tag;
        signal.transform.position = position;
        signal.AddComponent<SphereCollider>().isTrigger = true;
    }

    static void TrafficBus(string name, Vector3[] path)
    {
        // Tagged AI, each traffic bus starts on path[0] and is driven by a splineMove that starts
        // by itself, loops and moves at speed 10.
        AICar car = Add<AICar>(name);
        GameObject go = car.gameObject;
        go.tag = "AI";
        go.transform.position = path[0];
        SWS.splineMove move = car.SM = go.AddComponent<SWS.splineMove>();
        move.path = path;
        move.speed = 10;
        move.onStart = true;
        move.loop = true;
        go.AddComponent<RotationAI>();
        car.AudSrc = go.AddComponent<AudioSource>();
        car.AudSrc.enabled = false;
        car.VehicleMesh = go.AddComponent<MeshFilter>();
        car.VehicleMeshRenderer = go.AddComponent<MeshRenderer>();
        car.VehicleMeshes = new[] { Named<Mesh>(name + " mesh") };
        car.VehicleMaterials = new[] { Named<Material>(name + " paint") };
        // Body starts inactive, while the four Wheel children are active.
        car.Body = Obj("Body", go, false).transform;
        car.Wheels = new Transform[4];
        for (int i = 0; i < 4; i++) car.Wheels[i] = Obj("Wheel" + i, go).transform;
        car.raycaster = new[] { Obj("RaycasterLeft", go), Obj("RaycasterRight", go) };
        // The two raycasters sit 0.8 to either side, 0.5 up and 3.2 ahead along +z.
        car.raycaster[0].transform.localPosition = new Vector3(-0.8f, 0.5f, 3.2f);
        car.raycaster[1].transform.localPosition = new Vector3(0.8f, 0.5f, 3.2f);
        // This trigger sphere of radius 3 reaches twice as far as the solid capsule of radius 1.5
        // on the same object.
        SphereCollider trigger = go.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 3;
        go.AddComponent<CapsuleCollider>().radius = 1.5f;
    }
}
