/*
 * Shows the outcome screen of an activity: a result sprite, a score, an optional PK block with
 * rank and score, up to three reward-rate buttons each with a cost and a text, and up to four
 * reward items with icon, name and value. Awake collects the child widgets into parallel lists
 * once, and the IItemGiftUIListener methods and the public setters then write into them by index.
 * Clicking a rate button sends its list position, together with the dialog's user data, to
 * ActivityGameLevelLogic. Clear empties the rewards and hides the PK block, so the dialog can be
 * filled again.
 */
using System.Collections.Generic;

using UnityEngine;

using Engine.UI;

using Data;
using Game.GameLogic;

namespace Game.UI
{
    public class ActivityResultDialog : Dialog, IItemGiftUIListener
    {
        /// <summary>
        /// Sprite whose spriteName is swapped by SetResult to show the outcome image.
        /// </summary>
        private UISprite _spriteResult = null;
        private UILabel _textScore = null;
        /// <summary>
        /// Rate buttons in the order they were found. A button's position here is the index
        /// reported on click.
        /// </summary>
        private List<UIButton> _rewardRateButtons = new List<UIButton>();
        /// <summary>
        /// Cost controls for the rate buttons, filled by SetConsume. They are indexed separately
        /// from the buttons, so the two lists line up only while every child is present.
        /// </summary>
        private List<UIMoneyCtrl> _rewardRateMoneys = new List<UIMoneyCtrl>();
        /// <summary>
        /// Reward icon slots. Like the name and value label lists below, each holds only the
        /// children that were found.
        /// </summary>
        private List<UIItemSlot> _itemSlots = new List<UIItemSlot>();
        private List<UILabel> _itemNames = new List<UILabel>();
        private List<UILabel> _itemValues = new List<UILabel>();
        private List<UILabel> _rewardRates = new List<UILabel>();

        private UIWidget _widgetPK = null;
        private UILabel _textPKRank = null;
        private UILabel _textPKScore = null;

        /// <summary>
        /// Finds every child widget once and wires the rate-button clicks. The getters below treat
        /// any missing child as a silent no-op.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            _textScore = GetChild<UILabel>("Score", true);
            _spriteResult = GetChild<UISprite>("Result", true);

            _widgetPK = GetChild<UIWidget>("PKContainer", true);
            _textPKRank = GetChild<UILabel>("PKContainer/Rank", true);
            _textPKScore = GetChild<UILabel>("PKContainer/Score", true);

            // RewardRateX;
            _rewardRateButtons = new List<UIButton>();
            // The lists are rebuilt here, replacing the instances created by the field
            // initialisers.
            _rewardRateMoneys = new List<UIMoneyCtrl>();
            _rewardRates = new List<UILabel>();
            // Looks up the children suffixed 1 to 3. A missing child is skipped rather than stored
            // as null, so later entries move down. For example, without RewardRate2, the child
            // RewardRate3 becomes button index 1.
            for (int i = 0; i < 3; ++i)
            {
                // Each button found is registered with the same handler, which tells the buttons
                // apart by their position in _rewardRateButtons.
                UIButton button = GetChild<UIButton>("RewardRate" + (i + 1), true);
                if (button != null)
                {
                    _rewardRateButtons.Add(button);
                    EventDelegate.Add(button.onClick, ClickRewardRateButton);
                }

                UIMoneyCtrl money = AddComponentToChild<UIMoneyCtrl>("RateConsume" + (i + 1), true);
                if (money != null)
                {
                    _rewardRateMoneys.Add(money);
                }

                UILabel label = GetChild<UILabel>("RewardRateText" + (i + 1), true);
                if (label != null)
                {
                    _rewardRates.Add(label);
                }
            }

            // RewardX;
            _itemSlots = new List<UIItemSlot>();
            _itemNames = new List<UILabel>();
            _itemValues = new List<UILabel>();
            // Looks up the children suffixed 1 to 4 for the reward name, value and icon. Missing
            // ones are skipped, just as with the rate children.
            for (int i = 0; i < 4; ++i)
            {
                UILabel label;
                label = GetChild<UILabel>("RewardText" + (i + 1), true);
                if (label != null)
                {
                    _itemNames.Add(label);
                }

                label = GetChild<UILabel>("RewardValue" + (i + 1), true);
                if (label != null)
                {
                    _itemValues.Add(label);
                }

                UIItemSlot itemSlot = AddComponentToChild <UIItemSlot>("RewardIcon" + (i + 1), false);
                if (itemSlot != null)
                {
                    _itemSlots.Add(itemSlot);
                }
            }
        }

        #region IItemGiftUIListener;

        // 移除期间所有Reward;
        public void RemoveAllReward()
        {
            // Blanks every reward name and value and deletes the item from every slot. Null
            // entries are passed over.
            foreach (UILabel label in _itemNames)
            {
                if (label == null)
                    continue;

                label.text = string.Empty;
            }

            foreach (UILabel label in _itemValues)
            {
                if (label == null)
                    continue;

                label.text = string.Empty;
            }

            foreach (UIItemSlot itemSlot in _itemSlots)
            {
                if (itemSlot == null)
                    continue;

                itemSlot.DeleteItem();
            }
        }

