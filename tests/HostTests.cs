// Issue 2: the host starts in Cover and runs a session through every scene without an error.
using Xunit;

public class HostTests
{
    [Fact]
    public void StartsInCoverAndRunsEveryScene()
    {
        Host.Setup();
        Assert.Equal("Cover", Host.Run("print Application.loadedLevelName").Trim());
        string output = Host.Run("click SettingButton\nwait 1\nclick Sound\nscene Help\nwait 1\nclick BackButton\nwait 2.1\n"
            + "print Application.loadedLevelName\nscene Garage\nclick Garage OnRight # a comment\nwait 1\nprint Garage.Garage.nowCar\n"
            + "scene ingame\naxis Vertical 1\nwait 2\nprint CarParkGameRule.CarParkGameRule.time");
        Assert.DoesNotContain("Error", output);
        Assert.Contains("Cover\n", output);
        Assert.Contains("\n1\n", output);
        Assert.True(CarParkGameRule.single.userCar.Speed > 0);
    }
}
