/*
 * Toggles the first-purchase panel from a click. If the widget stack is non-empty and the panel
 * widget exists, the top widget is popped and the "dailyBtn" tween hidden. Otherwise the panel is
 * pushed.
 */
using UnityEngine;
using DG.Tweening;
using eeGames.Widget;
using UnityEngine.Events;

public class FirstPurchaseClick : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}

    public void FirstPurchase_Click()
    {
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            if(WidgetManager.Instance.GetWidget(WidgetName.FirstPurchasePanel) != null)
            {
                WidgetManager.Instance.Pop(true);
                UITween.HideTween("dailyBtn");
            }
            else
            {
                WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, true, false, false);
            }
        }
        else
        {
            WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, true, false, false);
        }
    }
}
