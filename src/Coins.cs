/*
 * Shows the player's money, re-reading it from user data every half second in the base class's
 * update coroutine. It also toggles the shop panel on the widget stack and hides the daily button
 * tween whenever it does so.
 */
using System.Collections;
using UnityEngine.UI;
using eeGames.Widget;
using UnityEngine;

public class Coins : NumberShowWithAnim 
{
	public enum moneyType {
		money,

	};

	public moneyType _moneyType;

	//打开商店
	public void OnShop(){
		// If the stack already holds the shop, the top widget is popped; otherwise the shop is
		// pushed, whether or not the stack is empty.
		if (WidgetManager.Instance.nowStackSize >=1) {
			if ( WidgetManager.Instance.GetWidget(WidgetName.ShopPanle) != null ){
				WidgetManager.Instance.Pop ();
				UITween.HideTween("dailyBtn");
			} else {
				WidgetManager.Instance.Push (WidgetName.ShopPanle);
				isShowClose ();
				UITween.HideTween("dailyBtn");
			}
		} else {
			WidgetManager.Instance.Push (WidgetName.ShopPanle);
			isShowClose ();
			UITween.HideTween("dailyBtn");
		}
	}


	/// <summary>
	/// 是否显示关闭商店按钮
	/// </summary>
	public void isShowClose(){
		// The shop's close button appears only in the "ingame" scene.
		if (Application.loadedLevelName == "ingame") {
			UITween.ShowTween("shopClose");
		} else {
			UITween.HideTween("shopClose");
		}
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
	}

	public override void OnDisable ()
	{
		base.OnDisable ();
	}

	public override	IEnumerator DoUpdate()
	{
		FreashCoins (Main.Sington().GetUserData().money);

		while (true) {
			// WaitForSeconds counts scaled time, so a real-time wait is used when
			// TimeManager.scale is zero.
			if (TimeManager.scale == 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.5f));
			} else {
				yield return new WaitForSeconds (0.5f);
			}
			FreashCoins (Main.Sington().GetUserData().money);
		}
	}
}
