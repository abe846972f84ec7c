namespace GameDataEditor
{
    /// <summary>
    /// A paint or a wheel of a car.
    /// </summary>
    public class GDEItemData
    {
        public string Key;
        public bool isunlcok;
    }
}
