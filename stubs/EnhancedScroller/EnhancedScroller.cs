// Stand-in for EnhancedUI's EnhancedScroller (looping list, no layout): it shows a window of 5 cells
// with the data index it was moved to in the middle (active cell 2), wrapping at the ends.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        public event Action<int> DragEndEvent;
        int center;
        List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        // The delegate's cell: a recycled one, or a new copy of the prefab under the scroller.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView prefab)
        {
            if (recycled.Count == 0) return Instantiate(prefab, transform);
            EnhancedScrollerCellView v = recycled[0];
            recycled.RemoveAt(0);
            return v;
        }

        public void ReloadData()
        {
            recycled.AddRange(activeCellViews);
            activeCellViews.Clear();
            int n = Delegate.GetNumberOfCells(this);
            for (int k = 0; k < 5 && n > 0; k++)
            {
                int d = ((center + k - 2) % n + n) % n;
                EnhancedScrollerCellView v = Delegate.GetCellView(this, d, k);
                v.dataIndex = d;
                activeCellViews.Add(v);
            }
        }

        public void JumpToDataIndex(int dataIndex)
        {
            center = dataIndex;
            ReloadData();
        }

        // The game's cells draw nothing of their own: nothing to refresh.
        public void RefreshActive() { }

        // A drag released with data index i in the middle (host: `click <scroller> DragTo i`).
        public void DragTo(int dataIndex)
        {
            JumpToDataIndex(dataIndex);
            if (DragEndEvent != null) DragEndEvent(dataIndex);
        }
    }
}
