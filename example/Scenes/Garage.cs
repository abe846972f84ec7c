// Scene Garage and its prefabs: Garege_Tip1, ShopPanle, InfoWindow, LevelSelectPanel and the list cells.
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;

public static partial class Scenes
{
    public static void RegisterGarage()
    {
        EngineLoop.AddScene("Garage", BuildGarage);
        // The tip's root holds GarageTip, whose targetButton is its child GarageTipButton, built
        // without a listener.
        EngineLoop.AddPrefab("Garege_Tip1", root => Add<GarageTip>(root).targetButton = Btn("GarageTipButton", root.transform));
        EngineLoop.AddPrefab("ShopPanle", BuildShop);
        EngineLoop.AddPrefab("InfoWindow", BuildInfoWindow);
        EngineLoop.AddPrefab("LevelSelectPanel", root =>
        {
            // This creates the buttons Level1 to Level3, with no listeners.
            for (int i = 1; i <= 3; i++) Btn("Level" + i, root.transform);
        });
        EngineLoop.AddPrefab("CarCell", root => Cell(Add<ItemBuyButton>(root)));
        EngineLoop.AddPrefab("PaintCell", root => Cell(Add<CarItemsView>(root)));
        // The wheel cell differs from the paint cell only by its item type, set to wheel.
        EngineLoop.AddPrefab("WheelCell", root => Cell(Add<CarItemsView>(root)).type = CarItemsView.ItemType.wheel);
    }

    static T Cell<T>(T view) where T : EnhancedScrollerCellView
    {
        // The click is wired to the cell view on the same object, so each clone's button calls its
        // own view.
        view.gameObject.AddComponent<Button>().onClick.AddPersistentListener(view, "OnClick");
        return view;
    }

    static void BuildShop(GameObject root)
    {
        Add<Widget>(root);
        AddRewardResponses(root);
        // The close button sits inside a visible shopClose group and carries NewPopButton. It has
        // no listener.
        Btn("ShopCloseButton", Group("shopClose", root.transform).transform).gameObject.AddComponent<NewPopButton>();
    }

    static void BuildInfoWindow(GameObject root)
    {
        InfoWindowsCtrl window = Add<InfoWindowsCtrl>(root);
        window.info = Txt("InfoText", root.transform);
        Btn("YesButton", root.transform, window, "OnYes");
        // The No button is kept as a GameObject, while the Yes button is not stored.
        window.noButton = Btn("NoButton", root.transform, window, "OnNo").gameObject;
    }

