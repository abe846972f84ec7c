// Prefabs FirstPurchasePanel, FirstPurchaseTipPanel and OutletsTipPanel, the offer singleton and button,
// and the props that dress a level and a bike.
using UnityEngine;
using UnityEngine.UI;
using Kind = FirstPurchaseButtonStateCheck.PurchaseType;

public static partial class Scenes
{
    public static void RegisterFirstPurchase()
    {
        EngineLoop.AddPrefab("FirstPurchasePanel", BuildFirstPurchasePanel);
        EngineLoop.AddPrefab("FirstPurchaseTipPanel", BuildFirstPurchaseTip);
        // The outlets tip is an ItemsTipW with the close button "OutletsOkButton" and exactly one
        // icon.
        EngineLoop.AddPrefab("OutletsTipPanel", root => TipParts(Add<ItemsTipW>(root), "OutletsOkButton", 1));
    }

    public static GameObject AddFirstPurchaseSingleton()
    {
        GameObject go = Obj("FirstPurchaseSingleton");
        Add<FirstPurchaseSingleton>(go);
        return go;
    }

    public static GameObject AddOfferButton(Transform parent)
    {
        // The offer button is built without a target. FirstPurchaseClick is added to the same
        // object and wired afterwards, and the sound component gets a clip named "Click".
        Button button = Btn("FirstPurchaseButton", parent);
        Add<FirstPurchaseCheckButton>(button.gameObject);
        button.onClick.AddPersistentListener(Add<FirstPurchaseClick>(button.gameObject), "FirstPurchase_Click");
        Add<ButtonSoundOnClick>(button.gameObject).click = new AudioClip { name = "Click" };
        return button.gameObject;
    }

    // One offer a page; the pages sit side by side in Pages, which SelectType1 slides.
    static void BuildFirstPurchasePanel(GameObject root)
    {
        Add<FirstPurchaseW>(root);
        FirstPurchaseControl control = Add<FirstPurchaseControl>(root);
        control.selectType1 = Add<SelectType1>(Obj("Pages", root.transform));
        // The three pages match the three Offer calls below.
        control.selectType1.maxPage = 3;
        control.leftButton = Btn("LeftArrow", root.transform);
        control.rightButton = Btn("RightArrow", root.transform);
        // Each Offer adds one page under Pages, so the call order sets each offer's page position
        // and its index in the fill lists.
        Offer(control, "CarItem", Kind.Car, 1, false);
        Offer(control, "MapItem", Kind.Map, 1, false);
        Offer(control, "OutletItem", Kind.Car, 2, true);
        // This runs only after all three offers exist under Pages.
        control.GetStateCheckItems();

        FirstPurchaseFill fill = Add<FirstPurchaseFill>(root);
        // Entries at the same index line up with the offer built in that order. For example, index
        // 1 is the key FirstPurchase_Map, the price 1.99, the header "Desert + 20000" and the icon
        // MapIcon, all matching MapItem.
        fill.itemsPurchaseKey.AddRange(new[] { "FirstPurchase_Car", "FirstPurchase_Map", "FirstPurchase_Outlet" });
        fill.itemsPurchasePrice.AddRange(new[] { 2.99f, 1.99f, 4.99f });
        fill.headerInfo.AddRange(new[] { "Bus2 + 20000", "Desert + 20000", "Bus3" });
        foreach (string icon in new[] { "CarIcon", "MapIcon", "OutletIcon" })
            fill.cashButtonsIcons.Add(new Sprite { name = icon });
        // The cash buttons are gathered before FillInfos writes the keys, prices, headers and
        // icons.
        fill.GetCashButtons();
        fill.FillInfos();
    }

