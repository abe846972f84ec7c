// The host starts in Cover and runs a session through every scene without an error.
// Typed commands reach only what a user or the editor can.
using GameDataEditor;
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void StartsInCoverAndRunsEveryScene()
    {
        // Setup runs before any command, so the run starts from the host's initial state.
        Host.Setup();
        Assert.Equal("Cover", Host.Run("print Application.loadedLevelName").Trim());
        // Commands go one per line. The RightButton line ends in a "#" comment, and the run must
        // still report no error for it.
        string output = Host.Run("click SettingButton\nwait 1\nclick Sound\nscene Help\nwait 1\nclick BackButton\nwait 2.1\n"
            + "print Application.loadedLevelName\nscene Garage\nclick RightButton # a comment\nwait 1\nprint Garage.Garage.nowCar\n"
            + "scene ingame\naxis Vertical 1\nwait 2\nprint CarParkGameRule.CarParkGameRule.time");
        Assert.DoesNotContain("Error", output);
        // The scene printed after BackButton and the 2.1 s wait must be Cover.
        Assert.Contains("Cover\n", output);
        // Newlines on both sides make only a printed value of exactly 1 match, not a 1 inside a
        // longer number.
        Assert.Contains("\n1\n", output);
        Assert.True(CarParkGameRule.single.userCar.Speed > 0);
    }

    [Fact]
    public void TypedCommandsCallNoMethodThatOnlyAPurchaseReaches()
    {
        Host.Setup();
        string output = Host.Run("click Cover BuySucceeded\nclick FirstPurchaseSingleton GetFirstPurchaseReward\n"
            + "print FirstPurchaseSingleton.FirstPurchaseSingleton.GetFirstPurchaseReward\nscene Garage\nwait 1.1\n"
            + "click CarScroller DragTo 7\nclick ClaimButton\nwait 0.1\nclick MapItem BuySucceeded\nclick FirstPurchasePanel CarReward 7\nwait 2");
        // Splitting on "Error:" gives one more piece than there are matches, so 6 pieces mean
        // exactly 5 errors were reported.
        Assert.Equal(5, output.Split("Error:").Length - 1);
        // Money stays at the 5000 the level tests also start from, so no typed command paid out.
        Assert.Equal(5000, Main.Sington().GetUserData().money);
        GDECarData car;
        GDESceneDataData map;
        Main.Sington().GetGameDate().TryGetCustom("Bus8", out car);
        Main.Sington().GetGameDate().TryGetCustom("Map2", out map);
        Assert.False(car.isunlcok || map.isunlcok);
        // GetInt gives 0 for a missing key, so a zero sum shows that neither the unlock flag nor
        // the reward flag was written as a positive value.
        Assert.Equal(0, PlayerPrefs.GetInt(ModeInfo.GetSington().FreeModeIsUnLock) + PlayerPrefs.GetInt("FirstPurchaseReward"));
    }
}
