// Stand-in for Unity's UnityEngine.UI Graphic, Text and Image (no renderer: they only hold their values).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public partial class Text : Graphic
    {
        public string text = "";
    }

    public partial class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public void SetNativeSize() { } // placeholder sprites have no pixel size
    }
}
