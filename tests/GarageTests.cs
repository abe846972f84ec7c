// The garage (choose, buy, upgrade and dress a bike, pick a level) and its widgets and lists.
using System;
using GameDataEditor;
using eeGames.Widget;
using UnityEngine;
using Xunit;

public class GarageTests
{
    /// <summary>
    /// Runs the host's print command on a dotted path, so values compare as trimmed strings.
    /// </summary>
    static string P(string path) { return Host.Run("print " + path).Trim(); }
    static Garage G() { return Host.Find("Garage").GetComponent<Garage>(); }
    static UserData User() { return Main.Sington().GetUserData(); }
    /// <summary>
    /// Gives "none" for an empty stack and the top widget's Id otherwise, so asserts compare one
    /// string.
    /// </summary>
    static string Top() { return WidgetManager.Instance.nowStackSize == 0 ? "none" : WidgetManager.Instance.GetTopWidget().Id.ToString(); }

    // The garage without its once-a-day daily panel.
    static Garage Open(string commands = "")
    {
        Host.Setup();
        // Today's day of year under IsFirstEnter_TodayData is what keeps the daily panel closed,
        // and the 1.1 s wait comes before any commands run.
        PlayerPrefs.SetInt("IsFirstEnter_TodayData", DateTime.Now.DayOfYear);
        Host.Run("scene Garage\nwait 1.1\n" + commands);
        return G();
    }

