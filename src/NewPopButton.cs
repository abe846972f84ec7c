/*
 * On pointer release, toggles the widget named by thisPopType. It is pushed unless it is already
 * the top widget. In that case the top is popped and the "dailyBtn" tween hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using eeGames.Widget;

public class NewPopButton : MonoBehaviour ,IPointerUpHandler{
    public WidgetName thisPopType = WidgetName.ShopPanle;
	void Start () {
	}

    void Update () {
	}

    public void OnPointerUp(PointerEventData eventData)
    {

        // An empty stack takes the else branch, so GetTopWidget is called only when something has
        // been pushed.
        if (WidgetManager.Instance.nowStackSize > 0)
        {
            if (WidgetManager.Instance.GetTopWidget().Id != thisPopType)
            {
                WidgetManager.Instance.Push(thisPopType, true,  false,false,false);
            }
            else
            {
                WidgetManager.Instance.Pop(true);
                UITween.HideTween("dailyBtn");
            }
        }
        else
        {
            WidgetManager.Instance.Push(thisPopType, true,false,false,false);
        }

    }
}
