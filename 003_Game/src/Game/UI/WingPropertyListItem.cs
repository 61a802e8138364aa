/*
 * A list row showing one wing property: its name, current value, change value and an up marker.
 * Its pooled data type is matched to rows by propertyIndex, which the owning page stores as each
 * row's user data.
 */
using System;
using UnityEngine;
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class WingPropertyListItem : UIListItem, IListItemListener<WingPropertyListItemData>
    {
        UILabel m_PropertyName;
        UILabel m_CurPropertyValue;
        UILabel m_DeltaPropertyValue;
        UISprite m_UpBtn;

        protected override void Awake()
        {
            base.Awake();

            m_PropertyName = GetChild<UILabel>("PropertyName", true);
            m_CurPropertyValue = GetChild<UILabel>("CurProperty", true);
            m_DeltaPropertyValue = GetChild<UILabel>("DeltaProperty", false);
            m_UpBtn = GetChild<UISprite>("Up", false);
        }

        /// <summary>
        /// Copies each field onto its label and skips any child that Awake did not find. isShowUp
        /// sets whether the Up sprite is visible.
        /// </summary>
        public void Assign(WingPropertyListItemData data)
        {
            if (m_PropertyName != null)
            {
                m_PropertyName.text = data.propertyName;
            }

            if (m_CurPropertyValue != null)
            {
                m_CurPropertyValue.text = data.curProperty;
            }

            if (m_DeltaPropertyValue != null)
            {
                m_DeltaPropertyValue.text = data.deltalProperty;
            }

            if (m_UpBtn != null)
            {
                m_UpBtn.isVisible = data.isShowUp;
            }
        }
    }

    public class WingPropertyListItemData : SimplePool<WingPropertyListItemData>, IListItemDataListener
    {
        public ushort propertyIndex;
        public string propertyName;
        public string curProperty;
        public string deltalProperty;
        public bool isShowUp;

        public bool IsUserDataEqual(object userData)
        {
            // The cast unboxes userData, so it must be a boxed ushort. A boxed int of the same
            // value would throw InvalidCastException.
            return this.propertyIndex == (UInt16)(userData);
        }

        /// <summary>
        /// Returns this so a call can chain on it. Strings become empty and the index zero, but
        /// isShowUp goes back to true, not false.
        /// </summary>
        public WingPropertyListItemData Reset()
        {
            propertyIndex = 0;
            propertyName = string.Empty;
            curProperty = string.Empty;
            deltalProperty = string.Empty;
            isShowUp = true;
            return this;
        }

        /// <summary>
        /// Hands this instance back to the shared SimplePool for its type.
        /// </summary>
        public void ToPool()
        {
            SimplePool<WingPropertyListItemData>.ToPool(this);
        }
    }
}