    static void Offer(FirstPurchaseControl control, string name, Kind kind, int number, bool outlet)
    {
        Transform pages = control.selectType1.transform;
        Transform t = Btn(name, pages).transform;
        // childCount already includes this button, so the pages go to 0, pageWidth and 2 ×
        // pageWidth along x. This holds only while Pages has no other children.
        t.localPosition = new Vector3((pages.childCount - 1) * control.selectType1.pageWidth, 0, 0);
        FirstPurchaseButtonStateCheck check = Add<FirstPurchaseButtonStateCheck>(t.gameObject);
        check.type = kind;
        check.number = number;
        FirstPurchaseItem item = Add<FirstPurchaseItem>(t.gameObject);
        item.isCar = kind == Kind.Car;
        item.num = number;
        // The chained assignment makes both flags true for the outlet page and false for the
        // others.
        item.isOutletPanel = item.showedItemAniamtor = outlet;
        item.buyButton = Obj("BuyButton", t);
        item.priceText = Txt("Price", item.buyButton.transform);
        item.icon = Add<Image>(Obj("Icon", t));
        item.addText = Txt("Header", t);
        Obj("Special", t);
        // The mask's name depends on the page: "Mask" for the outlet and "mask" otherwise, and
        // Find matches names case-sensitively.
        item.buttonMask = Obj(outlet ? "Mask" : "mask", t);
        // The number is stored as the call's argument. Car pages call CarReward, the map page
        // calls MapReward, and the outlet calls CarReward(2). The listener order here is the order
        // the rewards are added in.
        item.purchaseReward.AddPersistentListener(control, item.isCar ? "CarReward" : "MapReward", number);
        if (outlet)
        {
            // The outlet's mask is hidden by a zero scale while it stays active. The other pages
            // deactivate their mask instead.
            item.buttonMask.transform.localScale = Vector3.zero;
            GameObject anim = Obj("ItemAnim", t);
            anim.SetActive(false);
            // The animation object starts inactive. Its init event stores false, so invoking that
            // event deactivates it again, and the second event plays its GetRewardAnim.
            item.ItemAniamtionInitEvenet.AddPersistentListener(anim, "SetActive", false);
            item.ItemAniamtionEvenet.AddPersistentListener(Add<GetRewardAnim>(anim), "PlayAnim");
        }
        else
        {
            item.buttonMask.SetActive(false);
            // Only the car and map pages also pay 20000 cash, added after their item reward. This
            // matches the "+ 20000" in their headers.
            item.purchaseReward.AddPersistentListener(control, "CashReward", 20000);
        }
    }

    static void BuildFirstPurchaseTip(GameObject root)
    {
        FirstPurchaseTipW tip = Add<FirstPurchaseTipW>(root);
        // Two reward animations are made, coin first and car second, as children of the tip root.
        tip.anims = new[] { Add<GetRewardAnim>(Obj("CoinRewardAnim", root.transform)), Add<GetRewardAnim>(Obj("CarRewardAnim", root.transform)) };
        tip.particl = new GameObject[2];
        for (int i = 0; i < 2; i++)
            tip.particl[i] = Add<ParticleSystem>(Obj("CoinParticle" + i, root.transform)).gameObject;
        // The first-purchase tip gets a close button and no icons.
        TipParts(tip, "GetRewardButton", 0);
    }

    static void TipParts(ItemsTipW tip, string closeName, int icons)
    {
        tip.closeButton = Btn(closeName, tip.transform);
        // A count of zero gives an empty array rather than null. Icons are named TipIcon0,
        // TipIcon1 and so on under the tip.
        tip.icons = new Image[icons];
        for (int i = 0; i < icons; i++)
            tip.icons[i] = Add<Image>(Obj("TipIcon" + i, tip.transform));
    }

