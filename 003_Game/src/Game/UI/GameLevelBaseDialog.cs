/*
 * Base dialog for level-entry screens: open condition, combat value, remaining count, rule, boss
 * name, an avatar anchor, up to four reward item slots and an enter button. By default the enter
 * button invokes enterHandle, and subclasses override OnEnterButtonClicked to route it elsewhere.
 * Clicking a reward slot opens item details for the template ID stored in that slot's user data.
 * Clear blanks the title, condition, combat value and rewards.
 */
using Data;
using Engine.UI;
using Game.GameLogic;
using UnityEngine;

namespace Game.UI
{
    public class GameLevelBaseDialog : Dialog
    {
        private UILabel _openCondition = null;
        private UILabel _combatValue = null;

        private UIButton _enterButton = null;

        private UILabel _remainCount = null;
        private UILabel _rule = null;

        private GameObject _avatarContainer = null;
        private System.Collections.Generic.List<UIItemSlot> _rewardItems = null;

        private UILabel _bossName = null;

        /// <summary>
        /// Callback used by the default enter handling. It is left unset unless a caller assigns
        /// it, and then a click does nothing.
        /// </summary>
        public System.Action enterHandle = null;

        protected override void Awake()
        {
            base.Awake();

            // These labels are looked up with the flag false, unlike the avatar anchor and the
            // enter button.
            _openCondition = GetChild<UILabel>("OpenCondition", false);
            _combatValue = GetChild<UILabel>("CombatValue", false);

            _remainCount = GetChild<UILabel>("RemainCount", false);
            _rule = GetChild<UILabel>("Rule", false);

            _avatarContainer = GetChildObject("AvatarContainer/AvatarPos", true);
            _enterButton = GetChild<UIButton>("EnterButton", true);

            _bossName = GetChild<UILabel>("BossName", false);

            if (_enterButton != null)
            {
                EventDelegate.Add(_enterButton.onClick, OnEnterButtonClicked);
            }

            // Collects the slots RewardItem1 to RewardItem4 and wires each to the same click
            // handler. A missing slot is skipped, so later slots move down in index.
            _rewardItems = new System.Collections.Generic.List<UIItemSlot>();
            for (int i = 0; i < 4; ++i)
            {
                UIItemSlot itemSlot = AddComponentToChild<UIItemSlot>("RewardItem" + (i + 1), true);
                if (itemSlot == null)
                {
                    continue;
                }

                EventDelegate.Add(itemSlot.onClick, OnClickRewardItem);
                _rewardItems.Add(itemSlot);
            }
        }

        public void SetBossName(string name)
        {
            if(_bossName != null)
            {
                _bossName.text = name;
            }
        }

        /// <summary>
        /// Finds the clicked slot through UIItemSlot.current and ignores it when the slot has no
        /// user data.
        /// </summary>
        private void OnClickRewardItem()
        {
            UIItemSlot itemSlot = UIItemSlot.current;
            if(itemSlot == null || itemSlot.GetUserData() == null)
            {
                return;
            }

            // The user data must be a boxed ushort, or the cast throws.
            ushort itemTempID = (ushort)itemSlot.GetUserData();
            
            ItemDetailLogic.Instance().ShowItemDetail(itemTempID, 0);
        }

        public void SetRemainCount(string remainCount)
        {
            if (_remainCount != null)
            {
                _remainCount.text = remainCount;
            }
        }

        public void SetRule(string rule)
        {
            if (_rule != null)
            {
                _rule.text = rule;
            }
        }

        /// <summary>
        /// Calls enterHandle when it is set. Subclasses that override this bypass it.
        /// </summary>
        protected virtual void OnEnterButtonClicked()
        {
            if(null != enterHandle)
            {
                enterHandle();
            }
        }

        /// <summary>
        /// Disabling goes through the button's isEnabled property, which is a different switch from
        /// the component enabled flag used by SetEnterButtonEnabled.
        /// </summary>
        public void SetEnterButtonDisable(bool disable)
        {
            if(_enterButton != null)
            {
                _enterButton.isEnabled = !disable;
            }
        }

        public GameObject GetAvatarContainer()
        {
            return _avatarContainer;
        }

        public void SetOpenCondition(string condition)
        {
            if (_openCondition != null)
            {
                _openCondition.text = condition;
            }
        }

        public void SetCombatValue(string value)
        {
            if (_combatValue != null)
            {
                _combatValue.text = value;
            }
        }

        /// <summary>
        /// Draws the icon and the count for reward slot index, and ignores an index outside the
        /// collected slots. Only itemID and itemCount are used here.
        /// </summary>
        public void SetRewardItem(int index, ushort itemID, string itemCount, string quality, string fxName, ushort itemTempID)
        {
            if (index < 0 || index >= _rewardItems.Count)
            {
                return;
            }

            UIItemSlot itemSlot = _rewardItems[index];
            if (itemSlot != null)
            {
                UIAssets.UpdateItemIcon(itemSlot, itemID);
                itemSlot.SetCount(itemCount);
            }
        }

        /// <summary>
        /// Empties every slot and clears its user data.
        /// </summary>
        public void ClearRewardItem()
        {
            for (int i = 0; i < _rewardItems.Count; ++i)
            {
                UIItemSlot itemSlot = _rewardItems[i];
                if (itemSlot == null)
                {
                    continue;
                }
                // Clearing the user data makes later clicks on this slot return early in
                // OnClickRewardItem.
                itemSlot.SetUserData(null);
                itemSlot.DeleteItem();
            }
        }

        /// <summary>
        /// Sets the button component's enabled flag, which is a different switch from the isEnabled
        /// property used by SetEnterButtonDisable.
        /// </summary>
        public void SetEnterButtonEnabled(bool flag)
        {
            if(_enterButton != null)
            {
                _enterButton.enabled = flag;
            }
        }

        /// <summary>
        /// Remaining count, rule and boss name are not reset here.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            SetTitle(string.Empty);
            SetOpenCondition(string.Empty);
            SetCombatValue(string.Empty);
            ClearRewardItem();
        }
    };
};
