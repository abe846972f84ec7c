/*
 * Shows the level picker and wires each of its buttons, in child order, to OnLevel with its
 * 1-based position. OnLevel starts a level only when Main has data for it and that data is
 * unlocked. It then stores the number in Main's user data and loads the ingame scene. inShow and
 * Hide look the panel up again on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;

/// <summary>
/// Level selection: shows the LevelSelectPanel widget, whose buttons in order pick levels 1, 2, ...
/// Only unlocked levels start.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public static LevelSelect instance;

    public bool inShow
    {
        get { return WidgetManager.Instance.GetWidget(WidgetName.LevelSelectPanel) != null; }
    }

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        WidgetManager.Instance.Push(WidgetName.LevelSelectPanel, true, false, false, false);
        Button[] buttons = WidgetManager.Instance.GetWidget(WidgetName.LevelSelectPanel).GetComponentsInChildren<Button>();
        for (int i = 0; i < buttons.Length; i++)
        {
            // Copied on each pass so every listener keeps its own number; button 2 gets level 3.
            int level = i + 1;
            buttons[i].onClick.AddListener(delegate { OnLevel(level); });
        }
    }

    public void Hide()
    {
        if (inShow)
        {
            WidgetManager.Instance.GetWidget(WidgetName.LevelSelectPanel).DestroyWidget();
        }
    }

    public void OnLevel(int level)
    {
        var data = Main.Sington().GetNowLevelData(level);
        // A number past the last level gets null from GetNowLevelData, so its button counts as
        // locked.
        if (data == null || !data.isunlcok)
        {
            Debug.Log("Level " + level + " is locked");
            return;
        }
        // Main's object survives scene loads, so the number is still there after the load.
        Main.Sington().GetUserData().nowlevel = level;
        Loading.LoadScene("ingame");
    }
}
