/*
 * Removes itself when targetButton is clicked and pushes the first-purchase panel widget.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;
using UnityEngine.Events;

public class GarageTip : MonoBehaviour {

    public Button targetButton;

    void Start () {
        targetButton.onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        // Destroy takes effect at the end of the frame, so the push below still runs.
        Destroy(gameObject);
        WidgetManager.Instance.Push(WidgetName.FirstPurchasePanel, true, false, false, false);
    }

    void Update () {
	}

}
