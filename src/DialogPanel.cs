using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Message dialog: ShowInfo opens it with a text; OK or Cancel closes it and runs the given action.
/// </summary>
public class DialogPanel : MonoBehaviour
{
    public Text infoText;
    public Text okText;
    public Text cancelText;
    public GameObject cancelButton;

    UnityAction onOk;
    UnityAction onCancel;

    public void ShowInfo(string info, UnityAction ok, bool onlyOk, UnityAction cancel, string okLabel, string cancelLabel)
    {
        infoText.text = info;
        onOk = ok;
        onCancel = cancel;
        cancelButton.SetActive(!onlyOk);
        if (okLabel != null)
            okText.text = okLabel;
        if (cancelLabel != null)
            cancelText.text = cancelLabel;
        gameObject.SetActive(true);
    }

    public void OnClickOk()
    {
        Close(onOk);
    }

    public void OnClickCancel()
    {
        Close(onCancel);
    }

    void Close(UnityAction action)
    {
        gameObject.SetActive(false);
        if (action != null)
            action();
    }
}
