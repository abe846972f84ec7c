// Stand-in for Unity's immediate-mode GUILayout and Rect (draws nothing; the last label is kept to be read).
namespace UnityEngine
{
    public partial struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static partial class GUILayout
    {
        public static string lastLabel;
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { lastLabel = text; }
    }
}
