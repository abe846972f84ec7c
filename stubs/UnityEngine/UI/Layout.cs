// Stand-in for Unity's ScrollRect, LayoutGroup/HorizontalLayoutGroup and RectOffset (no layout pass: the scene places children).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public abstract partial class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public partial class HorizontalLayoutGroup : LayoutGroup { }
}

namespace UnityEngine
{
    [Serializable]
    public partial class RectOffset
    {
        public int left;
    }
}
