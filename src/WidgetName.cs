namespace eeGames.Widget
{
    /// <summary>
    /// The widgets the game pushes; each is made from the prefab of the same name.
    /// </summary>
    public enum WidgetName
    {
        ShopPanle,
        DailyPanel,
        FirstPurchasePanel,
        FirstPurchaseTipPanel,
        OutletsTipPanel,
        LevelSelectPanel,
    }
}
