/*
 * Base page for the wing remake screens. Awake finds a property list, up to three consume-item
 * slots, money and success-rate labels, remake and auto-remake buttons, and success particles
 * among its children. Button and slot clicks go to the WingRemakeLogic singleton, and consume-item
 * clicks carry the slot's position. Other code fills the page through the ICraftProductUIListener
 * and IPropertyPageListener methods and the public setters. Subclasses extend Awake and Clear,
 * calling the base versions first.
 */
using UnityEngine;
using Engine.Utility;
using Engine.UI;
using Engine.Render;
using Game.GameLogic;
using System.Collections.Generic;

namespace Game.UI
{
    public class WingRemakeBasePage : UIPage, ICraftProductUIListener, IPropertyPageListener
    {
        ListCtrlListener<WingPropertyListItem, WingPropertyListItemData> m_PropertyListCtrl;
        UIListCtrl m_PropertyList;
        UIButton m_RemakeBtn;
        UIButton m_AutoRemakeBtn;
        UILabel m_RemakeBtnText;
        List<UIItemSlot> m_ConsumeItemSlots;
        UILabel m_ConsumeMoney;
        UILabel m_SuccessRate;
        UILabel m_Success;
        ParticleSystem[] m_SuccessFX;

        protected override void Awake()
        {
            base.Awake();

            // The property list controller is built only if the template row exists. Otherwise
            // m_PropertyList stays null, and RemoveAllProperty and AddProperty do nothing.
            GameObject listItem = GetChildObject("PropertyListPanel/PropertyList/ListItem", true);
            if (listItem != null)
            {
                m_PropertyList = AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList", true);
                m_PropertyListCtrl = new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(listItem, m_PropertyList.gameObject);
                m_PropertyList.SetListener(m_PropertyListCtrl);
            }

            m_RemakeBtn = GetChild<UIButton>("Remake", false);
            m_RemakeBtnText = GetChild<UILabel>("Remake/Label", false);
            if (m_RemakeBtn != null)
            {
                EventDelegate.Add(m_RemakeBtn.onClick, OnClickRemake);
            }

            m_ConsumeItemSlots = new List<UIItemSlot>();
            // Looks up ConsumeItem1 to ConsumeItem3 in order and stops at the first one missing.
            // List position i therefore always maps to child ConsumeItem(i+1). If ConsumeItem2 is
            // absent, only position 0 is kept, even when ConsumeItem3 exists.
            for (int i = 0; i < 3; i++)
            {
                UIItemSlot item = AddComponentToChild<UIItemSlot>("ConsumeItem" + (i + 1), false);
                if (item == null)
                {
                    break;
                }

                EventDelegate.Add(item.onClick, OnClickConsumeItem);
                m_ConsumeItemSlots.Add(item);
            }

            m_ConsumeMoney = GetChild<UILabel>("ConsumeMoney", false);
            m_SuccessRate = GetChild<UILabel>("SuccessRate", false);
            m_Success = GetChild<UILabel>("Success", false);

            m_AutoRemakeBtn = GetChild<UIButton>("AutoRemake", false);
            if (m_AutoRemakeBtn != null)
            {
                EventDelegate.Add(m_AutoRemakeBtn.onClick, OnClickAutoRemake);
            }

            GameObject successFX = GetChildObject("SuccessFX", false);
            if (successFX != null)
            {
                // The particles are stopped right away, so they stay still until ShowSuccessFX
                // starts them.
                m_SuccessFX = successFX.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem fx in m_SuccessFX)
                {
                    fx.Stop();
                }
            }

            // Visibility is decided once, here. The success-rate labels are hidden under
            // GameConfig.GOV_REVIEW or when SystemParamLogic reports no success rate. The auto
            // button is hidden under GameConfig.REVIEW.
            bool isShowSuccessRate = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();
            _ShowSuccessRate(isShowSuccessRate);

            bool isShowAutoBtn = !GameConfig.REVIEW;
            _ShowAutoBtn(isShowAutoBtn);
        }

        void _ShowAutoBtn(bool bShow)
        {
            if (m_AutoRemakeBtn != null)
            {
                m_AutoRemakeBtn.isVisible = bShow;
            }
        }

