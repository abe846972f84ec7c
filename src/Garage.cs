/*
 * Runs the garage screen: Awake loads every Car record into cars and instantiates one preview
 * model per car under busSpace, so carShows stays index-aligned with cars and nowCar points into
 * both. Scroller drag-ends, arrow buttons, tab clicks and NotificationCenter messages change
 * nowCar or the selected paint and wheel, and many of these paths end in FreashPage, which redraws
 * the preview model, lock buttons, prices and stat bars from cars[nowCar]. Upgrades and purchases
 * change the GDECarData fields directly and spend coins from the user data held by Main. Paint and
 * wheel picks can be previewed even when locked, and Play rolls back any locked pick before
 * storing the chosen bike key.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;

using DG.Tweening;
using eeGames.Widget;
using EnhancedUI.EnhancedScroller;
public class Garage : ZallalinComponent
{
    /// <summary>
    /// Index into both cars and carShows; Awake sets it to the user's saved car and leaves it at 0
    /// if no key matches, and OnLeft and OnRight clamp it to 0..cars.Count-1.
    /// </summary>
    public int nowCar = 0;
    /// <summary>
    /// Filled in Awake in the order GetKeysBySchema("Car") returns keys, and that order defines
    /// each car's index.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();
    /// <summary>
    /// One preview model per entry of cars at the same index; FreashPage activates only
    /// carShows[nowCar].
    /// </summary>
    public List<GameObject> carShows = new List<GameObject>();
    public List<string> carskeys = new List<string>();
    public Transform busSpace;
    public Transform ccamera;

    public GameObject rightButton;
    public GameObject leftButton;

    public Text carNeedMoney;
    public Text purcharMotorPrice;

    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl carshowlist;

    public Image speedLevelDot;
    public Slider speedLevel;
    public Slider speedMaxLevel;
    public Image speedLevelFillImage;
    public Image speedMaxLevelFillImage;
    public Image handLevelDot;
    public Slider handlLevel;
    public Slider handlMaxLevel;
    public Image handlLevelFillImage;
    public Image handlMaxLevelFillImage;
    public Image speedLevelFillImage_2;
    public Image speedMaxLevelFillImage_2;
    public Image handlLevelFillImage_2;
    public Image handlMaxLevelFillImage_2;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;
    public Image levelImage;

    public GameObject daily;

    public string itemTypeName = "MotorCycle";

    public bool removeAdWithFullUpgrade;
    public bool unlockAllEquipmentWithFullUpgrade;
    public bool removeAdWithPurchaseMoto;
    public bool unlockAllEquipmentWithPurchaseMoto;

    public RewardWatchAdButtonItem upgradeFullBtn;

    /// <summary>
    /// Local X the stat dot reaches at a ratio of 1; the dot is placed at this value times the
    /// ratio, e.g. 90 × 0.5 = 45.
    /// </summary>
    public float dotFullPositionX = 90f;
    /// <summary>
    /// A dot hides once its ratio reaches 1 minus this, which is 0.9 with the default 0.1.
    /// </summary>
    public float maxFullPercentOffset = 0.1f;

    /// <summary>
    /// Stat values are divided by these to get bar ratios; speed 48 against 70 gives about 0.686.
    /// </summary>
    public float fullSpeedValue = 70;
    public float fullHandleValue = 60;

    public GameObject paintBtn;
    public GameObject wheelBtn;
    public GameObject upgradeBtn;
    public GameObject carBtn;
    public RewardWatchAdButtonItem watchadcar;

    /// <summary>
    /// Tracks whether the "CarLock" tween is shown, so FreashPage fires show or hide only when the
    /// lock state changes; starting true makes the first unlocked car hide it.
    /// </summary>
    private bool isnowPageLock = true;
    public bool inPaintPanelShow = true;

    public EnhancedScroller buyCarScroller;
    public EnhancedScroller paintScroller;
    public EnhancedScroller wheelScroller;

    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;

    //Unlock With Other Ways
    public Button motoCoinUnlock;
    public Button motoUnlockStoreItem;
    public Button watchadUnlockCar;
    public Button claimButton;

    /// <summary>
    /// Duration and strength of the DOShakeScale that ShakeBoatUnlockButtons applies to the coin
    /// and store unlock buttons.
    /// </summary>
    public float shakeUnlockScaleDuration = 0.5f;
    public float shakeUnlockScaleStrenght = 0.25f;
    /// <summary>
    /// Fills cars and carShows before Start, so FreashPage and the scroller controls find them
    /// ready; each model loads from Resources under ShowBus/ plus the car's toshow and is parented
    /// with worldPositionStays false, keeping its local layout under busSpace.
    /// </summary>
    public void Awake()
    {
        List<string> carskeyTemp = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carskeyTemp.Count; i++)
        {
            GDECarData cartemp;
            GDEDataManager.DataDictionary.TryGetCustom(carskeyTemp[i], out cartemp);
            cars.Add(cartemp);
        }
        for (int i = 0; i < cars.Count; i++)
        {
            GameObject obj = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            obj.transform.SetParent(busSpace, false);

            carShows.Add(obj);

            // Matches by key against the user's saved bike; with no match nowCar keeps its initial
            // 0.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
                Debug.Log("nowcar----->>>" + nowCar);
            }
        }
    }
    void Start()
    {
        FreashPage();

        carsClick();
        // The true argument makes the delay ignore Time.timeScale; after one second the car
        // scroller jumps to the saved bike.
        DOVirtual.DelayedCall(1f, delegate()
        {
            CarControl.JumpTo(nowCar);

        }, true);

        // Each message name matches a private handler method of this class.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

        // Each scroller reports the index it settled on, which drives selection through
        // BuyCarDragEnd, PaintDragEnd and WheelDragEnd.
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        // upgradeFullBtn is optional; when set, its button starts a rewarded ad and a finished ad
        // grants one level through SuccessFullyUpgradeCars.
        if (upgradeFullBtn != null)
        {
            upgradeFullBtn.finishWatchAdAction = SuccessFullyUpgradeCars;
            upgradeFullBtn.availableActionButton = OnClickWatchVideo;
        }

        // After two seconds, on the first entry of the day, opens the daily dialog through the
        // TopBarW found in the scene.
        DOVirtual.DelayedCall(2f, delegate()
        {
            if (DailyBonusControl.TodayIsFirstEnterGame())
            {
                FindObjectOfType<TopBarW>().OnDailyClick();
            }
        }, true);

        // The counter rises only when ShowGarageTip1 actually creates the tip, so a blocked
        // attempt is retried on a later Start.
        if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState() == true)
        {
            Invoke("ShowGarageTip1", 1f);
        }

        // watchadcar is used without a null check, so it must be assigned; a finished ad unlocks
        // the viewed bike through watchevent.
        watchadcar.availableActionButton = OnClickWatchVideo;
        watchadcar.finishWatchAdAction = watchevent;
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1()
    {
        // The tip appears only when no widget is stacked; otherwise the counter is left unchanged.
        if (WidgetManager.Instance.nowStackSize == 0)
        {
            Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1", 0) + 1);

        }
    }

    /// <summary>
    /// Called with the index the car scroller settled on; the paint and wheel views are refreshed
    /// for the new car's lists.
    /// </summary>
    public void BuyCarDragEnd(int i)
    {
        nowCar = i;
        FreashPage();
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }

    /// <summary>
    /// Maps the settled index into the current car's paint_list and clicks whichever of active
    /// cells 3 or 2 holds that item, so a drag selects it as a tap would; activeCellViews needs at
    /// least four entries, and if neither cell matches nothing is selected but the page still
    /// refreshes.
    /// </summary>
    public void PaintDragEnd(int i)
    {
        GDEItemData item = cars[nowCar].paint_list[i];

        CarItemsView willSetView3 = paintScroller.activeCellViews[3] as CarItemsView;
        if (willSetView3._data.Key == item.Key)
        {
            willSetView3.type = CarItemsView.ItemType.paint;
            willSetView3.OnClick();
        }
        else
        {
            CarItemsView willSetView2 = paintScroller.activeCellViews[2] as CarItemsView;
            if (willSetView2._data.Key == item.Key)
            {
                willSetView2.type = CarItemsView.ItemType.paint;
                willSetView2.OnClick();
            }
        }

        FreashPage();
    }

    /// <summary>
    /// Wheel counterpart of PaintDragEnd, using wheel_list and the wheel scroller.
    /// </summary>
    public void WheelDragEnd(int i)
    {
        GDEItemData item = cars[nowCar].wheel_list[i];

        CarItemsView willSetView3 = wheelScroller.activeCellViews[3] as CarItemsView;
        if (willSetView3._data.Key == item.Key)
        {
            willSetView3.type = CarItemsView.ItemType.wheel;
            willSetView3.OnClick();
        }
        else
        {
            CarItemsView willSetView2 = wheelScroller.activeCellViews[2] as CarItemsView;
            if (willSetView2._data.Key == item.Key)
            {
                willSetView2.type = CarItemsView.ItemType.wheel;
                willSetView2.OnClick();
            }
        }
        FreashPage();
    }

    public void OnGiftCarClaim()
    {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }

    /// <summary>
    /// Linear search by key for the selected paint; if it isn't in paint_list the result is 0, so
    /// the first paint is shown.
    /// </summary>
    public int GetNowPaintNumber()
    {
        for (int i = 0; i < cars[nowCar].paint_list.Count; i++)
        {
            if (cars[nowCar].paint_list[i].Key == cars[nowCar].nowpaint.Key)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Same search for the selected wheel, also falling back to index 0.
    /// </summary>
    public int GetNowWheelNumber()
    {
        Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++)
        {
            Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
            if (cars[nowCar].wheel_list[i].Key == cars[nowCar].nowwheel.Key)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ad reward for watchadcar: unlocks the bike being viewed without spending coins.
    /// </summary>
    void watchevent()
    {
        cars[nowCar].isunlcok = true;
        FreashPage();
    }

    public override void BuySucceeded()
    {
        // A successful purchase raises the level, capped at 5 like the other upgrades.
        if (cars[nowCar].nowLevel < 5)
            cars[nowCar].nowLevel++;
        FreashPage();
        MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Raises one level up to 5; the sound plays whenever the level is 5 afterward, including when
    /// it already was.
    /// </summary>
    void SuccessFullyUpgradeCars()
    {
        if (GetNowCar().nowLevel < 5)
            GetNowCar().nowLevel++;
        if (GetNowCar().nowLevel >= 5)
        {
            MasterAudio.PlaySound("WheelUpdate");
        }
        FreashPage();
    }

    /// <summary>
    /// Shared by both ad buttons: hands the pressed button to WatchRewardAd.
    /// </summary>
    void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        ZallalinSDK.Instance().WatchRewardAd(target);
    }

    /// <summary>
    /// Marks every paint and wheel of the current car unlocked; nothing here refreshes the page.
    /// </summary>
    public void UnlockNowCarAllEquipment()
    {
        GetNowCar().paint_list.ForEach(item => item.isunlcok = true);
        GetNowCar().wheel_list.ForEach(item => item.isunlcok = true);
    }

    public void Play()
    {
        // A locked bike can't be played: its unlock buttons shake instead.
        if (!GetNowCar().isunlcok)
        {
            ShakeBoatUnlockButtons(null);
            return;
        }
        // Stores the chosen key as the user's bike, then rolls back any locked paint or wheel
        // preview so only unlocked items stay selected.
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;
        CheckItemUnlock(GetNowCar());
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        // A stacked LevelSelectPanel widget is returned to by popping; otherwise LevelSelect is
        // shown directly, and every branch hides the daily button.
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            if (WidgetManager.Instance.GetWidget(WidgetName.LevelSelectPanel) != null)
            {
                WidgetManager.Instance.Pop(true);
                UITween.HideTween("dailyBtn");
            }
            else
            {
                LevelSelect.instance.Show();
                UITween.HideTween("dailyBtn");
            }
        }
        else
        {
            LevelSelect.instance.Show();
            UITween.HideTween("dailyBtn");
        }
    }
    /// <summary>
    /// nowpaint and nowwheel may hold locked items while previewing, while temppaint and tempwheel
    /// keep the last unlocked choice, so a locked choice is replaced by that choice.
    /// </summary>
    public void CheckItemUnlock(GDECarData cardata)
    {
        if (!cardata.nowpaint.isunlcok)
        {
            cardata.nowpaint = cardata.temppaint;
        }
        if (!cardata.nowwheel.isunlcok)
        {
            cardata.nowwheel = cardata.tempwheel;
        }
    }

    /// <summary>
    /// The sender must be a CarItemsView and is compared by reference; any paint becomes nowpaint
    /// for preview, but only an unlocked one is saved to temppaint, the fallback CheckItemUnlock
    /// uses.
    /// </summary>
    private void ChangeColor(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowpaint != ((CarItemsView)note.sender)._data)
        {
            MasterAudio.PlaySound("Paint");
            if (((CarItemsView)note.sender)._data.isunlcok)
            {
                GetNowCar().temppaint = ((CarItemsView)note.sender)._data;
            }
            GetNowCar().nowpaint = ((CarItemsView)note.sender)._data;

            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }
    /// <summary>
    /// Wheel counterpart of ChangeColor, with tempwheel as the fallback.
    /// </summary>
    private void ChangeWheel(NotificationCenter.Notification note)
    {
        if (GetNowCar().nowwheel != ((CarItemsView)note.sender)._data)
        {
            MasterAudio.PlaySound("WheelUpdate");
            if (((CarItemsView)note.sender)._data.isunlcok)
            {
                GetNowCar().tempwheel = ((CarItemsView)note.sender)._data;
            }
            GetNowCar().nowwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }
    /// <summary>
    /// Posts a surface refresh, hides the ad unlock panel and plays the wheel sound.
    /// </summary>
    private void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        destroyWatchAdToUnlockItem();
        MasterAudio.PlaySound("WheelUpdate");
    }
    /// <summary>
    /// Reads the index from the sender's toshow: the first three characters are dropped, the rest
    /// parsed and reduced by one, so "abc4" gives nowCar 3; a failed parse writes 0, giving -1.
    /// </summary>
    private void ChangeCar(NotificationCenter.Notification note)
    {
        int.TryParse(((ItemBuyButton)note.sender).cdata.toshow.Remove(0, 3), out nowCar);
        nowCar--;
        NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        FreashPage();
    }

    /// <summary>
    /// Indexes cars directly, so nowCar must be in range.
    /// </summary>
    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    /// <summary>
    /// Backs out one level at a time: pop a stacked widget first, else hide the level select, else
    /// load the Cover scene.
    /// </summary>
    public void OnBack()
    {
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.Pop(true);
            UITween.HideTween("dailyBtn");
        }
        else if (LevelSelect.instance != null && LevelSelect.instance.inShow == true)
        {
            Debug.Log("----->>>隐藏关卡选择界面");
            LevelSelect.instance.Hide();
        }
        else
        {
            Debug.Log("Back To Cover!!");
            ChangeScene.StartChange("Cover", 2f);
        }
    }

    /// <summary>
    /// Central redraw from cars[nowCar], to run after nowCar or any car field changes; all models
    /// are deactivated, then only the current one is shown.
    /// </summary>
    public void FreashPage()
    {
        CarControl.freshData();
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);

        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);

        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            // Unlock buttons follow the price type: coinORdollar shows the coin and store buttons,
            // watchad shows the ad button, and claimButton appears only when neither flag is set.
            bool watchad = cars[nowCar].watchad;
            bool coinORdollar = cars[nowCar].coinORdollar;

            motoCoinUnlock.gameObject.SetActive(coinORdollar);
            motoUnlockStoreItem.gameObject.SetActive(coinORdollar);
            watchadUnlockCar.gameObject.SetActive(watchad);
            claimButton.gameObject.SetActive(!watchad && !coinORdollar);

        

            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
        }

        upDateNeedMoney.text = string.Empty + cars[nowCar].upDateMoney;
        // At level 5 the "Two" and "UpgradeButton" tweens show; below 5 only "UpgradeButton" is
        // hidden, and UpgradeClick handles hiding "Two".
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.ShowTween("Two");
            UITween.ShowTween("UpgradeButton");
        }
        else
        {
            UITween.HideTween("UpgradeButton");
        }

        // Stat = base + level × step, and the max uses level 5; with speed 40, speedAdd 4 and
        // level 2 this gives 48 now and 60 at max.
        float speedlevelValue = cars[nowCar].speed + (cars[nowCar].nowLevel) * cars[nowCar].speedAdd;
        float speedmaxlevelValue = cars[nowCar].speed + (5) * cars[nowCar].speedAdd;
        float handllevelValue = cars[nowCar].handl + (cars[nowCar].nowLevel) * cars[nowCar].handlAdd;
        float handlmaxlevelValue = cars[nowCar].handl + (5) * cars[nowCar].handlAdd;

        FreshPerformanceSlot(speedlevelValue, speedmaxlevelValue, handllevelValue, handlmaxlevelValue);
        carNeedMoney.text = string.Empty + cars[nowCar].money;
        purcharMotorPrice.text = "$" + cars[nowCar].buyItNowPrice;
    }

    /// <summary>
    /// Converts stat values into ratios of fullSpeedValue and fullHandleValue for sliders, fill
    /// images and dots; each of these is skipped when unassigned except levelImage.
    /// </summary>
    void FreshPerformanceSlot(float speedlevelValue, float speedmaxlevelValue, float handllevelValue, float handlmaxlevelValue)
    {
        // For example 48 / 70 ≈ 0.686; ratios above 1 are clamped by Image.fillAmount and by
        // Slider.value to the slider's range.
        float speedlevel = speedlevelValue / this.fullSpeedValue;
        float speedmaxlevel = speedmaxlevelValue / this.fullSpeedValue;
        float handllevel = handllevelValue / this.fullHandleValue;
        float handlmaxlevel = handlmaxlevelValue / this.fullHandleValue;

        if (speedLevel)
        {
            speedLevel.value = speedlevel;
        }
        if (speedLevelFillImage)
        {
            speedLevelFillImage.fillAmount = speedlevel;
        }
        if (speedLevelFillImage_2)
        {
            speedLevelFillImage_2.fillAmount = speedlevel;
        }

        if (speedMaxLevel)
        {
            speedMaxLevel.value = speedmaxlevel;
        }
        if (speedMaxLevelFillImage)
        {
            speedMaxLevelFillImage.fillAmount = speedmaxlevel;
        }
        if (speedMaxLevelFillImage_2)
        {
            speedMaxLevelFillImage_2.fillAmount = speedmaxlevel;
        }
        
        if (speedLevelDot)
        {
            // With ratio 0.686, below 0.9, the dot shows at x ≈ 90 × 0.686 ≈ 61.7; only x changes,
            // y and z are kept.
            if (speedlevel >= (1 - maxFullPercentOffset))
            {
                speedLevelDot.enabled = false;
            }
            else
            {
                Vector3 pos = speedLevelDot.rectTransform.localPosition;
                pos.x = dotFullPositionX * speedlevel;
                speedLevelDot.rectTransform.localPosition = pos;

                speedLevelDot.enabled = true;
            }
        }

        if (handlLevel)
        {
            handlLevel.value = handllevel;
        }
        if (handlLevelFillImage)
        {
            handlLevelFillImage.fillAmount = handllevel;
        }
        if (handlLevelFillImage_2)
        {
            handlLevelFillImage_2.fillAmount = handllevel;
        }

        if (handlMaxLevel)
        {
            handlMaxLevel.value = handlmaxlevel;
        }
        if (handlMaxLevelFillImage)
        {
            handlMaxLevelFillImage.fillAmount = handlmaxlevel;
        }
        if (handlMaxLevelFillImage_2)
        {
            handlMaxLevelFillImage_2.fillAmount = handlmaxlevel;
        }
        
        if (handLevelDot)
        {
            if (handllevel >= (1 - maxFullPercentOffset))
            {
                handLevelDot.enabled = false;
            }
            else
            {
                Vector3 pos = handLevelDot.rectTransform.localPosition;
                pos.x = dotFullPositionX * handllevel;
                handLevelDot.rectTransform.localPosition = pos;

                handLevelDot.enabled = true;
            }
        }

        // Level 2 fills 0.4; dividing by 5f keeps the result fractional.
        levelImage.fillAmount = cars[nowCar].nowLevel / 5f;

       
    }
    /// <summary>
    /// Starts a store purchase for the car's fullUpdatekey, passing this component to BillItem.
    /// </summary>
    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        ZallalinSDK.Instance().BillItem(this, GetNowCar().fullUpdatekey);
    }
    /// <summary>
    /// Level-up capped at 5, with no coin cost and no unlock check.
    /// </summary>
    public void OnUpgarde()
    {
        if (cars[nowCar].nowLevel < 5)
        {
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
    }

    /// <summary>
    /// Coin upgrades apply only to unlocked bikes below level 5; UpgradeYes does the coin check.
    /// </summary>
    public void OnClickUpdate()
    {
        if (GetNowCar().isunlcok && GetNowCar().nowLevel < 5)
        {
            UpgradeYes();
        }
    }
    /// <summary>
    /// Deducts upDateMoney and adds a level when coins suffice; otherwise opens the info window
    /// with "GoShop", the name of the shop method below.
    /// </summary>
    void UpgradeYes()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }

    public void BuyCar()
    {
        BuyCarYes();
    }

    /// <summary>
    /// Unlocks when money is at least the price, so 500 coins buy a 500-coin bike and leave 0.
    /// </summary>
    void BuyCarYes()
    {
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();
            MasterAudio.PlaySound("Buy");

        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!\nDo you want to buy some?", "GoShop", false, string.Empty);
        }
    }



    /// <summary>
    /// Pushes the shop panel onto the widget stack.
    /// </summary>
    void GoShop()
    {
        WidgetManager.Instance.Push(WidgetName.ShopPanle, true, false, false, false);
    }

    /// <summary>
    /// Stops at the first bike rather than wrapping.
    /// </summary>
    public void OnLeft()
    {
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }
        FreashPage();
    }

    /// <summary>
    /// Stops at the last bike: stepping past it is undone, so with 5 cars nowCar stays 4.
    /// </summary>
    public void OnRight()
    {
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreashPage();
    }

    /// <summary>
    /// Paint tab: shows only PaintBanner, marks only paintBtn active, scrolls to the selected paint
    /// and replays PaintDragEnd so that cell is clicked; RefreshActive runs before PaintDragEnd
    /// reads activeCellViews.
    /// </summary>
    public void PaintClick()
    {
        UITween.HideTween("CarBanner");
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");

        paintBtn.GetComponent<GarageButtonStateCtrl>().SetActive();
        wheelBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        upgradeBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        carBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();

        int number = GetNowPaintNumber();
        paintItemControl.JumpTo(number);
        paintScroller.RefreshActive();
        PaintDragEnd(number);
    }
    /// <summary>
    /// Wheel tab, following the same steps as PaintClick with the wheel scroller and WheelDragEnd.
    /// </summary>
    public void WheelClick()
    {
        UITween.HideTween("CarBanner");
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");

        paintBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        wheelBtn.GetComponent<GarageButtonStateCtrl>().SetActive();
        upgradeBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        carBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();

        int number = GetNowWheelNumber();
        wheelControl.JumpTo(number);
        wheelScroller.RefreshActive();
        WheelDragEnd(number);
    }

    /// <summary>
    /// Upgrade tab: "Two" shows only at level 5, and any open ad unlock panel is hidden.
    /// </summary>
    public void UpgradeClick()
    {
        UITween.HideTween("CarBanner");
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("UpgradeBanner");
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.ShowTween("Two");
        }
        else
        {
            UITween.HideTween("Two");
        }

        paintBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        wheelBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        upgradeBtn.GetComponent<GarageButtonStateCtrl>().SetActive();
        carBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        destroyWatchAdToUnlockItem();
    }

    /// <summary>
    /// Car tab: marks carBtn active, redraws the page and hides any ad unlock panel.
    /// </summary>
    public void carsClick()
    {
        UITween.ShowTween("CarBanner");
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");

        paintBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        wheelBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();
        upgradeBtn.GetComponent<GarageButtonStateCtrl>().SetNoActive();            
        carBtn.GetComponent<GarageButtonStateCtrl>().SetActive();
        FreashPage();
        destroyWatchAdToUnlockItem();
    }

    /// <summary>
    /// Hides, rather than destroys, an active WatchAdToUnlockItem through its tween; does nothing
    /// when none is active.
    /// </summary>
    public void destroyWatchAdToUnlockItem()
    {
        WatchAdToUnlockItem watchAdUnlockItem = FindObjectOfType<WatchAdToUnlockItem>();
        if (watchAdUnlockItem != null && watchAdUnlockItem.gameObject.activeInHierarchy)
        {
            UITween.HideTween("WatchAdToUnlockItem");
        }
    }

    /// <summary>
    /// Unlocks cars[7], so cars must hold at least eight entries.
    /// </summary>
    public void firstPurchaseReward()
    {
        cars[7].isunlcok = true;
    }
  
    /// <summary>
    /// Kills running tweens and resets scale to one before shaking, so repeated taps don't stack
    /// and leave the buttons resized.
    /// </summary>
    public void ShakeBoatUnlockButtons(Button evt)
    {
        DOTween.Kill(motoCoinUnlock.transform);
        motoCoinUnlock.transform.localScale = Vector3.one;
        motoCoinUnlock.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);

        DOTween.Kill(motoUnlockStoreItem.transform);
        motoUnlockStoreItem.transform.localScale = Vector3.one;
        motoUnlockStoreItem.transform.DOShakeScale(shakeUnlockScaleDuration, shakeUnlockScaleStrenght);


    }
}
