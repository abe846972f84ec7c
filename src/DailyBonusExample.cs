using DG.Tweening;
using System;
using UnityEngine;
/// <summary>
/// 提供测试的脚本，点击使记录的时间减一天，就可以快速更新，无需修改手机时间
/// </summary>
public class DailyBonusExample : MonoBehaviour
{
    public int d;

    public void OnOpen()
    {
        Instantiate(Resources.Load("DailyBonusCanvas"));
    }

    public void OneDayLater()
    {
        //覆盖掉日期为之前的某一天
        // Each call writes yesterday (today less d) into NowDay and clears HasGotReward, so the next
        // CheckIsNewDay sees the next day of the streak.
        PlayerPrefs.SetInt("HasGotReward", 0);
        PlayerPrefs.SetInt("NowDay", DateTime.Now.AddDays(-d).DayOfYear);
        Debug.Log("OneDayLater");
    }
}
