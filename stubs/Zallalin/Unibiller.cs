// Stand-in for Unibill's Unibiller and PurchaseEvent (billing events of the Zallalin SDK).
using System;
using UnityEngine;

public class Unibiller
{
    public static Action<PurchaseEvent> onPurchaseCompleteEvent;

    static Unibiller()
    {
        EngineLoop.OnReset += () => onPurchaseCompleteEvent = null;
    }
}

public class PurchaseEvent
{
    public string itemKey;

    public PurchaseEvent(string itemKey)
    {
        this.itemKey = itemKey;
    }
}