    static void BuildGarage()
    {
        Transform canvas = Obj("Canvas").transform;
        Garage g = Add<Garage>(Obj("Garage", canvas));
        // BusSpace is created at the scene root, outside the canvas.
        g.busSpace = Obj("BusSpace").transform;
        BuyItNow buyItNow = Add<BuyItNow>(Obj("BuyItNow", canvas));
        buyItNow.garageControl = g;

        Transform cars = Group("CarBanner", canvas).transform;
        g.leftButton = Btn("LeftButton", cars, g, "OnLeft").gameObject;
        g.rightButton = Btn("RightButton", cars, g, "OnRight").gameObject;
        g.buyCarScroller = Scroller("CarScroller", cars);
        g.CarControl = Add<BuyCarControl>(g.buyCarScroller.gameObject);
        g.CarControl.garage = g;
        g.CarControl.scroller = g.buyCarScroller;
        // Needs Resources.Load to return a CarCell object. A null result would throw
        // NullReferenceException at GetComponent.
        g.CarControl.cellViewPrefab = Resources.Load<GameObject>("CarCell").GetComponent<ItemBuyButton>();
        g.paintScroller = Scroller("PaintScroller", Group("PaintBanner", canvas).transform);
        // One component fills both fields. The same holds for the wheels below.
        g.paints = g.paintItemControl = ItemList<PaintItemControl>(g, g.paintScroller, "PaintCell");
        g.wheelScroller = Scroller("WheelScroller", Group("WheelBanner", canvas).transform);
        g.wheels = g.wheelControl = ItemList<WheelItemControl>(g, g.wheelScroller, "WheelCell");

        Transform locked = Group("CarLock", canvas).transform;
        // The coin button calls BuyCar on the garage, and its child text shows the car price.
        g.motoCoinUnlock = Btn("CoinUnlockButton", locked, g, "BuyCar");
        g.carNeedMoney = Txt("CarPrice", g.motoCoinUnlock.transform);
        // The store button is wired to BuyItNow, not to the garage.
        g.motoUnlockStoreItem = Btn("StoreUnlockButton", locked, buyItNow, "OnPurchaseMoto");
        g.purcharMotorPrice = Txt("BuyItNowPrice", g.motoUnlockStoreItem.transform);
        g.watchadUnlockCar = Btn("WatchAdUnlockButton", locked);
        // The ad component is added to the button first and only then wired.
        g.watchadcar = WatchAd(g.watchadUnlockCar);
        g.claimButton = Btn("ClaimButton", locked, g, "OnGiftCarClaim");

        Transform upgrade = Group("UpgradeBanner", canvas).transform;
        // The upgrade price text is a child of CoinUpgradeButton, which calls OnClickUpdate.
        g.upDateNeedMoney = Txt("UpgradePrice", Btn("CoinUpgradeButton", upgrade, g, "OnClickUpdate").transform);
        Btn("FreeUpgradeButton", upgrade, g, "OnUpgarde");
        Btn("FullUpgradeButton", upgrade, g, "OnFullUpdate");
        g.upgradeFullBtn = WatchAd(Btn("FullUpgradeAdButton", upgrade));
        Group("Two", upgrade);
        Group("UpgradeButton", upgrade);
        g.levelImage = Add<Image>(Obj("LevelBar", upgrade));
        g.speedLevel = Add<Slider>(Obj("SpeedBar", upgrade));
        g.speedMaxLevel = Add<Slider>(Obj("SpeedMaxBar", upgrade));
        // Each dot image is a child of its own slider.
        g.speedLevelDot = Add<Image>(Obj("SpeedDot", g.speedLevel.transform));
        g.handlLevel = Add<Slider>(Obj("HandlingBar", upgrade));
        g.handlMaxLevel = Add<Slider>(Obj("HandlingMaxBar", upgrade));
        g.handLevelDot = Add<Image>(Obj("HandlingDot", g.handlLevel.transform));

        // Each tab is a garage button wired to its method. It also gets a GarageButtonStateCtrl
        // with an active and an inactive sprite.
        g.carBtn = Tab("CarTab", canvas, g, "carsClick");
        g.paintBtn = Tab("PaintTab", canvas, g, "PaintClick");
        g.wheelBtn = Tab("WheelTab", canvas, g, "WheelClick");
        g.upgradeBtn = Tab("UpgradeTab", canvas, g, "UpgradeClick");
        Btn("PlayButton", canvas, g, "Play");
        Btn("BackButton", canvas, g, "OnBack");
        Add<LevelSelect>(Obj("LevelSelect", canvas));

        TopBarW top = Add<TopBarW>(Obj("TopBar", canvas));
        Button daily = Btn("DailyButton", top.transform, top, "OnDailyClick");
        top.daily = Add<DailyClick>(daily.gameObject);
        top.daily.enabled = false; // the garage opens the daily panel itself (Garage.Start)
        // The offer button is built under the top bar, and the field keeps its FirstPurchaseClick
        // component.
        top.firstPurchase = AddOfferButton(top.transform).GetComponent<FirstPurchaseClick>();
        Coins coins = Add<Coins>(Btn("Coins", top.transform).gameObject);
        // The Coins button is wired after Coins is added, since the component is the listener's
        // target.
        coins.GetComponent<Button>().onClick.AddPersistentListener(coins, "OnShop");
        coins.numberText = Txt("CoinsText", coins.transform);
        Add<NewPopButton>(Obj("ShopButton", top.transform));
        // The dailyBtn group starts hidden.
        Group("dailyBtn", canvas, false);
        AddFirstPurchaseSingleton();
    }

    static EnhancedScroller Scroller(string name, Transform parent)
    {
        return Add<EnhancedScroller>(Obj(name, parent));
    }

    static T ItemList<T>(Garage g, EnhancedScroller scroller, string cell) where T : ItemListCtrl
    {
        T list = Add<T>(scroller.gameObject);
        list.garage = g;
        list.scroller = scroller;
        // Paint and wheel lists both take their cell view as a CarItemsView from the loaded
        // prefab.
        list.cellViewPrefab = Resources.Load<GameObject>(cell).GetComponent<CarItemsView>();
        return list;
    }

    static RewardWatchAdButtonItem WatchAd(Button button)
    {
        RewardWatchAdButtonItem ad = Add<RewardWatchAdButtonItem>(button.gameObject);
        button.onClick.AddPersistentListener(ad, "OnClickWatchVideo");
        return ad;
    }

    static GameObject Tab(string name, Transform parent, Garage g, string method)
    {
        Button button = Btn(name, parent, g, method);
        GarageButtonStateCtrl state = Add<GarageButtonStateCtrl>(button.gameObject);
        // bg is the Image that Btn added to the button.
        state.bg = button.GetComponent<Image>();
        state.activeBg = new Sprite { name = "TabActive" };
        state.noActiveBg = new Sprite { name = "TabNoActive" };
        return button.gameObject;
    }
}
