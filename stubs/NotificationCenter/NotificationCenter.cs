// Stand-in for the NotificationCenter script: named notices delivered to observers by SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    static NotificationCenter()
    {
        EngineLoop.OnReset += () => defaultCenter = null;
    }

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
                defaultCenter = new NotificationCenter();
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
            observers[name] = new List<Component>();
        if (!observers[name].Contains(observer))
            observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    // No observer reads the data.
    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            return;
        // Destroyed observers are dropped; an observer added while delivering gets the next notice.
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender);
        foreach (Component o in list.ToArray())
            if (o != null)
                o.SendMessage(name, note);
    }

    public class Notification
    {
        public Component sender;

        public Notification(Component sender)
        {
            this.sender = sender;
        }
    }
}
