/*
 * Opens the daily reward panel at most once per day by comparing DateTime.Now.DayOfYear with a
 * saved day number. A separate helper answers whether the current call is the day's first.
 */
using UnityEngine;
using System;
using eeGames.Widget;

public class DailyClick : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		freshNewDays ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	// dailyReward点击后响应
	public void dailyClick(){
		// Toggles the panel: it pops when the daily panel is already on the stack and pushes it
		// otherwise, with the daily button tween following.
		if (WidgetManager.Instance.nowStackSize >=1) {
			if ( WidgetManager.Instance.GetWidget(WidgetName.DailyPanel) != null ){
				WidgetManager.Instance.Pop();
				UITween.HideTween("dailyBtn");
			} else {
				WidgetManager.Instance.Push (WidgetName.DailyPanel);
				UITween.ShowTween("dailyBtn");
			}
		} else {
			
			WidgetManager.Instance.Push (WidgetName.DailyPanel);
			UITween.ShowTween("dailyBtn");
		}
	}
		
	/// <summary>
	/// 每天更新dailyReward的数据
	/// </summary>
	public void freshNewDays(){
		// On first run the key is missing (0), so today is saved and the panel opens. Only the day
		// of the year is compared, so day 40 of last year counts as today's day 40.
		if (PlayerPrefs.GetInt("oldDailyDayNumber")==0) {
			PlayerPrefs.SetInt ("oldDailyDayNumber",DateTime.Now.DayOfYear);
			dailyClick ();
		}else if(DateTime.Now.DayOfYear!=PlayerPrefs.GetInt("oldDailyDayNumber")){
			dailyClick ();
			PlayerPrefs.SetInt ("oldDailyDayNumber",DateTime.Now.DayOfYear);
		}
	}
		
	/// <summary>
	/// Returns true only on the first call each day, because it stores today's number. DayOfYear is
	/// never 0, so the first ever call is true.
	/// </summary>
	public static bool TodayIsFirstEnterGame()
	{
		int lastDayDataExists = PlayerPrefs.GetInt("IsFirstEnter_TodayData", 0);
		
		if (DateTime.Now.DayOfYear != lastDayDataExists)
		{
			PlayerPrefs.SetInt("IsFirstEnter_TodayData",DateTime.Now.DayOfYear);
			return true;
		}
		return false;
	}
	
}
