// The first-purchase offer button, panel, pages, purchases, reward tip and editor helpers.
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FirstPurchaseTests
{
    /// <summary>
    /// Played levels default to 3, the count the offer button needs; the Garage scene is loaded and
    /// given 1 s before the extra commands run.
    /// </summary>
    static void Open(int playedLevels = 3, string then = "")
    {
        Host.Setup();
        PlayerPrefs.SetInt("RatemePlayedLevels", playedLevels);
        Host.Run("scene Garage\nwait 1\n" + then);
    }

    /// <summary>
    /// Car and map data are read from the shared game data, so changes made by purchases show up in
    /// the returned objects.
    /// </summary>
    static GDECarData Car(string key) { GDECarData c; Main.Sington().GetGameDate().TryGetCustom(key, out c); return c; }
    static GDESceneDataData Map(string key) { GDESceneDataData m; Main.Sington().GetGameDate().TryGetCustom(key, out m); return m; }
    static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Items show their state through children such as BuyButton, Special, mask and ItemAnim.
    /// </summary>
    static bool Active(string item, string child) { return Host.Find(item).transform.Find(child).gameObject.activeSelf; }
    /// <summary>
    /// The stub's GetWidget gives null when no widget of that name is on the stack, so asserts use
    /// null to mean the panel is closed.
    /// </summary>
    static Widget Open(WidgetName name) { return WidgetManager.Instance.GetWidget(name); }
    static int Money { get { return Main.Sington().GetUserData().money; } }

    [Fact]
    public void OfferButtonShowsAfterThreeLevelsUntilRewarded()
    {
        Open();
        Assert.True(Host.Find("FirstPurchaseButton").activeSelf);
        // FirstPurchaseReward at 1 must hide the button as soon as CheckAllButtonState runs; with
        // only 2 played levels the button never shows.
        PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        FirstPurchaseCheckButton.CheckAllButtonState();
        Assert.False(Host.Find("FirstPurchaseButton").activeSelf);
        Open(2);
        Assert.False(Host.Find("FirstPurchaseButton").activeSelf);
    }

    [Fact]
    public void OfferButtonGarageTipAndTopBarTogglePanel()
    {
        Open(3, "click FirstPurchaseButton\nwait 0.1");
        Assert.NotNull(Open(WidgetName.FirstPurchasePanel));
        // The offer button toggles the panel: the second tap destroys it.
        Host.Run("click FirstPurchaseButton\nwait 0.1");
        Assert.Null(Host.Find("FirstPurchasePanel"));
        // After a pause the garage tip must open the panel and remove itself, and the top bar's
        // handler must close the panel again.
        Host.Run("wait 0.5\nclick GarageTipButton\nwait 0.1");
        Assert.NotNull(Open(WidgetName.FirstPurchasePanel));
        Assert.Null(Host.Find("Garege_Tip1"));
        Get<TopBarW>("TopBar").OnFirstPuechaseClick();
        Host.Run("wait 0.1");
        Assert.Null(Open(WidgetName.FirstPurchasePanel));
    }

    [Fact]
    public void ArrowsPageWithinBoundsAndColour()
    {
        Open(3, "click FirstPurchaseButton\nwait 0.1");
        Assert.Equal(Color.black, Get<Image>("LeftArrow").color);
        // Left at page 0 does nothing; three right taps stop at page 2, the last, which moves the
        // pages left by twice pageWidth.
        Host.Run("click LeftArrow\nclick RightArrow\nclick RightArrow\nclick RightArrow\nwait 0.1");
        SelectType1 pages = Get<SelectType1>("Pages");
        Assert.Equal(2, pages.nowPage);
        Assert.Equal(-2 * pages.pageWidth, pages.transform.localPosition.x);
        // The arrow at a bound turns black and the other white.
        Assert.Equal(Color.black, Get<Image>("RightArrow").color);
        Assert.Equal(Color.white, Get<Image>("LeftArrow").color);
        // Three left taps from page 2 stop at page 0.
        Host.Run("click LeftArrow\nclick LeftArrow\nclick LeftArrow");
        Assert.Equal(0, pages.nowPage);
        Assert.Equal(Color.black, Get<Image>("LeftArrow").color);
    }

    [Fact]
    public void UnpaidPurchaseChangesNothingPaidOneGrantsAndGreysOut()
    {
        Open();
        int money = Money;
        // The stub bills unpaid, so Bus2 stays locked, money is unchanged and no reward tip
        // appears even after 2 s.
        Assert.Contains("not paid", Host.Run("click FirstPurchaseButton\nwait 0.1\nclick CarItem\nwait 2"));
        Assert.False(Car("Bus2").isunlcok);
        Assert.Equal(money, Money);
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));

        // The completed car offer unlocks Bus2 and adds 20000 coins; the item then hides its buy
        // button and Special badge, shows its mask and disables its Button.
        ZallalinSDK.TestCompletePurchase(Get<FirstPurchaseItem>("CarItem"), "FirstPurchase_Car");
        Assert.True(Car("Bus2").isunlcok);
        Assert.Equal(money + 20000, Money);
        Assert.False(Active("CarItem", "BuyButton") || Active("CarItem", "Special"));
        Assert.True(Active("CarItem", "mask"));
        Assert.False(Get<Button>("CarItem").enabled);
        // The map offer works the same way for Map2.
        ZallalinSDK.TestCompletePurchase(Get<FirstPurchaseItem>("MapItem"), "FirstPurchase_Map");
        Assert.True(Map("Map2").isunlcok);
        Assert.True(Active("MapItem", "mask"));
    }

    [Fact]
    public void FirstRewardTipGivesOnceThenOutletTipAndGreyOut()
    {
        // Tapping OutletItem starts the unpaid bill; the test then completes it directly.
        Open(3, "click FirstPurchaseButton\nwait 0.1\nclick OutletItem");
        int money = Money;
        ZallalinSDK.TestCompletePurchase(Get<FirstPurchaseItem>("OutletItem"), "FirstPurchase_Outlet");
        Host.Run("wait 1");
        // One second after the purchase the reward tip has not yet opened; it is open by 1.6 s,
        // when the reward button is tapped.
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
        // Two taps on the reward button pay once: money rises by 100000 in all, and Bus8 and Bus3
        // are unlocked.
        Host.Run("wait 0.6\nclick GetRewardButton\nclick GetRewardButton");
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
        Assert.Equal(money + 100000, Money);
        Assert.True(Car("Bus8").isunlcok && Car("Bus3").isunlcok);
        // The outlet tip waits until the reward tip is gone.
        Assert.Null(Open(WidgetName.OutletsTipPanel));

        // The outlet tip queued for after the reward tip shows the item's icon, then closes itself.
        Host.Run("wait 0.6");
        Assert.Equal("OutletIcon", ((ItemsTipW)Open(WidgetName.OutletsTipPanel)).icons[0].sprite.name);
        // The mask is kept from here because the asserts below read its scale, which goes from
        // zero to one over the next second.
        Transform mask = Host.Find("OutletItem").transform.Find("Mask");
        Host.Run("wait 1.1");
        Assert.Null(Open(WidgetName.OutletsTipPanel));
        // The outlet tip closes itself within 1.1 s; the item's animation starts about a second
        // after that.
        Assert.False(Active("OutletItem", "ItemAnim"));
        Host.Run("wait 1");
        Assert.True(Active("OutletItem", "ItemAnim"));
        Assert.False(Active("OutletItem", "BuyButton"));
        Assert.Equal(Vector3.zero, mask.localScale);
        Host.Run("wait 1");
        Assert.Equal(Vector3.one, mask.localScale);

        // A later car offer adds only its 20000, 120000 in all, and opens no second reward tip.
        ZallalinSDK.TestCompletePurchase(Get<FirstPurchaseItem>("CarItem"), "FirstPurchase_Car");
        Host.Run("wait 2");
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
        Assert.Equal(money + 120000, Money);
    }

    [Fact]
    public void FirstRewardNeedsAPurchaseAndItsAnimationPaysOnce()
    {
        Open();
        int money = Money;
        // Raising the billing event directly skips TestCompletePurchase, so the stub's purchase
        // count stays 0, and no reward tip must open.
        Unibiller.onPurchaseCompleteEvent(new PurchaseEvent("FirstPurchase_Car"));
        Host.Run("wait 1.5");
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
        // Calling the reward directly opens the tip; with its icons emptied the animation must
        // still finish, close the tip within 1.5 s and pay 100000 once.
        Get<FirstPurchaseSingleton>("FirstPurchaseSingleton").GetFirstPurchaseReward();
        Host.Run("wait 0.6");
        ((ItemsTipW)Open(WidgetName.FirstPurchaseTipPanel)).SetIcons(new Sprite[0]);
        Host.Run("wait 1.5");
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
        Assert.Equal(money + 100000, Money);
    }

    [Fact]
    public void OutletTipClosedEarlyRaisesOnHideOnce()
    {
        Open(3, "click FirstPurchaseButton\nwait 0.1");
        // With the reward already taken, the outlet purchase shows only the outlet tip.
        PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        ZallalinSDK.TestCompletePurchase(Get<FirstPurchaseItem>("OutletItem"), "FirstPurchase_Outlet");
        Host.Run("wait 0.6");
        int hides = 0;
        ((ItemsTipW)Open(WidgetName.OutletsTipPanel)).OnHide.AddListener(() => hides++);
        // Closing it early with OK must raise OnHide once, even with the wait outlasting the tip's
        // own 1.1 s close, and no reward tip may open.
        Host.Run("click OutletsOkButton\nwait 2");
        Assert.Equal(1, hides);
        Assert.Null(Open(WidgetName.FirstPurchaseTipPanel));
    }

    [Fact]
    public void PanelOpenedAfterUnlockShowsOwnedOffersGreyed()
    {
        Open();
        // Unlocking Bus2 before the panel opens must grey the car offer straight away, while the
        // map offer keeps its buy button.
        Car("Bus2").isunlcok = true;
        Host.Run("click FirstPurchaseButton\nwait 0.1");
        Assert.True(Active("CarItem", "mask"));
        Assert.False(Active("CarItem", "BuyButton"));
        Assert.True(Active("MapItem", "BuyButton"));
    }

    [Fact]
    public void EditorHelpersFillAndRefreshItems()
    {
        Open(3, "click FirstPurchaseButton\nwait 0.1");
        FirstPurchaseFill fill = Get<FirstPurchaseFill>("FirstPurchasePanel");
        fill.itemsPurchasePrice[1] = 5;
        fill.itemsPurchaseKey[2] = "Outlet2";
        // The host's click with a panel name and a method name runs that editor helper: collect
        // the cash buttons, fill infos from the price and key arrays, gather the items to check.
        Host.Run("click FirstPurchasePanel GetCashButtons\nclick FirstPurchasePanel FillInfos\nclick FirstPurchasePanel GetStateCheckItems");
        Assert.Equal(new[] { "CarItem", "MapItem", "OutletItem" }, fill.cashButtons.ConvertAll(b => b.name));
        // Price 5 is shown as "$5.00", and the map item takes its icon sprite MapIcon.
        Assert.Equal("$5.00", Get<FirstPurchaseItem>("MapItem").priceText.text);
        Assert.Equal("MapIcon", Get<FirstPurchaseItem>("MapItem").icon.sprite.name);
        Assert.Equal("Outlet2", Get<FirstPurchaseItem>("OutletItem").purchaseId);
        Assert.Equal(3, Get<FirstPurchaseControl>("FirstPurchasePanel").requireCheckItems.Count);

        Map("Map2").isunlcok = true;
        // Refreshing greys the map item once Map2 is unlocked, while the still-locked car keeps
        // its buy button.
        Get<FirstPurchaseItem>("MapItem").RefreshCarStateInPurchase();
        Get<FirstPurchaseItem>("CarItem").RefreshCarStateInPurchase();
        Assert.True(Active("MapItem", "mask"));
        Assert.False(Get<Button>("MapItem").enabled);
        Assert.True(Active("CarItem", "BuyButton"));
        Get<FirstPurchaseControl>("FirstPurchasePanel").CheckState();
        // CheckState then hides the Special badge of the owned map item.
        Assert.False(Active("MapItem", "Special"));

        // With one header entry removed, FillInfos reads past the list's end, and the host output
        // must report ArgumentOutOfRange.
        fill.headerInfo.RemoveAt(2);
        Assert.Contains("ArgumentOutOfRange", Host.Run("click FirstPurchasePanel FillInfos"));
    }
}