        /// <summary>
        /// Fills reward row index: its name label, its value label and its icon slot (atlas, icon,
        /// quality and effect). Each part is written only if that index exists in its own list, so
        /// an index beyond the found children changes nothing.
        /// </summary>
        public void SetItemGiftContent(int index, UIAtlas atlas, string icon, string quality, string fxName, string itemName, string itemValue)
        {
            UILabel name = GetItemNameLabel(index);
            if (name != null)
                name.text = itemName;

            UILabel value = GetItemValueLabel(index);
            if (value != null)
                value.text = itemValue;

            // UIItemSlot;
            UIItemSlot itemSlot = GetItemSlot(index);
            if (itemSlot != null)
            {
                itemSlot.SetAtlas(atlas);
                itemSlot.SetIcon(icon);
                itemSlot.SetQuality(quality);
                itemSlot.SetQualityFX(fxName);
            }
        }

        /// <summary>
        /// Sets the text under rate button index. An index past the end of the list is ignored.
        /// </summary>
        public void SetRewardRateText(int index, string value)
        {
            UILabel label = GetRewardRateLabel(index);
            if (label == null)
            {
                return;
            }

            label.text = value;
        }

        #endregion;

        #region Property;

        /// <summary>
        /// Returns null outside 0 to Count-1, so callers can simply skip a missing slot.
        /// </summary>
        private UIItemSlot GetItemSlot(int index)
        {
            if (index < 0 || index >= _itemSlots.Count)
            {
                return null;
            }

            return _itemSlots[index];
        }

        /// <summary>
        /// Returns null when index is at or beyond the number of name labels found.
        /// </summary>
        private UILabel GetItemNameLabel(int index)
        {
            if (index >= _itemNames.Count)
            {
                return null;
            }

            return _itemNames[index];
        }

        private UILabel GetItemValueLabel(int index)
        {
            if (index >= _itemValues.Count)
            {
                return null;
            }

            return _itemValues[index];
        }

        private UILabel GetRewardRateLabel(int idnex)
        {
            if (idnex >= _rewardRates.Count)
            {
                return null;
            }

            return _rewardRates[idnex];
        }
        
        #endregion;

        #region UI_EVENT_LISTENER;

        /// <summary>
        /// Finds which rate button raised the click through UIButton.current, then reports it with
        /// the dialog's user data. For example, a click on the third stored button sends index 2.
        /// The user data must hold a boxed int, or the cast throws.
        /// </summary>
        private void ClickRewardRateButton()
        {
            UIButton button = UIButton.current;
            if(button == null)
            {
                return;
            }

            int buttonIndex = _rewardRateButtons.IndexOf(button);
            if(buttonIndex == -1)
            {
                return;
            }

            ActivityGameLevelLogic.Instance().OnClickRewardRateButton((int)GetUserData(), buttonIndex);
        }

        #endregion;

        #region PUBLIC;

        public void SetResult(string result)
        {
            if(_spriteResult != null)
            {
                _spriteResult.spriteName = result;
            }
        }

        public void SetScore(string score)
        {
            if(_textScore != null)
            {
                _textScore.text = score;
            }
        }

        public void SetPKInfoVisible(bool visible)
        {
            if(_widgetPK != null)
            {
                _widgetPK.isVisible = visible;
            }
        }

        /// <summary>
        /// A PVP result: the PK block is shown.
        /// </summary>
        public bool isPVP
        {
            // Follows the PK widget's visibility, so it reads false once Clear or
            // SetPKInfoVisible(false) has hidden the block, and also when the widget is absent.
            get { return _widgetPK != null && _widgetPK.isVisible; }
        }

        public void SetPkRank(string rank)
        {
            if(_textPKRank != null)
            {
                _textPKRank.text = rank;
            }
        }

        public void SetPkScore(string score)
        {
            if(_textPKScore != null)
            {
                _textPKScore.text = score;
            }
        }

        /// <summary>
        /// Shows the cost of rate option i. A number of 0 always shows the free text, whatever the
        /// type. Otherwise type picks the currency display: MONEY, SMONEY and BINDSMONEY are
        /// handled, and any other value is logged as an error and leaves the control unchanged. For
        /// example, type SMONEY with number 50 calls SetSMoney("50").
        /// </summary>
        public void SetConsume(int i, ushort type, int number)
        {
            UIMoneyCtrl ctrl = GetRateConsume(i);
            if(ctrl == null)
            {
                return;
            }

            if(number == 0)
            {
                ctrl.SetFreeConsume(GlobalStringData.BATTLEFIELD_REWARD_FREE);
            }
            else
            {
                switch(type)
                {
                    case (ushort)MONEY_STYLE.MONEY:
                        {
                            ctrl.SetMoney(string.Format("{0}", number));
                        }
                        break;
                    case (ushort)MONEY_STYLE.SMONEY:
                        {
                            ctrl.SetSMoney(string.Format("{0}", number));
                        }
                        break;
                    case (ushort)MONEY_STYLE.BINDSMONEY:
                        {
                            ctrl.SetBindSMoney(string.Format("{0}", number));
                        }
                        break;
                    default:
                        {
                            Module.Log.Error(("ActivityResultDialog.SetConsume() unhandle type:" + type));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when index is at or beyond the number of cost controls found.
        /// </summary>
        private UIMoneyCtrl GetRateConsume(int index)
        {
            if(index >= _rewardRateMoneys.Count)
            {
                return null;
            }
            
            return _rewardRateMoneys[index];
        }

        /// <summary>
        /// Runs the base reset first, then empties the rewards and hides the PK block. Result,
        /// score and rate texts keep their values until they are set again.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            RemoveAllReward();
            SetPKInfoVisible(false);
        }

        #endregion;
    };
};
