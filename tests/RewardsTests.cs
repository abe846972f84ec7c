// Free mode's fuel and fly rewards, the reward panels, and the daily bonus.
using System;
using System.Collections.Generic;
using eeGames.Widget;
using UnityEngine;
using Xunit;

public class RewardsTests
{
    /// <summary>
    /// Runs a print command on a dotted object path and trims the output, so the checks compare
    /// printed values as text, such as "True" for activeSelf.
    /// </summary>
    static string P(string path) { return Host.Run("print " + path).Trim(); }
    static int Money() { return Main.Sington().GetUserData().money; }
    /// <summary>
    /// Looks up whichever daily panel widget is open at that moment, so callers use it only after
    /// the panel has been reopened.
    /// </summary>
    static DailyBonusControl Daily() { return WidgetManager.Instance.GetWidget(WidgetName.DailyPanel).GetComponent<DailyBonusControl>(); }
    static CarParkGameRule Rule() { return Host.Find("CarParkGameRule").GetComponent<CarParkGameRule>(); }
    static int Today { get { return DateTime.Now.DayOfYear; } }
    /// <summary>
    /// Both are day-of-year numbers, the form the tests store under "NowDay" and
    /// "oldDailyDayNumber"; on the first of January, Yesterday gives 365 or 366, not 0.
    /// </summary>
    static int Yesterday { get { return DateTime.Now.AddDays(-1).DayOfYear; } }

    // Closes and reopens the daily panel (its Start not run yet) with today claimed on the stored day and streak given.
    static DailyBonusControl Reopen(int lastDay, int dayNumber)
    {
        Host.Run("wait 0.1");
        // The three keys are written before the panel is reopened, so the fresh panel reads them
        // when it starts.
        PlayerPrefs.SetInt("HasGotReward", 1);
        PlayerPrefs.SetInt("NowDay", lastDay);
        PlayerPrefs.SetInt("DayNumber", dayNumber);
        // The first click closes the panel that Setup opened (see the first test), and the second
        // builds a new one.
        Host.Run("click DailyButton\nclick DailyButton");
        return Daily();
    }

    static void FreeMode()
    {
        Host.Setup();
        // The flag is set before the in-game scene loads; without it, the same scene shows no
        // Flyreward (see the fuel test).
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Host.Run("scene ingame\nwait 1");
    }