    // A level's props: doors the bike opens, people, the walking player, and the level's markers.
    public static void AddLevelProps(GameObject level)
    {
        Transform t = level.transform;
        DoorTrigger door = Add<DoorTrigger>(PropTrigger("DoorTrigger", t));
        door.targetLayerName = "Car";
        // One assignment gives both names to a hidden tween group also called GateDoor.
        door.openDoorName = door.closeDoorName = "GateDoor";
        Group("GateDoor", t, false);
        DoorTrigger door2 = Add<DoorTrigger>(PropTrigger("DoorTrigger2", t));
        door2.targetLayerName = "Car";
        // The same single-element array serves as both the opening and the closing tweens of the
        // side door.
        door2.openDoorTweens = door2.closeDoorTweens = new[] { Group("SideDoor", t, false).GetComponent<UITween>() };
        DoorTriggerPro station = Add<DoorTriggerPro>(PropTrigger("StationDoorTrigger", t));
        station.targetLayerName = "Car";
        station.outDoor = Obj("OutDoor", t);
        Group("StationDoor", t, false);
        GameObject colorDoor = Obj("ColorDoor", t);
        Add<MeshRenderer>(colorDoor).sharedMaterial = new Material { name = "DoorLight" };
        Add<ColorDoor>(colorDoor);

        DancePeople dancer = Add<DancePeople>(Obj("DancePeople", t));
        Add<Animator>(dancer.gameObject);
        dancer.danceArray = new[] { "dance" };
        Transform walk = Obj("WalkPoints", t).transform;
        dancer.walkPoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            dancer.walkPoints[i] = Obj("WalkPoint" + i, walk).transform;
            // The walk points sit at (2, 0, 3), (2, 0, 5) and (2, 0, 7), under WalkPoints.
            dancer.walkPoints[i].position = new Vector3(2, 0, 3 + 2 * i);
        }
        // A person the level's designer set walking the points from the start.
        DancePeople walking = Add<DancePeople>(Obj("WalkingPeople", t));
        Add<Animator>(walking.gameObject);
        walking.transform.position = new Vector3(2, 0, 1);
        // The walker shares the dancer's array, so both people use the same three Transforms. The
        // walker starts at (2, 0, 1), before the first point.
        walking.walkPoints = dancer.walkPoints;
        walking.walkToTarget = true;
        RandomPeople people = Add<RandomPeople>(Obj("RandomPeople", t));
        people.mat = new Material { name = "PeopleSkin" };
        people.sps = new System.Collections.Generic.List<Texture>();
        for (int i = 0; i < 3; i++)
            people.sps.Add(new Texture { name = "PeopleSkin" + i });

        GameObject dof = Obj("DynamicDOF", t);
        Add<DynamicDOF>(dof).origin = dof.transform;
        // The origin is the DOF object's own transform. The target is a child GameObject, not a
        // Transform.
        dof.GetComponent<DynamicDOF>().target = Obj("FocusTarget", dof.transform);
        GameObject ground = Obj("Ground", t);
        Obj("Road", ground.transform);
        Add<SetGameObjectLayer>(ground);

        GameObject walker = Obj("WalkingPlayer", t);
        Player player = Add<Player>(walker);
        Add<CharacterController>(walker);
        player.animator = Add<Animator>(walker);
        player.body = Obj("Body", walker.transform).transform;
        GoUpTriger getOn = Add<GoUpTriger>(PropTrigger("GetOnTrigger", t));
        // The get-on trigger's car is a Jeep object with a VehicleController, built beside the
        // trigger.
        getOn.car = Obj("Jeep", t);
        Add<VehicleController>(getOn.car);

