// Scene ingame (a level being played) and its prefabs: Level/Level1..3, Bus/<car key>, the passengers.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterIngame()
    {
        EngineLoop.AddScene("ingame", BuildIngame);
        for (int n = 1; n <= 3; n++)
        {
            // A for loop shares one variable across all its passes, so each lambda must capture
            // this copy; capturing n itself would hand every Level prefab the value 4 once the
            // builders run later.
            int level = n;
            EngineLoop.AddPrefab("Level/Level" + n, go => BuildLevel(go, level));
        }
        // The file is read from a Resources folder under the app's base directory.
        // File.ReadAllText throws when the file is absent, and GetProperty throws when the root
        // object has no "Car" member, so registration stops there.
        string data = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "gde_data.json"));
        // Each member name under "Car" becomes a prefab key, giving one "Bus/<name>" per car, and
        // BuildBike builds them all the same way.
        foreach (JsonProperty car in JsonDocument.Parse(data).RootElement.GetProperty("Car").EnumerateObject())
            EngineLoop.AddPrefab("Bus/" + car.Name, BuildBike);
        for (int i = 1; i <= 3; i++)
            EngineLoop.AddPrefab("Passager/Passager" + i, BuildPassager);
        // Looks up Passager1..3 under the keys registered just above, in order, and keeps the
        // MotorPassagerAnimator that BuildPassager adds to each.
        EngineLoop.AddPrefab("PassagerLoader", go =>
        {
            PassagerLoader loader = Add<PassagerLoader>(go);
            loader.passagers = new System.Collections.Generic.List<MotorPassagerAnimator>();
            for (int i = 1; i <= 3; i++)
                loader.passagers.Add(Resources.Load<GameObject>("Passager/Passager" + i).GetComponent<MotorPassagerAnimator>());
        });
    }

    /// <summary>
    /// Builds the level scene around one CarParkGameRule. Its camera rig, the canvas UI, the pause,
    /// win, fail and save-me panels, and the fly reward are hung off it. The rule and the
    /// CarParkUICtrl are linked both ways.
    /// </summary>
    static void BuildIngame()
    {
        CarParkGameRule rule = Add<CarParkGameRule>(Obj("CarParkGameRule"));
        // "FirstView" is the name of the child BuildBike adds to each bike, and Camera1 and
        // Camera2 are also the names of the first two follow views below.
        rule.cameraList = new[] { "Camera1", "Camera2", "FirstView" };
        rule.currentCarPosition = Obj("CurrentCarPosition").transform;
        rule.finalPoint = Obj("FinalPoint");
        rule.finalPoint.SetActive(false);
        // Index i holds the prefab Passager(i+1), so indices 0..2 map to Passager1..3.
        rule.peoples = new GameObject[3];
        for (int i = 0; i < 3; i++)
            rule.peoples[i] = Resources.Load<GameObject>("Passager/Passager" + (i + 1));

        GameObject rig = Obj("FollowCamera");
        rule.followCamera = Add<SmoothFollow>(rig);
        // Each View is given a name, distance, height and angle. Camera1 (6, 2) is closer and
        // lower than Camera2 (10, 5), and the two side views share 4 and 1.5 with mirrored angles
        // of 90 and -90.
        rule.followCamera.views = new[] { View("Camera1", 6, 2, 0), View("Camera2", 10, 5, 0), View("RightSide", 4, 1.5f, 90), View("LeftSide", 4, 1.5f, -90) };
        FollowCameraRotation rotation = Add<FollowCameraRotation>(rig);
        rotation.normalTargetCameraParent = Obj("CameraParent", rig.transform).transform;
        // The camera sits two levels below the rig: FollowCamera, then CameraParent, then
        // MainCamera.
        rotation.targetCamera = Obj("MainCamera", rotation.normalTargetCameraParent).transform;

        Transform canvas = Obj("Canvas").transform;
        CarParkUICtrl ui = Add<CarParkUICtrl>(Obj("CarParkUICtrl", canvas));
        rule.uiCtrl = ui;
        ui.gameRule = rule;
        // The best time is set on the rule, not on the UI controller.
        rule.bestTime = Txt("BestTime", canvas);
        for (int i = 1; i <= 3; i++)
            Group("BestStar" + i, canvas);
        ui.gameTimeText = Txt("GameTimeText", canvas);
        ui.goodText = Txt("GoodText", canvas);
        // Group's third argument is false here, as for every panel created further down: Pause,
        // win, Fail, Saveme and FreeModeUi.
        ui.infoText = Txt("InfoText", Group("ShowInfo", canvas, false).transform);
        ui.speedInfo = Add<SpeedInfo>(Obj("SpeedInfo", canvas));
        ui.speedInfo.speedText = Txt("SpeedText", ui.speedInfo.transform);
        ui.blackmask = Obj("BlackMask", canvas);
        // Buttons name their target method by string, so the compiler never checks these names
        // against CarParkGameRule; renaming a rule method fails only at run time.
        ui.skipButton = Btn("SkipButton", canvas, rule, "SkipThePasagerWalkAnimator");
        ui.controlButtonsRoot = (RectTransform)Obj("ControlButtons", canvas).transform;
        ui.ctrls = Add<CtrlChoose>(ui.controlButtonsRoot.gameObject);
        // Index 0 is ButtonControls and index 1 is TiltControls.
        ui.ctrls.yess = new[] { Obj("ButtonControls", ui.controlButtonsRoot), Obj("TiltControls", ui.controlButtonsRoot) };
        Btn("PauseButton", ui.controlButtonsRoot, rule, "ShowPause");
        Btn("CameraButton", ui.controlButtonsRoot, rule, "CameraNextChange");
        Transform free = Group("FreeModeUi", canvas, false).transform;
        ui.OilFill1 = Add<Image>(Obj("OilFill1", free));
        ui.OilFill2 = Add<Image>(Obj("OilFill2", free));
        Btn("QuitFreeModeButton", free, rule, "QuitFreeMode");
        Group("EndDoor", canvas, false);

        ui.pause = Group("Pause", canvas, false);
        Btn("ResumeButton", ui.pause.transform, rule, "HidePause");
        Btn("MenuButton", ui.pause.transform, rule, "OnMenu");
        // Reset here and Retry on the fail panel both call OnReset.
        Btn("ResetButton", ui.pause.transform, rule, "OnReset");
        Btn("LevelSelectButton", ui.pause.transform, rule, "OnLevelSelect");

        ui.win = Group("win", canvas, false);
        Transform win = ui.win.transform;
        for (int i = 1; i <= 3; i++)
            Group("Star" + i, win, false);
        ui.starBonue = Txt("StarBonus", win);
        ui.timeBonus = Txt("TimeBonus", win);
        ui.totalBonus = Txt("TotalBonus", win);
        ui.starInfo = Txt("StarInfo", win);
        ui.timeInfo = Txt("TimeInfo", win);
        Group("winOver", win, false);
        Transform next = Group("winOverButton", win, false).transform;
        Btn("NextLevelButton", next, rule, "OnNextLevel");
        Btn("WinMenuButton", next, rule, "OnMenu");
        // Must come after TimeBonus and TotalBonus exist: AddWinRewards finds them by name with
        // First, which throws if either is missing.
        AddWinRewards(ui.win);

        ui.fail = Group("Fail", canvas, false);
        ui.failText = Txt("FailText", ui.fail.transform);
        Btn("RetryButton", ui.fail.transform, rule, "OnReset");
        Btn("FailMenuButton", ui.fail.transform, rule, "OnMenu");

        GameObject saveme = Group("Saveme", canvas, false);
        rule.savemePanel = Add<SavemePanel>(saveme);
        // The save-me buttons call SavemePanel, not the rule.
        Btn("PayButton", saveme.transform, rule.savemePanel, "OnPay");
        Btn("WatchAdButton", saveme.transform, rule.savemePanel, "OnWatchAd");
        Btn("RefuseButton", saveme.transform, rule.savemePanel, "OnRefuse");

        rule.Flyreward = BuildFlyreward(canvas);
    }

    static SmoothFollow.CameraView View(string name, float distance, float height, float angle)
    {
        return new SmoothFollow.CameraView { name = name, distance = distance, height = height, angle = angle };
    }

    // A straight road north from CarStartPoint: two pick-up/drop-off pairs, the finish, a trigger off the
    // road's side. Level 2 starts the bike at its StartPoint instead.
    static void BuildLevel(GameObject level, int n)
    {
        Transform t = level.transform;
        Obj("CarStartPoint", t);
        // Only level 2 gets a StartPoint, placed 5 units behind the origin at z = -5.
        if (n == 2)
            Add<StartPoint>(Obj("StartPoint", t)).transform.localPosition = new Vector3(0, 0, -5);
        LevelParkingAreaMaker maker = Add<LevelParkingAreaMaker>(level);
        GameObject loader = Resources.Load<GameObject>("PassagerLoader");
        // Spacing grows with the level. Level 1 has step 8, so pick-ups sit at z 8 and 24,
        // drop-offs at 16 and 32, and the finish at 40. Level 3 has step 12, giving 12, 24, 36, 48
        // and 60.
        float step = 6 + 2 * n;
        for (int i = 1; i <= 2; i++)
        {
            // Pair 1 uses side -1: its pick-up target is at local x -2 and its drop-off target at
            // x +2. Pair 2 mirrors this.
            float side = i == 1 ? -1 : 1;
            ParkingGetOnArea on = Add<ParkingGetOnArea>(Area("PickUpArea" + i, t, new Vector3(0, 0, step * (2 * i - 1))));
            on.passagerLoaderPrefab = loader;
            on.passagerTargetTransform = Obj("PickUpTarget" + i, on.transform).transform;
            on.passagerTargetTransform.localPosition = new Vector3(2 * side, 0, 0);
            ParkingGetOffArea off = Add<ParkingGetOffArea>(Area("DropOffArea" + i, t, new Vector3(0, 0, step * 2 * i)));
            off.passagerTargetTransform = Obj("DropOffTarget" + i, off.transform).transform;
            off.passagerTargetTransform.localPosition = new Vector3(-2 * side, 0, 0);
            // The list alternates pick-up and drop-off in route order, and LevelParkingAreaMaker
            // opens them in that order, then the finish.
            maker.passagerPointList.Add(on.gameObject);
            maker.passagerPointList.Add(off.gameObject);
        }
        maker.finishPoint = Area("Finish", t, new Vector3(0, 0, step * 5));
        Add<MotorSkidPosition>(maker.finishPoint);
        // Placed 8 units to the side, level with the first drop-off (z = 2 * step).
        Add<OutSideTriger>(Area("OutSideTriger", t, new Vector3(8, 0, step * 2)));
        AddLevelProps(level);
    }

    /// <summary>
    /// Each area is a trigger box, not a solid one, and is also marked on the mini map.
    /// </summary>
    static GameObject Area(string name, Transform parent, Vector3 position)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = position;
        Add<BoxCollider>(go).isTrigger = true;
        Add<MiniMapPoint>(go);
        return go;
    }

    // The bike: paths index 0 on its left, 1 on its right; a passenger walks on from outside to the
    // seat's side and off from there outward.
    static void BuildBike(GameObject bike)
    {
        Transform t = bike.transform;
        RMCRealisticMotorcycleController motor = Add<RMCRealisticMotorcycleController>(bike);
        Add<Rigidbody>(bike);
        MotorDriverAnimator driver = Add<MotorDriverAnimator>(bike);
        driver.targetMotorcycle = motor;
        GameObject body = Obj("DriverBody", t);
        driver.driverAnimator = Add<Animator>(body);
        Add<PartyBus>(bike).driverBody = body;
        driver.passagerTargetTransform = Obj("PassagerSeat", t).transform;
        driver.passagerTargetTransform.localPosition = new Vector3(0, 0.8f, -0.5f);
        // Index 0 is the left path and index 1 the right. Get-on paths run from 2 units out to 0.3
        // from the centre line; get-off paths run the reverse way.
        driver.passagerGetOnPath = new[] { BikePath("GetOnPathLeft", t, -1, 2, 0.3f), BikePath("GetOnPathRight", t, 1, 2, 0.3f) };
        driver.passagerGetOffPath = new[] { BikePath("GetOffPathLeft", t, -1, 0.3f, 2), BikePath("GetOffPathRight", t, 1, 0.3f, 2) };
        MotorDriverFirstView view = Add<MotorDriverFirstView>(Obj("FirstView", t));
        view.currentTransform = Obj("FirstViewCamera", view.transform).transform;
        view.currentTransform.localPosition = new Vector3(0, 1.6f, 0.2f);
        // The rider's view is built disabled.
        view.enabled = false;
        Obj("CameraTarget", t).transform.localPosition = new Vector3(0, 1, 0);
        GameObject collider = Obj("PlayerCollider", t);
        collider.tag = "Player";
        Add<BoxCollider>(collider);
        AddBikeProps(bike);
    }

    /// <summary>
    /// Lays three control points, at from, their midpoint and to, along x on the given side, all at
    /// y 0 and z -0.5, the seat's z. For example, side -1 from 2 to 0.3 gives x = -2, -1.15 and
    /// -0.3.
    /// </summary>
    static CurvySpline BikePath(string name, Transform bike, float side, float from, float to)
    {
        CurvySpline path = Add<CurvySpline>(Obj(name, bike));
        foreach (float x in new[] { from, (from + to) / 2, to })
            Obj("ControlPoint", path.transform).transform.localPosition = new Vector3(side * x, 0, -0.5f);
        return path;
    }

    static void BuildPassager(GameObject passager)
    {
        MotorPassagerAnimator walker = Add<MotorPassagerAnimator>(passager);
        walker.passagerIkAnimator = Add<AnimatorIKControl>(passager);
        PassagerSoundEffectTrigger sound = Add<PassagerSoundEffectTrigger>(passager);
        sound.motorPassager = walker;
        // This Animator is added to the passenger object itself.
        sound.targetAnimator = Add<Animator>(passager);
    }
}
