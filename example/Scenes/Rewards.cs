// The daily bonus prefabs DailyPanel and DailyBonusCanvas, and the reward pieces other scenes hold: the Cover's
// DailyButton, the free mode's Flyreward, the win panel's WinRewards and the panels' RewardResponses.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Both keys use the same builder, so the daily canvas and the daily panel come out identical.
    /// </summary>
    public static void RegisterRewards()
    {
        EngineLoop.AddPrefab("DailyBonusCanvas", BuildDaily);
        EngineLoop.AddPrefab("DailyPanel", BuildDaily);
    }

    // Seven days of 1000..7000 coins; the ad's extra reward gives the day's coins again.
    static void BuildDaily(GameObject root)
    {
        DailyBonusControl daily = Add<DailyBonusControl>(root);
        daily.dayList = new System.Collections.Generic.List<OneDayItem>();
        // Must run before the day loop: it creates the "DailyRewards" child, which
        // GetComponentInChildren(true) then fetches even when inactive, and every day's events
        // target it.
        AddRewardResponses(root, false);
        RewardResponses rewards = root.GetComponentInChildren<RewardResponses>(true);
        ScrollRect scroll = Add<ScrollRect>(Obj("DayScroll", root.transform));
        RectTransform layout = (RectTransform)Obj("DayLayout", scroll.transform).transform;
        scroll.content = layout;
        HorizontalLayoutGroup group = Add<HorizontalLayoutGroup>(layout.gameObject);
        group.padding.left = 20;
        // Day i+1 pays 1000 * (i + 1) coins: day 1 pays 1000 and day 7 pays 7000. The normal and
        // the ad event pass the same amount.
        for (int i = 0; i < 7; i++)
        {
            string day = "Day" + (i + 1);
            CoinItem item = Add<CoinItem>(Obj(day, layout));
            ((RectTransform)item.transform).anchoredPosition = new Vector2(20 + 160 * i, 0);
            item.dayText = Txt(day + "Text", item.transform, "DAY " + (i + 1));
            item.todayText = Txt(day + "Today", item.transform);
            item.nomalRewardShow = Obj(day + "Reward", item.transform);
            item.ADRewardShow = Obj(day + "Ad", item.transform);
            item.hasGotRewardShow = Obj(day + "Got", item.transform);
            item.nomalRewardAnim = Add<GetRewardAnim>(Obj(day + "Anim", item.transform));
            item.nomalRewardAnim.gameObject.SetActive(false);
            item.sound = Resources.Load<AudioClip>("Sounds/GetReward");
            item.todayReward = new UnityEngine.Events.UnityEvent();
            item.todayReward.AddPersistentListener(rewards, "CoinReward", 1000 * (i + 1));
            item.watchADsReward = new UnityEngine.Events.UnityEvent();
            item.watchADsReward.AddPersistentListener(rewards, "CoinReward", 1000 * (i + 1));
            daily.dayList.Add(item);
        }
        // DayLayoutMove gets the layout, its group and the DailyBonusControl, so it can scroll the
        // day row itself.
        DayLayoutMove move = Add<DayLayoutMove>(root);
        move.LayoutRoot = layout;
        move.dailyBonusControl = daily;
        move.horizontalLayoutGroup = group;
        move.offset_XX = move.showNumber / 2 * 160;    // the chosen day in the window's middle cell
        daily.getRewardButton = Btn("DailyClaimButton", root.transform);
        daily.watchAdToGetMoreReward = AdItem("DailyAdButton", root.transform);
        Group("DailyTip", root.transform, false);
    }

    static RewardWatchAdButtonItem AdItem(string name, Transform parent)
    {
        // The click calls OnClickWatchVideo on the item that sits on the button's own object.
        Button button = Btn(name, parent);
        RewardWatchAdButtonItem item = Add<RewardWatchAdButtonItem>(button.gameObject);
        button.onClick.AddPersistentListener(item, "OnClickWatchVideo");
        return item;
    }

    // A WatchAdGetReward on TARGET's object whose button's watched ad calls METHOD(ARG) on TARGET.
    static void AdReward(string name, Component target, string method, object arg)
    {
        // Each call adds another WatchAdGetReward to the target's object, with its button as a
        // child of the target.
        WatchAdGetReward ad = Add<WatchAdGetReward>(target.gameObject);
        ad.watchAdButton = AdItem(name, target.transform);
        ad.OnReward.AddPersistentListener(target, method, arg);
    }

    // The Cover's daily button, with the game's test helper DailyBonusExample and its two buttons.
    public static GameObject AddDailyClick(Transform parent)
    {
        Button button = Btn("DailyButton", parent);
        button.onClick.AddPersistentListener(Add<DailyClick>(button.gameObject), "dailyClick");
        DailyBonusExample example = Add<DailyBonusExample>(button.gameObject);
        example.d = 1;
        Btn("DailyTestOpenButton", parent, example, "OnOpen");
        Btn("DailyTestDayLaterButton", parent, example, "OneDayLater");
        return button.gameObject;
    }

    // The coin rewards of a panel: in the shop an ad gives 4000 free coins, in the daily panel it doubles the shown reward.
    public static void AddRewardResponses(GameObject panel, bool shop = true)
    {
        // The prefix keeps the shop's and the daily panel's object names apart.
        string n = shop ? "Shop" : "Daily";
        RewardResponses r = Add<RewardResponses>(Obj(n + "Rewards", panel.transform));
        r.cashAnim = Obj(n + "CashAnim", r.transform);
        Add<GetRewardAnim>(r.cashAnim);
        r.cashAnimText = Txt(n + "CashAnimText", r.cashAnim.transform);
        r.cashAnim.SetActive(false);
        // The daily text starts at "1000", day 1's amount; the shop's starts at "0".
        r.TargetText = Txt(n + "RewardText", r.transform, shop ? "0" : "1000");
        r.TargetTotalText = Txt(n + "TotalText", r.transform, "0");
        r.TargetMultiText = Txt(n + "MultiText", r.transform, "x2");
        // The argument passed is an int (4000) for the shop but a float (1f) for the daily panel.
        if (shop)
            AdReward("FreeCoinsButton", r, "CoinRewardWithAnim_4000Cash", 4000);
        else
            AdReward("DoubleRewardButton", r, "CoinRewardWithAnim", 1f);
    }

    // Free mode's fly reward: the ad button picks one of FlyRewardsDemo's rewards, announced in the dialog.
    public static GameObject BuildFlyreward(Transform parent)
    {
        GameObject fly = Obj("Flyreward", parent);
        FlyRewards rewards = Add<FlyRewards>(fly);
        FlyRewardsDemo demo = Add<FlyRewardsDemo>(fly);
        demo.FlyRewardsAciton = rewards;
        // The out parameters write each reward's text field on FlyRewardsDemo directly.
        demo.moneyRewarAnim = RewardAnim("Money", fly.transform, out demo.moneyRewardText);
        demo.goldRewarAnim = RewardAnim("Gold", fly.transform, out demo.goldRewardText);
        demo.hpRewarAnim = RewardAnim("Hp", fly.transform, out demo.hpRewardText);
        demo.oilRewarAnim = RewardAnim("Oil", fly.transform, out demo.oilRewardText);

        DialogPanel dialog = Add<DialogPanel>(Obj("FlyRewardDialog", fly.transform));
        dialog.infoText = Txt("FlyRewardInfo", dialog.transform);
        dialog.okText = Txt("FlyRewardOkText", Btn("FlyRewardOkButton", dialog.transform, dialog, "OnClickOk").transform, "OK");
        dialog.cancelButton = Btn("FlyRewardCancelButton", dialog.transform, dialog, "OnClickCancel").gameObject;
        dialog.cancelText = Txt("FlyRewardCancelText", dialog.cancelButton.transform, "Cancel");
        // The dialog starts hidden; ShowInfo activates it.
        dialog.gameObject.SetActive(false);
        Add<FlyRewardControl>(fly).dialogPanel_FlyReward = dialog;

        Button button = Btn("FlyRewardButton", fly.transform);
        WatchAdWitchTwoStates_FlyReward ad = Add<WatchAdWitchTwoStates_FlyReward>(button.gameObject);
        button.onClick.AddPersistentListener(ad, "OnClickWatchVideo");
        ad.availableObject = Obj("FlyRewardAvailable", button.transform);
        ad.noAvailableObject = Obj("FlyRewardNoAd", button.transform);
        ad.OnReward.AddPersistentListener(rewards, "GetRandomAction");
        // Traced through ShowInfo: the text is "No Ad Available", OK runs nothing, onlyOk true
        // hides Cancel, and the null labels keep the texts "OK" and "Cancel".
        ad.onNoAvailable.AddPersistentListener(dialog, "ShowInfo", "No Ad Available", null, true, null, null, null);
        return fly;
    }

    static GetRewardAnim RewardAnim(string name, Transform parent, out Text text)
    {
        GetRewardAnim anim = Add<GetRewardAnim>(Obj(name + "RewardAnim", parent));
        text = Txt(name + "RewardText", anim.transform);
        // Hidden until PlayAnim activates it; OnEnable then plays the grow-in.
        anim.gameObject.SetActive(false);
        return anim;
    }

    // The win panel's WinRewards: counts the win's time bonus and total up; ads double the bonus, add 2000 or give 500.
    public static void AddWinRewards(GameObject winPanel)
    {
        // The true argument includes texts on inactive objects, which matters because the win
        // groups are created with false.
        Text[] texts = winPanel.GetComponentsInChildren<Text>(true);
        RewardResponsesForwin r = Add<RewardResponsesForwin>(Obj("WinRewards", winPanel.transform));
        r.timeText = texts.First(t => t.name == "TimeBonus");
        r.totalText = texts.First(t => t.name == "TotalBonus");
        r.FlyText = Txt("WinFlyText", r.transform);
        Add<GetRewardAnim>(r.FlyText.gameObject);
        r.MoneyImage = Group("WinMoneyImage", r.transform, false);
        // All three ads sit on the WinRewards object, one WatchAdGetReward per button, each
        // calling a different method and argument.
        AdReward("WinDoubleButton", r, "CoinRewardWithAnim", 1f);
        AdReward("WinBonusButton", r, "CoinRewardWithCountAnim", 2000);
        AdReward("WinCoinsButton", r, "CoinReward", 500);
    }
}