        Transform container = Add<qb_ObjectContainer>(Obj("qb_ObjectContainer", t)).transform;
        SetPosition spots = Add<SetPosition>(Obj("SetPosition", t));
        spots.list = new System.Collections.Generic.List<GameObject>();
        spots.positions = new System.Collections.Generic.List<Vector3>();
        for (int i = 0; i < 2; i++)
        {
            GameObject tree = Add<qb_Object>(Obj("qb_Object" + i, container)).gameObject;
            // The two objects stand at (-5, 0, 0) and (-5, 0, 10) under the container, and both
            // are listed in spots.list. spots.positions is left empty here.
            tree.transform.position = new Vector3(-5, 0, 10 * i);
            spots.list.Add(tree);
        }
        Add<PreLoaderChunks>(Obj("PreLoaderChunks", t));
        RoadMapLoader roads = Add<RoadMapLoader>(Obj("RoadMapLoader", t));
        roads.startMap = Obj("RoadStart", roads.transform);
        // The loader gets a start map, one middle map and an end map, all as its own children.
        roads.maps = new[] { Obj("Road1", roads.transform) };
        roads.endMap = Obj("RoadEnd", roads.transform);
        // ParkingAreas is a child of ParkingAreaMaker and holds ParkingArea0 and ParkingArea1.
        Transform areas = Obj("ParkingAreas", Add<ParkingAreaMaker>(Obj("ParkingAreaMaker", t)).transform).transform;
        Obj("ParkingArea0", areas);
        Obj("ParkingArea1", areas);
    }

    // A bike's props: the rear wheel's dust, its cameras, the debug speed label and the wheel skin.
    public static void AddBikeProps(GameObject bike)
    {
        Transform t = bike.transform;
        // The bike must already carry RMCRealisticMotorcycleController. Otherwise the next line
        // throws NullReferenceException.
        RMCRealisticMotorcycleController motor = bike.GetComponent<RMCRealisticMotorcycleController>();
        // An existing rear wheel collider is kept. Either way its local position is set to (0,
        // 0.3, -0.7).
        if (motor.RearWheelCollider == null)
            motor.RearWheelCollider = Add<WheelCollider>(Obj("RearWheelCollider", t));
        motor.RearWheelCollider.transform.localPosition = new Vector3(0, 0.3f, -0.7f);

        MotorWheelDust dust = Add<MotorWheelDust>(Obj("WheelDust", t));
        dust.targetMotorCycle = motor;
        // Holds the bike's PartyBus, or null if the bike has none.
        dust.motorData = bike.GetComponent<PartyBus>();
        dust.tempTransformPosition = Obj("DustPoint", dust.transform).transform;
        dust.realWheelParticleSystem.Add(Add<ParticleSystem>(Obj("Dust", dust.transform)));
        // The emission range runs from 0 to 30, and the rotation limit from 0 to -30.
        dust.emissionRateRange = new Vector2(0, 30);
        dust.rotationLimit = new Vector2(0, -30);
        dust.color = new System.Collections.Generic.List<Color> { new Color(0.6f, 0.5f, 0.4f), new Color(0.9f, 0.8f, 0.5f) };
        dust.particleMaterial = new Material { name = "Dust" };

        RCCChildFixedCam fixedCam = Add<RCCChildFixedCam>(Obj("FixedCam", t));
        fixedCam.transform.localPosition = new Vector3(0, 2, -4);
        fixedCam.player = t;
        Add<RCCCockpit_Camera>(Obj("CockpitCamera", t));
        Add<RigidbodyInfoShow>(bike);
        // The bike's colliders for doors: under a parent named with "car", on the Car layer.
        Transform body = Obj("carBody", t).transform;
        Add<BoxCollider>(Obj("BodyCollider", body));
        Add<BoxCollider>(Obj("FrontCollider", body));
        SetGameObjectLayer layer = Add<SetGameObjectLayer>(bike);
        // The layer name goes on the bike root, matching the targetLayerName "Car" of the level's
        // door triggers.
        layer.targetlayerName = "Car";

        RandomSkin skin = Add<RandomSkin>(bike);
        skin.sourceMaterial = new Material { name = "Wheel" };
        for (int i = 0; i < 3; i++)
            skin.targetMaterialList.Add(new Material { name = "WheelSkin" + i });
        foreach (string wheel in new[] { "FrontWheel", "RearWheel" })
        {
            MeshRenderer r = Add<MeshRenderer>(Obj(wheel, t));
            // Each wheel renderer has two materials: the shared source material first and a fresh
            // Tyre material second. Both renderers are listed in targetRendererList.
            r.sharedMaterials = new[] { skin.sourceMaterial, new Material { name = "Tyre" } };
            skin.targetRendererList.Add(r);
        }
    }

    static GameObject PropTrigger(string name, Transform parent)
    {
        GameObject go = Obj(name, parent);
        // Every prop trigger is a BoxCollider marked as a trigger, on an object created under the
        // parent.
        Add<BoxCollider>(go).isTrigger = true;
        return go;
    }
}
