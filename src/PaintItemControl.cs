/*
 * Gives ItemListCtrl the current car's paint list, with the garage's paint number as the current
 * one.
 */
using System.Collections.Generic;
using GameDataEditor;

public class PaintItemControl : ItemListCtrl
{
    protected override List<GDEItemData> Items()
    {
        return garage.GetNowCar().paint_list;
    }

    protected override int NowNumber()
    {
        return garage.GetNowPaintNumber();
    }
}
