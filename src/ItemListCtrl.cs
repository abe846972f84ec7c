using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Fills a garage scroller with CarItemsView cells, one per item of the current car's list.
/// The cell prefab carries the item type (paint or wheel).
/// </summary>
public abstract class ItemListCtrl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public Garage garage;
    public EnhancedScroller scroller;
    public CarItemsView cellViewPrefab;

    protected abstract List<GDEItemData> Items();
    protected abstract int NowNumber();

    void Awake()
    {
        scroller.Delegate = this;
    }

    // true moves the list to the car's current item, false only redraws it where it is.
    public void FreshView(bool toNow)
    {
        if (toNow)
        {
            JumpTo(NowNumber());
        }
        else
        {
            scroller.ReloadData();
        }
    }

    public void JumpTo(int number)
    {
        scroller.JumpToDataIndex(number);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return Items().Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CarItemsView cell = scroller.GetCellView(cellViewPrefab) as CarItemsView;
        cell._data = Items()[dataIndex];
        cell.name = cell._data.Key;
        return cell;
    }
}
