using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message window (prefab "InfoWindow"). Yes and No close it and send their method, when named,
/// to the target.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text info;
    public GameObject noButton;

    private GameObject target;
    private string yesMethod;
    private string noMethod;

    public static void AddInfo(GameObject target, string text, string yesMethod, bool okOnly, string noMethod)
    {
        InfoWindowsCtrl window = ((GameObject)Instantiate(Resources.Load("InfoWindow"))).GetComponent<InfoWindowsCtrl>();
        window.info.text = text;
        window.noButton.SetActive(!okOnly);
        window.target = target;
        window.yesMethod = yesMethod;
        window.noMethod = noMethod;
    }

    public void OnYes()
    {
        Close(yesMethod);
    }

    public void OnNo()
    {
        Close(noMethod);
    }

    void Close(string method)
    {
        Destroy(gameObject);
        if (method != string.Empty && target != null)
        {
            target.SendMessage(method);
        }
    }
}