    [Fact]
    public void DailyOpensOnFirstStartOfADayAndButtonToggles()
    {
        // Setup itself opens the panel; one click closes it, and reloading Cover on the same day
        // leaves it closed.
        Host.Setup();
        Assert.NotNull(WidgetManager.Instance.GetWidget(WidgetName.DailyPanel));
        Host.Run("click DailyButton\nwait 0.1");
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.DailyPanel));
        Host.Run("scene Cover\nwait 0.1");
        Assert.Null(WidgetManager.Instance.GetWidget(WidgetName.DailyPanel));
        // Dating the last opening to yesterday makes the next Cover load open the panel and store
        // today's day number.
        PlayerPrefs.SetInt("oldDailyDayNumber", Yesterday);
        Host.Run("scene Cover\nwait 0.1");
        Assert.NotNull(Host.Find("DailyPanel"));
        Assert.Equal(Today, PlayerPrefs.GetInt("oldDailyDayNumber"));
    }

    [Fact]
    public void ClaimGivesTodaysCoinsAfterAnimationOnce()
    {
        Host.Setup();
        // The claim is dated yesterday with streak position 2, so today moves on to position 3,
        // the cell named Day4, and Day1 to Day3 show as got.
        Reopen(Yesterday, 2);
        Host.Run("wait 0.1\nclick DailyClaimButton\nwait 1.1");
        Assert.Equal(1 + "|0|" + Today, PlayerPrefs.GetInt("HasGotReward") + "|" + PlayerPrefs.GetInt("HasGotADsReward") + "|" + PlayerPrefs.GetInt("NowDay"));
        Assert.Equal(1, Host.Find("Day4").GetComponent<AudioSource>().playCount);
        Assert.Equal("True|True|False|TODAY|True", P("Day3Got.activeSelf") + "|" + P("Day1Got.activeSelf") + "|" + P("Day4Got.activeSelf") + "|" + P("Day4Today.Text.text") + "|" + P("Day4Ad.activeSelf"));
        Assert.Equal(Vector3.zero, Host.Find("DailyClaimButton").transform.localScale);
        Assert.Equal(Vector3.one, Host.Find("DailyAdButton").transform.localScale);
        // From a starting balance of 5000, the 4000 coins land between 1.9 and 2.1 s after the
        // claim, once the animation has run.
        Host.Run("wait 0.8");
        Assert.Equal(5000, Money());
        Host.Run("wait 0.2");
        Assert.Equal(9000, Money());
        // A second click on the claim button pays nothing, and the balance stays at 9000.
        Host.Run("wait 1.2\nclick DailyClaimButton\nwait 2.2");
        Assert.Equal("4000", P("DailyTotalText.Text.text"));
        Assert.Equal(9000, Money());
    }

    [Fact]
    public void WatchedAdGivesExtraRewardAndShowsTipElseNoAdWindow()
    {
        Host.Setup();
        string output = Host.Run("wait 0.1\nclick DailyClaimButton\nwait 1.2\nclick DailyAdButton\nwait 2.2");
        Assert.DoesNotContain("NullReferenceException", output);
        // The claim and the ad together take 5000 to 7000; the second half shows that the claim
        // alone gives 6000, so the ad adds 1000.
        Assert.Equal(7000, Money());
        Assert.Equal(1, PlayerPrefs.GetInt("HasGotADsReward"));
        Assert.True(Host.Find("DailyTip").activeSelf);
        Assert.Equal(Vector3.zero, Host.Find("DailyAdButton").transform.localScale);
        Assert.True(Host.Find("Day1Got").activeSelf);

        Host.Setup();
        // With no ad, the ad button only opens the info window, and the balance keeps the claim's
        // 1000.
        ZallalinSDK.adAvailable = false;
        Host.Run("wait 0.1\nclick DailyClaimButton\nwait 2.2\nclick DailyAdButton\nwait 0.1");
        Assert.Equal(6000, Money());
        Assert.StartsWith("No Ad Available", P("InfoWindow.InfoWindowsCtrl.info.text"));
    }

    [Theory]
    [InlineData(1, 2, DailyBonusControl.loopType.restart, 3)]
    [InlineData(2, 2, DailyBonusControl.loopType.restart, 0)]
    [InlineData(1, 6, DailyBonusControl.loopType.restart, 0)]
    [InlineData(1, 6, DailyBonusControl.loopType.continueLastDay, 6)]
    [InlineData(0, 4, DailyBonusControl.loopType.restart, 4)]
    public void StreakMovesOnAfterConsecutiveDayElseRestarts(int daysAgo, int pos, DailyBonusControl.loopType loop, int expected)
    {
        Host.Setup();
        // The loop type is set before the wait, while the panel has not started. Yesterday at 2
        // moves to 3; two days ago resets to 0; yesterday at the last position 6 restarts at 0 or
        // stays at 6 with continueLastDay; a claim made today keeps position 4 and HasGotReward at
        // 1.
        Reopen(DateTime.Now.AddDays(-daysAgo).DayOfYear, pos).dayLoop = loop;
        Host.Run("wait 0.1");
        Assert.Equal(expected, PlayerPrefs.GetInt("DayNumber"));
        Assert.Equal(daysAgo == 0 ? 1 : 0, PlayerPrefs.GetInt("HasGotReward"));
    }

    [Theory]
    [InlineData(0, 5, 0f, true)]
    [InlineData(5, 5, -480f, true)]
    [InlineData(5, 7, 0f, false)]
    public void DayStripMovesTodayIntoViewOrStopsDragging(int pos, int showNumber, float x, bool drag)
    {
        Host.Setup();
        // Today is claimed, so only the strip's position changes, and it is read after 1.5 s.
        Reopen(Today, pos).GetComponent<DayLayoutMove>().showNumber = showNumber;
        Host.Run("wait 1.5");
        // Position 0 fits the window, so the strip stays at 0; position 5 with a five-cell window
        // shifts it three 160-wide cells (-480); a seven-cell window holds all seven days, so
        // dragging is turned off.
        Assert.Equal(x, ((RectTransform)Host.Find("DayLayout").transform).anchoredPosition.x, 3);
        Assert.Equal(drag, Host.Find("DayScroll").GetComponent<UnityEngine.UI.ScrollRect>().enabled);
        // Today's cell lies in the strip's window of showNumber cells, 160 wide.
        Assert.InRange(x + ((RectTransform)Daily().dayList[pos].transform).anchoredPosition.x, 0, showNumber * 160 - 1);
    }

    [Fact]
    public void ExampleHelpersCountANewDayOpenTheCanvasAndFindDays()
    {
        Host.Setup();
        // The test-day-later button dates the claim back a day, so the reopened panel counts a new
        // day: position 1, the Day2 cell.
        Host.Run("wait 0.1\nclick DailyClaimButton\nwait 1.2\nclick DailyTestDayLaterButton\nclick DailyButton\nclick DailyButton\nwait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("DayNumber"));
        Assert.Equal("TODAY", P("Day2Today.Text.text"));
        // A second opening on the same new day counts it once, and the claim pays that day.
        Host.Run("click DailyButton\nclick DailyButton\nwait 1.1");
        Assert.Equal(1, PlayerPrefs.GetInt("DayNumber"));
        int money = Money();
        Host.Run("click DailyClaimButton\nwait 2.2");
        // Day rewards grow by 1000 a cell: the Day2 claim pays 2000, and the later Day3 claim pays
        // 3000, giving money + 5000.
        Assert.Equal(money + 2000, Money());
        // The helper's next tap dates the claim to yesterday again, so the streak goes on to day 3.
        Host.Run("click DailyTestDayLaterButton\nclick DailyButton\nclick DailyButton\nwait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("DayNumber"));
        Assert.Equal("TODAY", P("Day3Today.Text.text"));
        Host.Run("click DailyClaimButton\nwait 2.2");
        Assert.Equal(money + 5000, Money());
        Assert.Equal(System.DateTime.Now.DayOfYear, PlayerPrefs.GetInt("NowDay"));
        Host.Run("click DailyTestOpenButton\nwait 0.1");
        Assert.NotNull(Host.Find("DailyBonusCanvas"));
        // Emptying dayList and running SearchDays refills it from the panel with all seven day
        // cells.
        Daily().dayList.Clear();
        Host.Run("click DailyPanel SearchDays");
        Assert.Equal(7, Daily().dayList.Count);
    }

    [Fact]
    public void FreeModeShowsFlyRewardAndFuelBarFollowsTime()
    {
        FreeMode();
        Assert.True(Host.Find("Flyreward").activeSelf && Host.Find("FreeModeUi").activeSelf);
        Host.Run("wait 5");
        // The front bar tracks time / MaxTime within 0.02, while the back bar trails above it by
        // at least 0.005 as fuel burns.
        float fill = Rule().time / Rule().MaxTime, front = Host.Find("OilFill1").GetComponent<UnityEngine.UI.Image>().fillAmount;
        Assert.InRange(front, fill, fill + 0.02f);
        Assert.InRange(Host.Find("OilFill2").GetComponent<UnityEngine.UI.Image>().fillAmount, front + 0.005f, 0.99f);
        // A plain setup without the free-mode flag hides the fly reward.
        Host.Setup();
        Host.Run("scene ingame\nwait 1");
        Assert.False(Host.Find("Flyreward").activeSelf);
    }

    [Fact]
    public void FlyRewardAdPicksRewardAndOkAddsCoinsAfterAnimation()
    {
        FreeMode();
        Assert.True(Host.Find("FlyRewardAvailable").activeSelf);
        Host.Run("click FlyRewardButton");
        string info = P("FlyRewardInfo.Text.text");
        Assert.Matches("You got <color=green>(2000|4000|6000)</color> coins\\.|You got <color=green>(60|100)</color> % Gas\\.", info);
        // Forcing the 4000-coin case after the ad makes the payout fixed; the coins arrive between
        // 5.9 and 6.1 s after OK.
        Host.Find("Flyreward").GetComponent<FlyRewardsDemo>().AddMoney(4000);
        Host.Run("click FlyRewardOkButton\nwait 5.9");
        Assert.Equal(5000, Money());
        Host.Run("wait 0.2");
        Assert.Equal(9000, Money());
        Assert.False(Host.Find("FlyRewardDialog").activeSelf || Host.Find("MoneyRewardAnim").activeSelf);

        ZallalinSDK.adAvailable = false;
        // With no ad, the button shows the no-ad view and text instead of picking a reward.
        Host.Run("wait 0.1\nclick FlyRewardButton");
        Assert.True(Host.Find("FlyRewardNoAd").activeSelf);
        Assert.Equal("No Ad Available", P("FlyRewardInfo.Text.text"));
    }

    [Fact]
    public void FlyRewardsFollowTheirWeights()
    {
        FreeMode();
        FlyRewards rewards = Host.Find("Flyreward").GetComponent<FlyRewards>();
        var count = new Dictionary<string, int>();
        // Out of 4000 draws, the bounds center on 1600 (40 %) for 2000 coins and 200 (5 %) for
        // full gas, and all five outcomes appear.
        for (int i = 0; i < 4000; i++)
        {
            rewards.GetRandomAction();
            string info = Host.Find("FlyRewardInfo").GetComponent<UnityEngine.UI.Text>().text;
            count[info] = count.GetValueOrDefault(info) + 1;
        }
        Assert.Equal(5, count.Count);
        Assert.InRange(count["You got <color=green>2000</color> coins."], 1450, 1750);
        Assert.InRange(count["You got <color=green>100</color> % Gas."], 120, 280);
    }

    // The gas comes 6 s after OK, with 20 s left 5 s before: 60 % of 120 s adds 72 s, 100 % fills the tank.
    [Theory]
    [InlineData(60, 87f)]
    [InlineData(100, 120f)]
    public void GasRewardAddsItsShareOfTheTank(int pesent, float expected)
    {
        FreeMode();
        Host.Find("Flyreward").GetComponent<FlyRewardsDemo>().GasReward(pesent);
        Host.Run("click FlyRewardOkButton\nwait 1.1");
        // Fuel is set 1.1 s after OK, so the gas lands about 4.9 s later: 20 - 4.9 + 72 ≈ 87, or a
        // full tank of 120.
        Rule().time = 20;
        Host.Run("wait 5");
        // The lower margin of 0.5 s allows for fuel burnt between the payout and the check.
        Assert.InRange(Rule().time, expected - 0.5f, expected + 0.1f);
    }

    [Fact]
    public void QuitFreeModeClosesPauseThenPaysWin()
    {
        FreeMode();
        // The win panel appears between 0.9 and 1.1 s after quitting, once the pause panel has
        // closed; 5000 + 15000 time bonus gives 20000.
        Host.Run("click PauseButton\nwait 1\nclick QuitFreeModeButton\nwait 0.9");
        Assert.False(Host.Find("win").activeSelf);
        Host.Run("wait 0.2");
        Assert.False(Host.Find("Pause").activeSelf);
        Assert.True(Host.Find("win").activeSelf);
        Assert.Equal(20000, Money());
        Assert.Equal("15000", P("TimeBonus.Text.text"));
    }

    [Fact]
    public void WinRewardsCountUpThenClose()
    {
        FreeMode();
        // The coins button adds 500 at once, 20000 → 20500.
        Host.Run("click QuitFreeModeButton\nwait 1\nclick WinCoinsButton");
        Assert.Equal(20500, Money());
        // The bonus button adds 2000 after its count-up, lifting both bonus texts from 15000 to
        // 17000. The panel then closes and the game stays paused at timeScale 0.
        Host.Run("click WinBonusButton\nwait 2.2");
        Assert.Equal(22500, Money());
        Assert.Equal("17000|17000", P("TimeBonus.Text.text") + "|" + P("TotalBonus.Text.text"));
        Assert.False(Host.Find("WinRewards").activeSelf);
        Assert.Equal(0, Time.timeScale);

        FreeMode();
        // Doubling pays the 15000 time bonus twice, so 5000 + 30000 gives 35000.
        Host.Run("click QuitFreeModeButton\nwait 1\nclick WinDoubleButton\nwait 1.2");
        Assert.Equal(35000, Money());
        Assert.Equal("30000|30000", P("TimeBonus.Text.text") + "|" + P("TotalBonus.Text.text"));
        Assert.False(Host.Find("WinRewards").activeSelf);
    }

    [Fact]
    public void PanelAdsDoubleTheRewardOrGiveFreeCoins()
    {
        Host.Setup();
        // The daily panel's double button adds 1000 at once, 5000 → 6000, and then hides itself.
        Host.Run("wait 0.1\nclick DoubleRewardButton");
        Assert.Equal(6000, Money());
        Host.Run("wait 2.2");
        Assert.Equal("2000|1000|x4|False", P("DailyRewardText.Text.text") + "|" + P("DailyTotalText.Text.text") + "|" + P("DailyMultiText.Text.text") + "|" + P("DoubleRewardButton.activeSelf"));

        // The shop's free-coins button adds 4000, 6000 → 10000, and then shrinks its reward panel
        // to zero scale.
        Host.Run("scene Garage\nwait 1.5\nclick Coins\nwait 0.5\nclick FreeCoinsButton\nwait 2.2");
        Assert.Equal(10000, Money());
        Assert.Equal("4000|4000", P("ShopRewardText.Text.text") + "|" + P("ShopTotalText.Text.text"));
        Assert.Equal(Vector3.zero, Host.Find("ShopRewards").transform.localScale);
    }
}