        void OnClickAutoRemake()
        {
            WingRemakeLogic.Instance().OnTriggerAutoRemake();
        }

        void _ShowSuccessRate(bool bShow)
        {
            if (m_SuccessRate != null)
            {
                m_SuccessRate.isVisible = bShow;
            }

            if (m_Success != null)
            {
                m_Success.isVisible = bShow;
            }
        }

        /// <summary>
        /// Plays every particle system found under SuccessFX during Awake. Does nothing if that
        /// child was absent.
        /// </summary>
        public virtual void ShowSuccessFX()
        {
            if (m_SuccessFX != null)
            {
                foreach (ParticleSystem fx in m_SuccessFX)
                {
                    fx.Play();
                }
            }
        }

        #region ICraftProductUIListener

        public void SetConsumeMoney(string money)
        {
            if (m_ConsumeMoney != null)
            {
                m_ConsumeMoney.text = money;
            }
        }

        public void SetSuccessRate(string rate)
        {
            if (m_SuccessRate != null)
            {
                m_SuccessRate.text = rate;
            }
        }

        /// <summary>
        /// Empties each consume slot, skipping null entries. Money and rate text are left as they
        /// are.
        /// </summary>
        public void ClearConsumeItem()
        {
            foreach (UIItemSlot itemSlot in m_ConsumeItemSlots)
            {
                if (itemSlot != null)
                {
                    itemSlot.DeleteItem();
                }
            }
        }

        #endregion

        #region IPropertyPageListener

        public void RemoveAllProperty()
        {
            if (m_PropertyList != null)
            {
                m_PropertyList.RemoveAllItem();
            }
        }

        public void AddProperty(WingPropertyListItemData data)
        {
            if (m_PropertyList != null)
            {
                // The property index is stored as the row's user data.
                // WingPropertyListItemData.IsUserDataEqual later unboxes it as a ushort.
                m_PropertyList.AddItem(data, data.propertyIndex, false);
            }
        }

        #endregion

        /// <summary>
        /// Blanks the page: empties every consume slot, removes all property rows, and clears the
        /// money and rate text. Visibility chosen in Awake is not changed.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            foreach (UIItemSlot slot in m_ConsumeItemSlots)
            {
                slot.DeleteItem();
            }

            RemoveAllProperty();

            SetConsumeMoney(string.Empty);
            SetSuccessRate(string.Empty);
        }

        void OnClickRemake()
        {
            WingRemakeLogic.Instance().OnTriggerRemake();
        }

        /// <summary>
        /// index is a slot position from Awake (0 to 2 at most), and level defaults to 0.
        /// getConsumeItem checks only the upper bound, so the index must be non-negative. An index
        /// past the slots found is ignored.
        /// </summary>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFx, ushort level = 0)
        {
            UIItemSlot itemSlot = getConsumeItem(index);
            if (itemSlot == null)
            {
                return;
            }

            itemSlot.SetAtlas(atlas);
            itemSlot.SetIcon(icon);
            itemSlot.SetCount(count);
            itemSlot.SetQuality(quality);
            itemSlot.SetQualityFX(qualityFx);
            itemSlot.SetLevel(level);
        }

        UIItemSlot getConsumeItem(int index)
        {
            if (index >= m_ConsumeItemSlots.Count)
            {
                return null;
            }

            return m_ConsumeItemSlots[index];
        }

        /// <summary>
        /// Maps the static UIItemSlot.current back to its position in this page's slot list. A slot
        /// not in that list is ignored, so the logic only ever receives 0, 1 or 2.
        /// </summary>
        void OnClickConsumeItem()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            if (itemSlot == null)
            {
                return;
            }

            int index = m_ConsumeItemSlots.IndexOf(itemSlot);
            if (index == -1)
            {
                return;
            }

            WingRemakeLogic.Instance().OnTriggerConsumeItem(index);
        }

        /// <summary>
        /// Sets the label under the Remake button, if that label was found.
        /// </summary>
        public void SetRemakeButtonText(string text)
        {
            if (m_RemakeBtnText != null)
            {
                m_RemakeBtnText.text = text;
            }
        }
    }
}
