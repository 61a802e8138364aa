/*
 * A list row for one wing stone, showing its icon, name and a red-point marker. The row keeps its
 * stone index from Assign and passes it to WingRemakeLogic when its button triggers. The pooled
 * data type is matched to rows by stoneIndex.
 */
using System;
using UnityEngine;
using Engine.Pool;
using Engine.UI;
using Game.GameLogic;

namespace Game.UI
{
    class WingStoneListItem : UIListItem, IListItemListener<WingStoneListItemData>
    {
        UIItemSlot m_ItemSlot;
        UILabel m_ItemName;
        /// <summary>
        /// Set in Assign. It stays 0 until then, so a trigger before any assignment reports index
        /// 0.
        /// </summary>
        UInt16 m_ItemIndex;
        UISprite m_RedPiont;

        protected override void Awake()
        {
            base.Awake();

            m_ItemSlot = AddComponentToChild<UIItemSlot>("ItemSlot", true);
            m_ItemName = GetChild<UILabel>("ItemName", true);
            m_RedPiont = GetChild<UISprite>("RedPoint", true);
        }

        protected override void OnTriggerButton()
        {
            base.OnTriggerButton();

            WingRemakeLogic.Instance().OnTriggerWingStone(m_ItemIndex);
        }

        /// <summary>
        /// Uses all three children without null checks, so each must have been found in Awake.
        /// </summary>
        public void Assign(WingStoneListItemData data)
        {
            m_ItemIndex = data.stoneIndex;
            m_ItemSlot.SetIcon(data.stoneIcon);
            m_ItemName.text = data.stoneName;
            m_RedPiont.isVisible = data.showRedPoint;
        }
    }

    public class WingStoneListItemData: SimplePool<WingStoneListItemData>, IListItemDataListener
    {
        public ushort stoneIndex;
        public string stoneName;
        public string stoneIcon;
        public bool showRedPoint;

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ushort, because a boxed int would throw
            // InvalidCastException on unboxing.
            return this.stoneIndex == (UInt16)(userData);
        }

        public WingStoneListItemData Reset()
        {
            stoneIndex = 0;
            stoneName = string.Empty;
            stoneIcon = string.Empty;
            // The red point starts hidden after a reset.
            showRedPoint = false;
            return this;
        }

        public void ToPool()
        {
            SimplePool<WingStoneListItemData>.ToPool(this);
        }
    }
}