    [Fact]
    public void OpenShowsCurrentCarPageTipThenDaily()
    {
        Host.Setup();
        // Bus3 is the third key, so the garage opens on index 2, and only the third of the eight
        // car shows is active.
        User().nowcar = "Bus3";
        // Three played levels let the garage tip show.
        PlayerPrefs.SetInt("RatemePlayedLevels", 3);
        Host.Run("scene Garage");
        Garage g = G();
        Assert.Equal(2, g.nowCar);
        Assert.Equal(8, g.carShows.Count);
        Assert.Equal(new[] { false, false, true }, new[] { g.carShows[0].activeSelf, g.carShows[1].activeSelf, g.carShows[2].activeSelf });
        Assert.Equal("True", P("CarLock.UITween.isShow"));
        // The bike is locked: its lock shows, the ad unlock button is visible, and the coin unlock
        // and claim buttons are hidden.
        Assert.True(g.watchadUnlockCar.gameObject.activeSelf);
        Assert.False(g.motoCoinUnlock.gameObject.activeSelf || g.claimButton.gameObject.activeSelf);
        Assert.Equal("6000|$3.99|1500", P("CarPrice.Text.text") + "|" + P("BuyItNowPrice.Text.text") + "|" + P("UpgradePrice.Text.text"));
        // Slider values are stat over maximum: speed 36 of 70, top speed 56 of 70, handling 33 of
        // 60, compared to 4 places; the level bar is empty at level 0.
        Assert.Equal(36f / 70, g.speedLevel.value, 4);
        Assert.Equal(56f / 70, g.speedMaxLevel.value, 4);
        Assert.Equal(33f / 60, g.handlLevel.value, 4);
        Assert.Equal(0, g.levelImage.fillAmount);
        Host.Run("wait 1.1");
        // After 1.1 s the scroller's third cell holds data index 2, the tip has opened,
        // ShowGarageTip1 is stored and no widget is on the stack.
        Assert.Equal(2, g.buyCarScroller.activeCellViews[2].dataIndex);
        Assert.NotNull(Host.Find("Garege_Tip1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
        Assert.Equal("none", Top());
        // The daily panel follows a second later, and claiming it stores HasGotReward as 1.
        Host.Run("wait 1");
        Assert.Equal("DailyPanel", Top());
        Host.Run("wait 0.1\nclick DailyClaimButton\nwait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("HasGotReward"));
    }

    [Fact]
    public void BrowseStopsAtEndsFollowsDragAndCellTap()
    {
        // LeftButton at the first bike stays at 0; nine right taps stop at 7, the last of eight.
        Garage g = Open("click LeftButton");
        Assert.Equal(0, g.nowCar);
        Host.Run(string.Concat(System.Linq.Enumerable.Repeat("click RightButton\n", 9)));
        Assert.Equal(7, g.nowCar);
        // Dragging the scroller to 3 selects that bike, which shows the claim button; tapping the
        // Bus6 cell selects index 5.
        Host.Run("click CarScroller DragTo 3");
        Assert.Equal(3, g.nowCar);
        Assert.True(g.claimButton.gameObject.activeSelf);
        Host.Run("click Bus6");
        Assert.Equal(5, g.nowCar);
    }

    [Fact]
    public void BuyWithCoinsOrAskToShop()
    {
        // A fresh run starts with 5000 coins, so buying bike 1 leaves 1000, a price of 4000, and
        // hides its lock.
        Garage g = Open("click CarScroller DragTo 1\nclick CoinUnlockButton\nwait 0.5");
        Assert.True(g.cars[1].isunlcok);
        Assert.Equal(1000, User().money);
        Assert.Equal("False", P("CarLock.UITween.isShow"));
        // Bike 4 costs more than the 1000 left, so it stays locked and the info window says "Not
        // enough coins!".
        Host.Run("click CarScroller DragTo 4\nclick CoinUnlockButton");
        Assert.False(g.cars[4].isunlcok);
        Assert.StartsWith("Not enough coins!", P("InfoText.Text.text"));
        // Yes closes the window and opens ShopPanle.
        Host.Run("click YesButton\nwait 0.1");
        Assert.Null(Host.Find("InfoWindow"));
        Assert.Equal("ShopPanle", Top());
    }

    [Fact]
    public void UpgradeWithCoinsOrFreeUpToFive()
    {
        Garage g = Open("click UpgradeTab\nwait 0.5");
        User().money = 1000;
        // With 1000 coins the first two upgrades use them all, reaching level 2, and the third
        // opens the info window; the bar shows 2 of 5, 0.4.
        Host.Run("click CoinUpgradeButton\nclick CoinUpgradeButton\nclick CoinUpgradeButton");
        Assert.Equal(2, g.cars[0].nowLevel);
        Assert.Equal(0, User().money);
        Assert.NotNull(Host.Find("InfoWindow"));
        Assert.Equal(0.4f, g.levelImage.fillAmount, 4);
        // Four free upgrades from level 2 stop at the maximum of 5.
        Host.Run("click FreeUpgradeButton\nclick FreeUpgradeButton\nclick FreeUpgradeButton\nclick FreeUpgradeButton");
        Assert.Equal(5, g.cars[0].nowLevel);
        Assert.Equal("True|True", P("UpgradeButton.UITween.isShow") + "|" + P("Two.UITween.isShow"));
        User().money = 9999;
        // At level 5 a coin tap costs nothing, and bike 1 is still locked, so its coin upgrade
        // changes nothing: money stays 9999.
        Host.Run("click CoinUpgradeButton\nclick CarScroller DragTo 1\nclick CoinUpgradeButton");
        Assert.Equal(5, g.cars[0].nowLevel);
        Assert.Equal(0, g.cars[1].nowLevel);
        Assert.Equal(9999, User().money);
    }

    [Fact]
    public void PaidWaysNeedAPurchase()
    {
        Garage g = Open("click CarScroller DragTo 1");
        // The stub bills unpaid, so both paid paths only log and change nothing.
        Assert.Contains("Bus2_BuyNow: not paid", Host.Run("click StoreUnlockButton"));
        Assert.Contains("Bus2_FullUpdate: not paid", Host.Run("click Garage OnFullUpdate"));
        Assert.False(g.cars[1].isunlcok);
        Assert.Equal(0, g.cars[1].nowLevel);
        // With this flag on, the completed purchase unlocks every paint and wheel of bike 1 but
        // leaves bike 2's paints locked.
        g.unlockAllEquipmentWithPurchaseMoto = true;
        ZallalinSDK.TestCompletePurchase(Host.Find("BuyItNow").GetComponent<BuyItNow>(), "Bus2_BuyNow");
        Assert.True(g.cars[1].isunlcok);
        Assert.True(g.cars[1].paint_list.TrueForAll(i => i.isunlcok) && g.cars[1].wheel_list.TrueForAll(i => i.isunlcok));
        Assert.False(g.cars[2].paint_list[1].isunlcok);
        // Each completed full update raises the level by one, from 0 to 1, and at 5 it stays at 5.
        ZallalinSDK.TestCompletePurchase(g, "Bus2_FullUpdate");
        Assert.Equal(1, g.cars[1].nowLevel);
        g.cars[1].nowLevel = 5;
        ZallalinSDK.TestCompletePurchase(g, "Bus2_FullUpdate");
        Assert.Equal(5, g.cars[1].nowLevel);
    }

    [Fact]
    public void AdsUnlockTheCarAndRaiseALevel()
    {
        // A watched ad unlocks bike 2, and the full-upgrade ad raises its level by one.
        Garage g = Open("click CarScroller DragTo 2\nclick WatchAdUnlockButton");
        Assert.True(g.cars[2].isunlcok);
        Host.Run("click UpgradeTab\nwait 0.5\nclick FullUpgradeAdButton");
        Assert.Equal(1, g.cars[2].nowLevel);
        // At the maximum level 5 the ad leaves the level unchanged and the bar is full, 5 of 5.
        g.cars[2].nowLevel = 5;
        Host.Run("click FullUpgradeAdButton");
        Assert.Equal(5, g.cars[2].nowLevel);
        Assert.Equal(1f, g.levelImage.fillAmount, 4);
    }

    [Fact]
    public void TabsSwitchBannersAndJumpToTheCurrentItem()
    {
        Garage g = Open();
        // The current paint is moved to the third entry first, so the scroller must jump to it
        // when the paint tab opens.
        g.cars[0].nowpaint = g.cars[0].paint_list[2];
        Host.Run("click PaintTab\nwait 0.5");
        // Each tab shows only its own banner and gives its button the TabActive sprite.
        Assert.Equal("False|True|False", P("CarBanner.activeSelf") + "|" + P("PaintBanner.activeSelf") + "|" + P("WheelBanner.activeSelf"));
        Assert.Equal("TabActive|TabNoActive", g.paintBtn.GetComponent<GarageButtonStateCtrl>().bg.sprite.name + "|" + g.carBtn.GetComponent<GarageButtonStateCtrl>().bg.sprite.name);
        Assert.Equal("Bus1_Paint3", ((CarItemsView)g.paintScroller.activeCellViews[2])._data.Key);
        Host.Run("click WheelTab\nwait 0.5");
        // The wheel scroller likewise places the current wheel, Bus1_Wheel1, in its third visible
        // cell.
        Assert.Equal("Bus1_Wheel1", ((CarItemsView)g.wheelScroller.activeCellViews[2])._data.Key);
        Assert.Equal("Bus1_Wheel1", g.cars[0].nowwheel.Key);
        Host.Run("click UpgradeTab\nwait 0.5");
        // The upgrade tab shows its banner with Two hidden; the car tab brings the car banner
        // back.
        Assert.Equal("True|False", P("UpgradeBanner.activeSelf") + "|" + P("Two.UITween.isShow"));
        Host.Run("click CarTab\nwait 0.5");
        Assert.Equal("True|False", P("CarBanner.activeSelf") + "|" + P("UpgradeBanner.activeSelf"));
    }

    [Fact]
    public void PaintAndWheelChoiceLockedFallsBackOnPlay()
    {
        // Tapping the locked Bus1_Paint2 and dragging to the locked fourth wheel make both current
        // while temppaint and tempwheel keep the first entries.
        Garage g = Open("click PaintTab\nwait 0.5\nclick Bus1_Paint2\nclick WheelTab\nclick WheelScroller DragTo 3");
        GDECarData car = g.cars[0];
        Assert.Equal("Bus1_Paint2|Bus1_Paint1", car.nowpaint.Key + "|" + car.temppaint.Key);
        Assert.Equal("Bus1_Wheel4|Bus1_Wheel1", car.nowwheel.Key + "|" + car.tempwheel.Key);
        car.paint_list[2].isunlcok = true;
        // Play keeps Paint3 once it is unlocked, in both fields, and puts the locked wheel back to
        // Wheel1; a fresh lookup sees Paint3 too.
        Host.Run("click PaintTab\nclick PaintScroller DragTo 2\nclick PlayButton");
        Assert.Equal("Bus1_Paint3|Bus1_Paint3", car.nowpaint.Key + "|" + car.temppaint.Key);
        Assert.Equal("Bus1_Wheel1", car.nowwheel.Key);
        GDEDataManager.DataDictionary.TryGetCustom("Bus1", out car);
        Assert.Equal("Bus1_Paint3", car.nowpaint.Key);
    }

    [Fact]
    public void PlayShowsLevelSelectThatStartsUnlockedLevels()
    {
        // A locked bike's Play shakes its unlock buttons and opens no level select.
        Garage g = Open("click CarScroller DragTo 4\nclick PlayButton\nwait 0.1");
        Assert.False(LevelSelect.instance.inShow);
        // The shake leaves the coin unlock button off its normal scale just after the tap.
        Assert.NotEqual(Vector3.one, Host.Find("CoinUnlockButton").transform.localScale);
        // While the level select is hidden, tapping Level1 gives host output containing Error.
        Assert.Contains("Error", Host.Run("click Level1"));
        // After bike 1 is bought, Play stores Bus2 as the current bike and shows the level select,
        // and a second Play hides it.
        Host.Run("click CarScroller DragTo 1\nclick CoinUnlockButton\nclick PlayButton");
        Assert.Equal("Bus2", User().nowcar);
        Assert.True(LevelSelect.instance.inShow);
        Host.Run("click PlayButton");
        Assert.False(LevelSelect.instance.inShow);
        // Level 2 is locked, so its tap stays in Garage; Level 1 loads ingame and sets nowlevel to
        // 1.
        Host.Run("click PlayButton\nclick Level2\nwait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Host.Run("click Level1\nwait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, User().nowlevel);
    }

    [Fact]
    public void BackPopsWidgetThenGoesToCover()
    {
        // The shop opened over the level select is popped first, leaving LevelSelectPanel on top.
        Open("click PlayButton\nclick Coins\nclick BackButton");
        Assert.Equal("LevelSelectPanel", Top());
        // The next Back hides the level select; with nothing open, Back leaves for Cover after
        // about 2 s: still Garage at 1.9 s, Cover by 2.1.
        Host.Run("click BackButton\nwait 0.1");
        Assert.False(LevelSelect.instance.inShow);
        Host.Run("click BackButton\nwait 1.9");
        Assert.Equal("Garage", Application.loadedLevelName);
        Host.Run("wait 0.2");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void GiftCarClaimOpensFirstPurchasePanel()
    {
        // Claiming the last bike, index 7, opens FirstPurchasePanel.
        Open("click CarScroller DragTo 7\nclick ClaimButton");
        Assert.Equal("FirstPurchasePanel", Top());
    }

    [Fact]
    public void CoinsFollowMoneyAndToggleShop()
    {
        Open();
        User().money = 1234;
        // The counter shows a new money value within 0.6 s.
        Host.Run("wait 0.6");
        Assert.Equal("1234", P("CoinsText.Text.text"));
        TimeManager.scale = 0; // a counter shown while paused: a scaled wait already running would stall
        User().money = 42;
        Coins coins = Host.Find("Coins").GetComponent<Coins>();
        // Disabling and re-enabling the counter restarts it, and it must still show 42 within 0.6
        // s at time scale 0.
        coins.enabled = false;
        coins.enabled = true;
        Host.Run("wait 0.6");
        Assert.Equal("42", P("CoinsText.Text.text"));
        TimeManager.scale = 1;
        // Coins opens the shop with shopClose hidden, and a second tap closes it.
        Host.Run("click Coins\nwait 0.5");
        Assert.Equal("ShopPanle", Top());
        Assert.Equal("False", P("shopClose.UITween.isShow"));
        Host.Run("click Coins");
        Assert.Equal("none", Top());
        // ShopButton opens the shop over FirstPurchasePanel, and a second tap leaves that panel on
        // top.
        Host.Run("click CarScroller DragTo 3\nclick ClaimButton\nclick ShopButton");
        Assert.Equal("ShopPanle", Top());
        Host.Run("click ShopButton");
        Assert.Equal("FirstPurchasePanel", Top());
    }

    [Fact]
    public void FreashPageNoticeRedrawsAnUnlockedCar()
    {
        Garage g = Open("click CarScroller DragTo 7");
        // The lock must hide within 0.5 s once FreashPage is posted with the garage as sender for
        // a bike unlocked by hand.
        g.cars[7].isunlcok = true;
        NotificationCenter.DefaultCenter.PostNotification(g, "FreashPage");
        Host.Run("wait 0.5");
        Assert.Equal("False", P("CarLock.UITween.isShow"));
    }

    [Fact]
    public void TipWaitsForNoWidgetAndWidgetsLeaveWithTheirScene()
    {
        Host.Setup();
        PlayerPrefs.SetInt("RatemePlayedLevels", 3);
        // A shop opened before the tip's time keeps the tip away, and ShowGarageTip1 stays 0.
        Host.Run("scene Garage\nclick Coins\nwait 1.1");
        Assert.Null(Host.Find("Garege_Tip1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ShowGarageTip1"));
        // Reloading the scene must leave the widget stack empty, because the stub drops destroyed
        // widgets.
        Host.Run("scene Cover\nscene Garage");
        Assert.Equal(0, WidgetManager.Instance.nowStackSize);
        // Given the time, the tip then shows once; the next load shows none, with ShowGarageTip1
        // at 1.
        Host.Run("wait 3\nscene Cover\nscene Garage\nwait 1.1");
        Assert.NotNull(Host.Find("Garege_Tip1"));
        Host.Run("scene Cover\nscene Garage\nwait 1.1");
        Assert.Null(Host.Find("Garege_Tip1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));

        Host.Setup();
        // With only 2 played levels a fresh run shows no tip.
        PlayerPrefs.SetInt("RatemePlayedLevels", 2);
        Host.Run("scene Garage\nwait 1.1");
        Assert.Null(Host.Find("Garege_Tip1"));
    }

    [Fact]
    public void NoAdShowsAnOkOnlyWindow()
    {
        Garage g = Open("click CarScroller DragTo 2");
        // With no rewarded ad the bike stays locked, and the window offers only Yes, which closes
        // it.
        ZallalinSDK.adAvailable = false;
        Host.Run("wait 0.1\nclick WatchAdUnlockButton");
        Assert.False(g.cars[2].isunlcok);
        Assert.False(Host.Find("NoButton").activeSelf);
        Host.Run("click YesButton\nwait 0.1");
        Assert.Null(Host.Find("InfoWindow"));
    }
}
