// Stand-in for the eeGames.Widget framework's WidgetManager (a stack of UI panels, no animation).
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public class WidgetManager
    {
        static WidgetManager instance;
        public static WidgetManager Instance { get { return instance ?? (instance = new WidgetManager()); } }
        static WidgetManager() { EngineLoop.OnReset += delegate { instance = null; }; }

        readonly List<Widget> stack = new List<Widget>();

        // Widgets destroyed by a scene load or by their own code leave the stack.
        public int nowStackSize { get { stack.RemoveAll(w => w == null); return stack.Count; } }

        // Makes the widget from the host's prefab named after it; the four display flags are not modelled.
        public void Push(WidgetName id, bool f1 = true, bool f2 = false, bool f3 = false, bool f4 = false)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load(id.ToString()));
            Widget w = go.GetComponent<Widget>();
            if (w == null) w = go.AddComponent<Widget>();
            w.Id = id;
            stack.Add(w);
        }

        public void Pop(bool f = true)
        {
            Widget top = GetTopWidget();
            if (top != null) top.DestroyWidget();
        }

        public Widget GetWidget(WidgetName id)
        {
            return nowStackSize > 0 ? stack.FindLast(w => w.Id == id) : null;
        }

        public Widget GetTopWidget()
        {
            return nowStackSize > 0 ? stack[stack.Count - 1] : null;
        }

        internal void Remove(Widget w) { stack.Remove(w); }
    }
}
