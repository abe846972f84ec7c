using GameDataEditor;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// A car cell of the garage; its tap tells the garage to show that car.
/// </summary>
public class ItemBuyButton : EnhancedScrollerCellView
{
    public GDECarData cdata;

    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "ChangeCar");
    }
}
