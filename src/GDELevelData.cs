namespace GameDataEditor
{
    /// <summary>
    /// A level of the Level schema: its time, the time left needed for each star, coins per star.
    /// </summary>
    public class GDELevelData
    {
        public string Key;
        public float Time;
        public float g1st;
        public float g2st;
        public float g3st;
        public int money;
        public int nowStars;
        public bool isunlcok;
    }
}
