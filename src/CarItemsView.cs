using GameDataEditor;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// A paint or wheel cell of the garage; its tap tells the garage to put the item on the car.
/// </summary>
public class CarItemsView : EnhancedScrollerCellView
{
    public enum ItemType
    {
        paint,
        wheel,
    }

    public ItemType type;
    public GDEItemData _data;

    public void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, type == ItemType.paint ? "ChangeColor" : "ChangeWheel");
    }
}
