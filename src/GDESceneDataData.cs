namespace GameDataEditor
{
    /// <summary>
    /// A map of the SceneData schema; itemSkin picks the dust colour.
    /// </summary>
    public class GDESceneDataData
    {
        public string Key;
        public string sceneName;
        public int itemSkin;
        public bool isunlcok;
    }
}
