/*
 * Role reincarnation dialog showing current and next level, up to three consumed items, money
 * cost, success rate and current property text. Its button asks RoleReincarnateLogic to
 * reincarnate. Awake binds all widgets once, and the setters, driven by callers, do nothing for a
 * missing widget. Clicking a consumed item slot opens that item's source through ItemSourceLogic,
 * using the id stored in the slot by SetConsumeItem.
 */
using Engine.UI;
using Game.GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Game.UI
{
    public class RoleReincarnateDialog : Dialog
    {
        #region FIELD
        private UILabel m_lblDescription;
        /// <summary>
        /// Slots for ConsumeItem1 to ConsumeItem3, in the order found. A missing slot is skipped,
        /// so positions shift: if ConsumeItem2 is absent, position 1 means ConsumeItem3.
        /// </summary>
        private List<UIItemSlot> m_consumeItems;
        private UILabel m_labelCurPropertyDesc;
        private UILabel m_lblConsumeMoney;
        private UIButton m_btnReincarnate;
        private UIDigitSprite m_curLevelDigit;
        private UIDigitSprite m_nextLevelDigit;
        private UILabel m_labelSuccessRate;
        private UILabel m_labelSuccess;

        private UILabel m_labelNextLevel;
        private UILabel m_labelNextLevelName;
        private UILabel m_labelLevel;
        private UILabel m_labelLevelName;
        private UILabel m_labelMaxLevel;
        #endregion

        #region UNITY CALL BACK

        protected override void Awake()
        {
            base.Awake();
            //字段初始化
            m_lblDescription = GetChild<UILabel>("Desc", true);

            m_consumeItems = new List<UIItemSlot>();
            UIItemSlot itemSlot = null;
            // Every found slot gets the same click handler, which tells slots apart through
            // UIItemSlot.current.
            for (int i = 0; i < 3; i++)
            {
                itemSlot = AddComponentToChild<UIItemSlot>("ConsumeItem" + (i + 1), true);
                if (itemSlot == null)
                {
                    continue;
                }
                EventDelegate.Add(itemSlot.onClick, OnItemClick);
                m_consumeItems.Add(itemSlot);
            }
            m_labelCurPropertyDesc = GetChild<UILabel>("CurProperty", true);

            m_lblConsumeMoney = GetChild<UILabel>("ConsumeMoney", true);
            m_btnReincarnate = GetChild<UIButton>("Reincarnate", true);
            // The NextLevel child path is also looked up as a label below, so SetNextLevelDigit
            // and SetNextLevel or SetNextLevelVisible act on the same child object.
            m_curLevelDigit = AddComponentToChild<UIDigitSprite>("CurLevel");
            m_nextLevelDigit = AddComponentToChild<UIDigitSprite>("NextLevel");
            m_labelSuccessRate = GetChild<UILabel>("SuccessRate", true);
            m_labelSuccess = GetChild<UILabel>("Success", true);

            if (m_btnReincarnate != null)
            {
                EventDelegate.Add(m_btnReincarnate.onClick, OnBtnReincarnateClick);
            }

            //新版按钮及UI初始化
            m_labelLevel = GetChild<UILabel>("Level");
            m_labelLevelName = GetChild<UILabel>("LevelName");
            m_labelNextLevel = GetChild<UILabel>("NextLevel");
            m_labelNextLevelName = GetChild<UILabel>("NextLevelName");
            m_labelMaxLevel = GetChild<UILabel>("MaxLevel");
            // Success rate labels are hidden while GameConfig.GOV_REVIEW is set or when
            // SystemParamLogic reports no success rate. Review off with HasSuccessRate true shows
            // both labels; any other combination hides them.
            bool showSuccessRate = !GameConfig.GOV_REVIEW && SystemParamLogic.Instance().HasSuccessRate();
            ShowSuccessRate(showSuccessRate);
        }

        private void ShowSuccessRate(bool visible)
        {
            if (m_labelSuccessRate != null)
            {
                m_labelSuccessRate.isVisible = visible;
            }
            if (m_labelSuccess != null)
            {
                m_labelSuccess.isVisible = visible;
            }
        }



        #endregion

        #region set set set set;
        public void SetSuccessRate(string text)
        {
            if (m_labelSuccessRate != null)
            {
                m_labelSuccessRate.text = text;
            }
        }
        public void SetDesc(string desc)
        {
            if (m_lblDescription != null)
            {
                m_lblDescription.text = desc;
            }
        }

        public void SetCurLevelDigit(int level)
        {
            if (m_curLevelDigit != null)
            {
                m_curLevelDigit.SetDigit(level);
            }
        }

        public void SetNextLevelDigit(int level)
        {
            if (m_nextLevelDigit != null)
            {
                m_nextLevelDigit.SetDigit(level);
            }
        }

        public void SetConsumeMoney(string consumeMoney)
        {
            if (m_lblConsumeMoney != null)
            {
                m_lblConsumeMoney.text = consumeMoney;
            }
        }

        public void SetCurProperty(string curProperty)
        {
            if (m_labelCurPropertyDesc != null)
            {
                m_labelCurPropertyDesc.text = curProperty;
            }
        }

        /// <summary>
        /// pos is a zero-based index into the found slots. Icon, quality and count arrive
        /// preformatted, and id is stored as the slot's user data for the click lookup.
        /// </summary>
        public void SetConsumeItem(int pos, string itemIcon, string itemQuality, string itemCount, uint id)
        {
            UIItemSlot itemSlot = GetConsumeItem(pos);
            if (itemSlot == null)
            {
                return;
            }
            itemSlot.SetIcon(itemIcon);
            itemSlot.SetQuality(itemQuality);
            itemSlot.SetCount(itemCount);
            itemSlot.SetUserData(id);
        }

        /// <summary>
        /// UIItemSlot.current identifies the clicked slot. Clicks from slots outside this dialog's
        /// list, or from slots with no user data, are ignored.
        /// </summary>
        private void OnItemClick()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            int index = m_consumeItems.IndexOf(itemSlot);
            if (index == -1)
            {
                return;
            }
            object userData = itemSlot.GetUserData();
            if (userData == null)
            {
                return;
            }
            // Convert.ToUInt16 turns the stored uint id into a ushort; ids above 65535 make it
            // throw OverflowException.
            ItemSourceLogic.Instance().ShowItemSource(Convert.ToUInt16(userData));
        }

        /// <summary>
        /// A pos at or past the slot count is logged and yields null, which SetConsumeItem treats
        /// as nothing to set. With three slots, pos 3 is rejected.
        /// </summary>
        private UIItemSlot GetConsumeItem(int pos)
        {
            if (pos >= m_consumeItems.Count)
            {
                Module.Log.Error("RoleReincarnateDialog.GetConsumeItem index out of range:" + pos);
                return null;
            }
            return m_consumeItems[pos];
        }

        private void OnBtnReincarnateClick()
        {
            RoleReincarnateLogic.Instance().OnTriggerReincarnate();
        }

        /// <summary>
        /// Empties every consumed item slot but leaves the labels and level digits as they are.
        /// </summary>
        public void ClearContent()
        {
            foreach (UIItemSlot itemSlot in m_consumeItems)
            {
                itemSlot.DeleteItem();
            }
        }

        public void SetLevel(string text)
        {
            if (m_labelLevel != null)
            {
                m_labelLevel.text = text;
            }
        }

        public void SetLevelName(string text)
        {
            if (m_labelLevelName != null)
            {
                m_labelLevelName.text = text;
            }
        }

        public void SetNextLevel(string text)
        {
            if (m_labelNextLevel != null)
            {
                m_labelNextLevel.text = text;
            }
        }

        public void SetNextLevelName(string text)
        {
            if (m_labelNextLevelName != null)
            {
                m_labelNextLevelName.text = text;
            }
        }

        /// <summary>
        /// Shows or hides the next level and its name together; the max-level label is handled
        /// separately by SetMaxLevelVisible.
        /// </summary>
        public void SetNextLevelVisible(bool visible)
        {
            if (m_labelNextLevel != null)
            {
                m_labelNextLevel.isVisible = visible;
            }
            if (m_labelNextLevelName != null)
            {
                m_labelNextLevelName.isVisible = visible;
            }
        }

        public void SetMaxLevelVisible(bool visible)
        {
            if (m_labelMaxLevel != null)
            {
                m_labelMaxLevel.isVisible = visible;
            }
        }

        public void SetMaxLevel(string text)
        {
            if (m_labelMaxLevel != null)
            {
                m_labelMaxLevel.text = text;
            }
        }
        #endregion
    }
}
