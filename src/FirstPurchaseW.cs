/*
 * Widget whose Awake override is empty and which calls DestroyWidget when destroyed.
 */
using UnityEngine;
using eeGames.Widget;

public class FirstPurchaseW : Widget
{

    protected override void Awake()
    {

    }

    void Start()
    {

    }

    void OnDestroy()
    {
        DestroyWidget();
    }


}
