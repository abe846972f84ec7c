/*
 * Gives ItemListCtrl the current car's wheel list, with the garage's wheel number as the current
 * one.
 */
using System.Collections.Generic;
using GameDataEditor;

public class WheelItemControl : ItemListCtrl
{
    protected override List<GDEItemData> Items()
    {
        return garage.GetNowCar().wheel_list;
    }

    protected override int NowNumber()
    {
        return garage.GetNowWheelNumber();
    }
}
