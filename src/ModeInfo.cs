using UnityEngine;

/// <summary>
/// Free mode: the PlayerPrefs key names and whether free mode is on or unlocked.
/// </summary>
public class ModeInfo
{
    static ModeInfo sington = new ModeInfo();

    public string IsFreeMode = "IsFreeMode";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";

    public static ModeInfo GetSington()
    {
        return sington;
    }

    public bool IsInFreeMode()
    {
        return PlayerPrefs.GetInt(IsFreeMode, 0) == 1;
    }

    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt(FreeModeIsUnLock, 0) == 1;
    }
}
