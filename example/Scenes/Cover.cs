// Scenes Cover (title screen) and Help.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void RegisterCover()
    {
        // Only the builders are registered here. They run later, when a scene is loaded by name.
        EngineLoop.AddScene("Cover", BuildCover);
        EngineLoop.AddScene("Help", BuildHelp);
    }

    static void BuildCover()
    {
        Transform canvas = Obj("Canvas").transform;
        Cover cover = Add<Cover>(Obj("Cover", canvas));

        // The group's tween keeps the name "Cover" but the object is renamed, so commands must use
        // "CoverMenu" to avoid clashing with the Cover object under the canvas.
        Transform menu = Group("Cover", canvas, false).transform;
        menu.name = "CoverMenu";
        Btn("PlayButton", menu, cover, "OnPlayer");
        Btn("HelpButton", menu, cover, "OnHelp");
        Btn("SettingButton", menu, cover, "OnSetting");
        Transform free = Btn("FreeModeButton", menu, cover, "OnFreeMode").transform;
        // Both images are children of the FreeModeButton, not of the menu.
        cover.nomalFreemodeImage = Obj("FreeModeImage", free);
        cover.noNormalFreemodeImage = Obj("FreeModeLockedImage", free);

        Transform setting = Group("Setting", canvas, false).transform;
        cover.sound = ToggleTo("Sound", setting, cover, "OnSound");
        cover.music = ToggleTo("Music", setting, cover, "OnMusic");
        Btn("CloseSettingButton", setting, cover, "OnCloseSetting");

        Transform panel = Group("FreeModePanel", canvas, false).transform;
        Btn("BuyFreeModeButton", panel, cover, "OnRealMoneyBuy");
        Btn("CloseFreeModeButton", panel, cover, "HideFreePanel");
        // The watch button is built without a listener, because its target component does not
        // exist yet. It is wired only after RewardWatchAdButtonItem is added on the same object.
        Button watch = Btn("WatchAdButton", panel);
        cover.watchadUnlock = Add<RewardWatchAdButtonItem>(watch.gameObject);
        watch.onClick.AddPersistentListener(cover.watchadUnlock, "OnClickWatchVideo");

        // The singleton object sits at the scene root, outside the canvas.
        AddFirstPurchaseSingleton();
        AddDailyClick(canvas);
    }

    static Toggle ToggleTo(string name, Transform parent, Object target, string method)
    {
        Toggle toggle = Add<Toggle>(Obj(name, parent));
        // No arguments are stored, so the toggle's own bool value, or the value given with the
        // click command, is what reaches the method.
        toggle.onValueChanged.AddPersistentListener(target, method);
        return toggle;
    }

    static void BuildHelp()
    {
        Transform canvas = Obj("Canvas").transform;
        HelpCtrl help = Add<HelpCtrl>(Obj("HelpCtrl", canvas));
        // The Back button lives inside a Help tween group that starts hidden.
        Btn("BackButton", Group("Help", canvas, false).transform, help, "OnBack");
    }
}
