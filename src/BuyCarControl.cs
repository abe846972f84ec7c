/*
 * Feeds the garage's car list to an EnhancedScroller. Awake makes this object the delegate, the
 * scroller asks for one cell per entry of garage.cars, and each cell reused from cellViewPrefab is
 * given that car's data and key name. freshData redraws the list, and JumpTo scrolls to an index.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Fills the garage's car scroller with an ItemBuyButton cell per car.
/// </summary>
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public Garage garage;
    public EnhancedScroller scroller;
    public ItemBuyButton cellViewPrefab;

    void Awake()
    {
        scroller.Delegate = this;
    }

    public void freshData()
    {
        scroller.ReloadData();
    }

    public void JumpTo(int number)
    {
        scroller.JumpToDataIndex(number);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return garage.cars.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ItemBuyButton cell = scroller.GetCellView(cellViewPrefab) as ItemBuyButton;
        cell.cdata = garage.cars[dataIndex];
        cell.name = cell.cdata.Key;
        return cell;
    }
}
