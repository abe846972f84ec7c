// The title screen, help, play and free mode, and the shared game data.
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class CoverTests
{
    /// <summary>
    /// Runs the host's print command on a dotted path and trims the output, so asserts compare bare
    /// strings such as "0" or "False".
    /// </summary>
    static string P(string path) { return Host.Run("print " + path).Trim(); }
    /// <summary>
    /// The Cover component is the buyer object that the purchase test hands to the SDK stub.
    /// </summary>
    static Cover Cover() { return Host.Find("Cover").GetComponent<Cover>(); }

    [Fact]
    public void SoundAndMusicTogglesStoreVolumeShownOnReload()
    {
        Host.Setup();
        // Each toggle is tapped once from its on state, so both stored volumes drop to 0;
        // reloading Cover must read them back as both toggles off.
        Host.Run("click SettingButton\nwait 1\nclick Sound\nclick Music");
        Assert.Equal("0", P("PersistentAudioSettings.MixerVolume"));
        Assert.Equal("0", P("PersistentAudioSettings.MusicVolume"));
        Host.Run("scene Cover");
        Assert.Equal("False", P("Sound.Toggle.isOn"));
        Assert.Equal("False", P("Music.Toggle.isOn"));
        // A second Sound tap restores only the mixer volume to 1, which shows the two toggles
        // store separate settings.
        Host.Run("click SettingButton\nwait 1\nclick Sound");
        Assert.Equal("1", P("PersistentAudioSettings.MixerVolume"));
        Assert.Equal("0", P("PersistentAudioSettings.MusicVolume"));
    }

    [Fact]
    public void SettingShowsThenHidesAndCloseHides()
    {
        Host.Setup();
        // The group starts hidden before any tap.
        Assert.False(Host.Find("Setting").activeSelf);
        Host.Run("click SettingButton\nwait 1");
        Assert.True(Host.Find("Setting").activeSelf);
        // A shown group is found once by its name, so one tap tweens it once.
        Assert.Single((System.Collections.IList)typeof(UITween).GetMethod("Named", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { "Setting" }));
        // A second tap on the same button hides the group again, so the button toggles it.
        Host.Run("click SettingButton\nwait 1");
        Assert.False(Host.Find("Setting").activeSelf);
        // The close button must also clear isShow, so the next SettingButton tap shows the group
        // again instead of hiding it.
        Host.Run("click SettingButton\nwait 1\nclick CloseSettingButton\nwait 1");
        Assert.Equal("False", P("Setting.UITween.isShow"));
        Assert.False(Host.Find("Setting").activeSelf);
        Host.Run("click SettingButton\nwait 1");
        Assert.True(Host.Find("Setting").activeSelf);
    }

    [Fact]
    public void HelpLoadsAfterTwoSecondsShowsGroupAndGoesBack()
    {
        Host.Setup();
        // The waits straddle the 2-second delay: at 1.8 s Cover is still loaded, and by 2.1 s in
        // total Help is.
        Host.Run("click HelpButton\nwait 1.8");
        Assert.Equal("Cover", Application.loadedLevelName);
        Host.Run("wait 0.3");
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.True(Host.Find("Help").activeSelf);
        // Back uses the same delay, so 2.1 s is enough to land on Cover.
        Host.Run("click BackButton\nwait 2.1");
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void HelpChangeWaitsInRealTimeWhilePaused()
    {
        Host.Setup();
        // With TimeManager.scale at 0 the game is paused, yet the scene still changes within 2.1
        // s, so the help delay counts real time.
        TimeManager.scale = 0;
        Host.Run("click HelpButton\nwait 2.1");
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void FirstPlayStartsLevelOneLaterPlaysGoToGarage()
    {
        Host.Setup();
        // IsFreeMode and level 3 are preset so the first Play must override both: it loads ingame
        // at level 1 and clears IsFreeMode to 0.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Main.Sington().GetUserData().nowlevel = 3;
        Host.Run("click PlayButton\nwait 0.1");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode"));
        // A later Play goes to Garage instead, and the preset free-mode flag must not leave the
        // mode info in free mode.
        PlayerPrefs.SetInt("IsFreeMode", 1);
        Host.Run("scene Cover\nclick PlayButton\nwait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.False(ModeInfo.GetSington().IsInFreeMode());
    }

    [Fact]
    public void LockedFreeModeShowsPanelUnlockedEntersGarage()
    {
        Host.Setup();
        // While free mode is locked the tap keeps the Cover scene and opens the panel.
        Host.Run("click FreeModeButton\nwait 1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Host.Find("FreeModePanel").activeSelf);
        // FreeModeIsUnLock set to 1 unlocks the mode; the next tap loads Garage in free mode and
        // records HaveEnteredFreeMode as 1.
        PlayerPrefs.SetInt("FreeModeIsUnLock", 1);
        Host.Run("click FreeModeButton\nwait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.True(ModeInfo.GetSington().IsInFreeMode());
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
    }

    [Fact]
    public void PurchaseUnpaidStaysLockedSucceededUnlocks()
    {
        Host.Setup();
        Host.Run("click FreeModeButton\nwait 1");
        // The SDK stub logs "not paid" for every bill, so the host output must name FreeModeKey_6
        // and the mode must stay locked.
        Assert.Contains("FreeModeKey_6: not paid", Host.Run("click BuyFreeModeButton\nwait 1"));
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        Assert.True(Host.Find("FreeModeLockedImage").activeSelf);
        bool raised = false;
        // Subscribed only after the unpaid attempt, so only the completed purchase below can set
        // raised, and only with the same item key.
        Unibiller.onPurchaseCompleteEvent += e => raised = e.itemKey == "FreeModeKey_6";
        // The stub calls BuySucceeded on the Cover component and then raises the billing event.
        ZallalinSDK.TestCompletePurchase(Cover(), "FreeModeKey_6");
        Host.Run("wait 1");
        Assert.True(raised);
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        AssertFreeModeShownUnlocked();
    }

    // The panel closed and the free-mode button switched to its unlocked image.
    static void AssertFreeModeShownUnlocked()
    {
        Assert.False(Host.Find("FreeModePanel").activeSelf);
        Assert.True(Host.Find("FreeModeImage").activeSelf);
        Assert.False(Host.Find("FreeModeLockedImage").activeSelf);
    }

    [Fact]
    public void WatchedAdUnlocksFreeModeButNotWithoutAnAd()
    {
        Host.Setup();
        // With no rewarded ad the stub's WatchRewardAd returns without calling back, so free mode
        // must stay locked.
        ZallalinSDK.adAvailable = false;
        Host.Run("click FreeModeButton\nwait 1\nclick WatchAdButton\nwait 1");
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        ZallalinSDK.adAvailable = true;
        // Once the ad is back, the same button must unlock free mode and switch the panel and
        // images.
        Host.Run("wait 0.1\nclick WatchAdButton\nwait 1");
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        AssertFreeModeShownUnlocked();
    }

    [Fact]
    public void DataLookupsShareObjectsAndStartFreshEachRun()
    {
        Host.Setup();
        // The car keys come from the Car schema; index 7 is the eighth car, whose toshow is Bus8.
        List<string> cars = Main.Sington().GetKeysBySchema("Car");
        GDECarData car;
        GDEDataManager.DataDictionary.TryGetCustom(cars[7], out car);
        Assert.Equal("Bus8", car.toshow);
        // Assert.Same checks identity: the current paint is the very object at the head of the
        // paint list.
        Assert.Same(car.paint_list[0], car.nowpaint);
        car.isunlcok = true;
        // A second lookup already carries the change made to the first result, so lookups of one
        // key share one object.
        GDEDataManager.DataDictionary.TryGetCustom(cars[7], out car);
        Assert.True(car.isunlcok);
        // Level 1 starts unlocked, and there is no level data for 4, which gives null.
        Assert.True(Main.Sington().GetNowLevelData(1).isunlcok);
        Assert.Null(Main.Sington().GetNowLevelData(4));
        Main.Sington().GetUserData().money = 1;
        // A new Setup starts a fresh run: the car is locked again and money is back to 5000 though
        // it was set to 1.
        Host.Setup();
        GDEDataManager.DataDictionary.TryGetCustom(cars[7], out car);
        Assert.False(car.isunlcok);
        Assert.Equal(5000, Main.Sington().GetUserData().money);
    }
}
