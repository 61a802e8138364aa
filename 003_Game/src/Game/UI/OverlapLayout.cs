/*
 * Serves the layout callbacks of a UILayoutList. Layout places the items around the list's centre
 * position, and GetCenterPos and GetIndexByPos convert between index and position at one item
 * width per index. Only the first item's widget is measured, so every item is treated as that
 * width.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    /// <summary>
    /// Carousel layout for a UILayoutList: entries stand one item width apart along x around the
    /// list's centre position, squeezed by the distance scale, and shrink from the max scale at
    /// the centre to the min scale at effectScale item widths away; nearer entries draw on top.
    /// </summary>
    public class OverlapLayout : ILayoutListListener
    {
        private UILayoutList m_list;
        /// <summary>
        /// All four factors default to 1, which gives full scale everywhere and unsqueezed spacing.
        /// </summary>
        private float m_maxScale = 1f;
        private float m_minScale = 1f;
        private float m_distanceScale = 1f;
        private float m_effectScale = 1f;

        public OverlapLayout(UILayoutList list)
        {
            m_list = list;
        }

        public void SetMaxScale(float scale) { m_maxScale = scale; }
        public void SetMinScale(float scale) { m_minScale = scale; }
        public void SetDistanceScale(float scale) { m_distanceScale = scale; }
        public void SetEffectScale(float scale) { m_effectScale = scale; }

        public void Layout(List<UIListItem> items)
        {
            if (items.Count == 0)
                return;
            float width = GetItemSize(items[0]).x;
            float center = m_list.GetCenterPos();
            for (int i = 0; i < items.Count; ++i)
            {
                // Example: width 100 and centre 100 give offsets -100, 0 and 100 for three items;
                // a distance scale of 0.8 places them at -80, 0 and 80.
                float offset = i * width - center;
                // With effect scale 2 the outer items get t = 100 / 200 = 0.5, halfway between max
                // and min scale; a zero width or zero effect scale keeps the max scale.
                float t = (width > 0f && m_effectScale > 0f) ? Mathf.Clamp01(Mathf.Abs(offset) / (width * m_effectScale)) : 0f;
                float scale = Mathf.Lerp(m_maxScale, m_minScale, t);
                Transform trans = items[i].transform;
                trans.localPosition = new Vector3(offset * m_distanceScale, 0f, 0f);
                trans.localScale = new Vector3(scale, scale, 1f);
                // Depth drops by one per item width from the centre, so the example gets depths 2,
                // 3 and 2.
                items[i].SetRelateDepth(items.Count - Mathf.RoundToInt(width > 0f ? Mathf.Abs(offset) / width : 0f));
            }
        }

        public float GetCenterPos(List<UIListItem> items, int itemIndex)
        {
            return items.Count == 0 ? 0f : itemIndex * GetItemSize(items[0]).x;
        }

        public Vector2 GetItemSize(UIListItem item)
        {
            UIWidget widget = item.GetComponentInChildren<UIWidget>();
            return widget == null ? Vector2.zero : new Vector2(widget.width, widget.height);
        }

        public int GetIndexByPos(List<UIListItem> items, float pos)
        {
            if (items.Count == 0)
                return 0;
            float width = GetItemSize(items[0]).x;
            // A pos of 260 with width 100 rounds to 3 and is clamped to the last index; negative
            // positions clamp to 0.
            int index = width > 0f ? Mathf.RoundToInt(pos / width) : 0;
            return Mathf.Clamp(index, 0, items.Count - 1);
        }
    }
}
