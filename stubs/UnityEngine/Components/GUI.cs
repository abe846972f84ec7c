// Stand-in for Unity's immediate-mode GUILayout and Rect (draws nothing; the last label is kept to be read).
namespace UnityEngine
{
    public partial struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static partial class GUILayout
    {
        public static string lastLabel;
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { lastLabel = text; }
    }
}
