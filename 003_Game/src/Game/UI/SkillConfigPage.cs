/*
 * Builds the skill configuration UI. SkillConfigPage holds five SkillConfigSlot widgets and a list
 * control. The slots are the children Skill1 to Skill5, and each carries its 0-based index as user
 * data. The list's rows are SkillConfigItem views filled from pooled SkillConfigItemData and keyed
 * by skillTemplateID. Game logic adds, updates and removes rows by that id and sets each slot's
 * icon, lock state and unlock text. Clicks on slots and on the switch button go to SpellLogic.
 * SkillMainInfo shows a skill's level, cooldown, type and description, passes next-level figures
 * to its NextSkillInfo child, and plays an upgrade effect; SkillPage only runs the base Awake.
 */
using System.Collections.Generic;
using Engine.UI;
using World;
using Game.GameLogic;
using UnityEngine;
using Engine;

namespace Game.UI
{
    public class SkillConfigPage : UIPage
    {
        /// <summary>
        /// Always holds five entries whose positions are the slot indices; an entry is null when
        /// its child object is missing.
        /// </summary>
        private List<SkillConfigSlot>           _skillSolts;
        private UIListCtrl                      _skillList;
        private UIButton                        _martialSwitchBtn;

        protected override void Awake()
        {
            base.Awake();

            const int maxSkillSlotCount = 5;

            _skillSolts = new List<SkillConfigSlot>();

            SkillConfigSlot skillSlot;
            for (int i = 0; i < maxSkillSlotCount; ++i)
            {
                // Child names are 1-based, so i = 0 looks up "Skill1" and i = 4 looks up "Skill5".
                skillSlot = AddComponentToChild<SkillConfigSlot>("Skill" + (i + 1));
                if (skillSlot != null)
                {
                    // The 0-based index is read back as an int by SkillConfigSlot._OnButtonClicked
                    // when the slot is clicked.
                    skillSlot.SetUserData(i);
                }

                // A null slot is added as well, so the entries after it keep their indices;
                // SetSkillSlotInfo checks for null before use.
                _skillSolts.Add(skillSlot);
            }


            _skillList = AddComponentToChild<UIListCtrl>("SkillPanel/Grid");
            GameObject skillItem = GetChildObject("SkillPanel/Grid/ListItem", true);

            if (_skillList != null)
            {
                // The listener gets the ListItem template object and the grid object, and its type
                // parameters tie the rows to SkillConfigItem and their data to
                // SkillConfigItemData.
                _skillList.SetListener(new ListCtrlListener<SkillConfigItem, SkillConfigItemData>(skillItem, _skillList.gameObject));
                EventDelegate.Add(_skillList.onChange, _OnSkillListItemSelected);
            }
            
            _martialSwitchBtn = GetChild<UIButton>("MartialSwitchButton");
            if (_martialSwitchBtn != null)
            {
                EventDelegate.Add(_martialSwitchBtn.onClick, _OnMartialSwitchButtonClicked);
            }
        }

        private void _OnMartialSwitchButtonClicked()
        {
            SpellLogic.Instance().OnTriggerConfigSwitchButton();
        }

        private void _OnSkillListItemSelected()
        {
            UIListCtrl ctrl = UIListCtrl.current;
            if (ctrl == null)
                return;

            int selItemIndex = ctrl.GetSelItem();
        }

        public void SetSkillSlotInfo(int slotIndex, bool locked, string iconName, string unlockInfo)
        {
            // Only indices 0 to 4 reach a slot; any other index is ignored without an error.
            if (slotIndex < 0 || slotIndex >= _skillSolts.Count)
                return;

            SkillConfigSlot slot = _skillSolts[slotIndex];
            if (slot == null)
                return;

            slot.SetSkillIcon(iconName);
            slot.SetSKillSlotLock(locked);
            slot.SetUnlockInfo(unlockInfo);
        }

        public void AddSkill(SkillConfigItemData skillItemData)
        {
            if (_skillList != null)
            {
                // The skillTemplateID given as user data is the key that UpdateSkill, RemoveSkill
                // and IsUserDataEqual later match on.
                _skillList.AddItem(skillItemData, skillItemData.skillTemplateID);
            }
        }

        public void UpdateSkill(SkillConfigItemData skillItemData)
        {
            if (_skillList != null)
            {
                int itemIndex = _skillList.GetItemIndexByUserData(skillItemData.skillTemplateID);
                // An id that is not in the list is neither updated nor added.
                if (itemIndex == -1)
                    return;

                _skillList.UpdateItemAt(itemIndex, skillItemData);
            }
        }

        public void RemoveSkill(ushort skillId)
        {
            if (_skillList != null)
            {
                _skillList.RemoveItemByUserData(skillId);
            }
        }

        public void RemoveAllSkill()
        {
            if (_skillList != null)
            {
                _skillList.RemoveAllItem();
            }
        }

        public int GetSelectIndexBySkill()
        {
            if (_skillList != null)
            {
                return _skillList.GetSelItem();
            }
            // Returns -1 when the list control is missing, and GetSelectSkillUserData returns null
            // in that case.
            return -1;
        }

        public object GetSelectSkillUserData()
        {
            if (_skillList != null)
            {
                return _skillList.GetSelItemUserData();
            }
            return null;
        }

        public void SetSelectIndexOfSkillList(int value)
        {
            if (_skillList != null)
            {
                _skillList.SetSelItem(value);
            }
        }

        public void SetSwitchButtonVisible(bool visible)
        {
            if (_martialSwitchBtn != null)
            {
                _martialSwitchBtn.isVisible = visible;
            }
        }
    }

    /// <summary>
    /// A list row for one skill. It keeps the plain skill name so that a change of selection can
    /// redraw the name with or without the highlight colour.
    /// </summary>
    public class SkillConfigItem : UIListItem, IListItemListener<SkillConfigItemData>
    {
        private UISprite                _skillIcon;
        private UISprite                _configFlag;
        private UILabel                 _skillName;
        private UILabel                 _skillLevel;
        private UILabel                 _spellName;

        private string                  _skillNameStr;

        protected override void Awake()
        {
            base.Awake();

            _skillIcon = GetChild<UISprite>("SkillIcon");
            _configFlag = GetChild<UISprite>("ConfigFlag");
            _skillName = GetChild<UILabel>("SkillName");
            _skillLevel = GetChild<UILabel>("SkillLevel");
            _spellName = GetChild<UILabel>("SpellName");
        }

        public void Assign(SkillConfigItemData data)
        {
            SetUserData(data.skillTemplateID);
            SetSkillIcon(data.skillIcon);
            SetConfigFlag(data.configFlag);
            SetSkillName(data.skillName);
            SetSkillLevel(data.skillLevel);
            SetSpellName(data.spellName);
        }

        public override void SetSelect(bool bSelect)
        {
            base.SetSelect(bSelect);

            // Called after base.SetSelect, so the cached name is drawn again using the _select
            // value read in SetSkillName.
            SetSkillName(_skillNameStr);
        }

        private void SetSkillIcon(string value)
        {
            if (_skillIcon != null)
            {
                _skillIcon.spriteName = value;
            }
        }

        private void SetConfigFlag(bool value)
        {
            if (_configFlag != null)
            {
                _configFlag.isVisible = value;
            }
        }

        private void SetSkillName(string value)
        {
            // Cached before the null check, so the name survives even when the label is missing
            // and is reused on later selection changes.
            _skillNameStr = value;
            if (_skillName != null)
            {
                if (_select == true)
                {
                    // A selected row shows its name wrapped in SKILL_NAME_SELECT_COLOR, and an
                    // unselected row shows the plain text.
                    _skillName.text = Data.GlobalStringData.FormatColorText(_skillNameStr, Data.GlobalStringData.SKILL_NAME_SELECT_COLOR);
                }
                else
                {
                    _skillName.text = _skillNameStr;
                }
            }
        }

        private void SetSkillLevel(string value)
        {
            if (_skillLevel != null)
            {
                _skillLevel.text = value;
            }
        }

        private void SetSpellName(string value)
        {
            if (_spellName != null)
            {
                _spellName.text = value;
            }
        }

        public override Engine.Pool.IPool Reset()
        {
            // Clears the cached name before the row goes back to the pool, so a reused row cannot
            // draw an old name on its next selection.
            _skillNameStr = string.Empty;
            return base.Reset();
        }
    }

    /// <summary>
    /// Pooled row data. Reset empties every field and returns the same instance, and ToPool hands
    /// it back to SimplePool.
    /// </summary>
    public class SkillConfigItemData : Engine.Pool.SimplePool<SkillConfigItemData>, IListItemDataListener, Engine.Pool.IPool<SkillConfigItemData>
    {
        public ushort                       skillTemplateID;
        public string                       skillIcon;
        public bool                         configFlag;
        public string                       skillName;
        public string                       skillLevel;
        public string                       spellName;

        public SkillConfigItemData()
        { }

        public SkillConfigItemData Reset()
        {
            skillTemplateID = 0;
            skillIcon = string.Empty;
            configFlag = false;
            skillName = string.Empty;
            skillLevel = string.Empty;
            spellName = string.Empty;
            return this;
        }

        public bool IsUserDataEqual(object userData)
        {
            // Unboxing needs a boxed ushort: an int or another type throws InvalidCastException,
            // and null throws NullReferenceException.
            var skillID = (ushort)userData;
            return skillTemplateID == skillID;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<SkillConfigItemData>.ToPool(this);
        }
    }

    /// <summary>
    /// One of the five skill slots. A click reports the slot's index to SpellLogic, and its lock
    /// state decides whether the unlock text is shown.
    /// </summary>
    public class SkillConfigSlot : UIComponent
    {
        public delegate void ClickHandle(object userData);

        private UIButton                        _btn;
        private UISprite                        _icon;
        private UILabel                         _unlockInfo;
        private bool                            _locked = true;

        public ClickHandle                  clickHandle;


        protected override void Awake()
        {
            base.Awake();

            _btn = GetChild<UIButton>("Button");
            _icon = GetChild<UISprite>("Icon");
            _unlockInfo = GetChild<UILabel>("UnlockInfo", false);

            if (_btn != null)
            {
                EventDelegate.Add(_btn.onClick, _OnButtonClicked);
            }
        }

        private void _OnButtonClicked()
        {
            // Assumes the page has given the slot an int as user data; a slot with no user data
            // would fail on this unboxing.
            SpellLogic.Instance().OnSkillSlotClicked((int)GetUserData());
        }

        public void SetSKillSlotLock(bool locked)
        {
            _locked = locked;
            if (_unlockInfo != null)
            {
                // The unlock text is visible exactly while the slot is locked.
                _unlockInfo.isVisible = locked;
            }
        }

        public void SetSkillIcon(string value)
        {
            if (_icon != null)
            {
                _icon.spriteName = value;
            }
        }

        public void SetUnlockInfo(string value)
        {
            if (_unlockInfo != null)
            {
                _unlockInfo.text = value;
            }
        }
    }

    /// <summary>
    /// Shows the current skill's level, cooldown, type and description. It forwards damage, cost
    /// and next-level text to NextSkillInfo and holds the upgrade particle effect.
    /// </summary>
    public class SkillMainInfo : UIComponent
    {
        private UILabel                     _skillLevel;
        private UILabel                     _skillCD;
        private UILabel                     _skillType;
        private UILabel                     _skillInfo;
        private UILabel                     _maxLevelLabel;
        private NextSkillInfo               _nextSkillInfo;

        private ParticleSystem[]            _upgradeFX;
        
        protected override void Awake()
        {
            base.Awake();

            _skillLevel = GetChild<UILabel>("SkillLevel");
            _skillCD = GetChild<UILabel>("SkillCD");
            _skillType = GetChild<UILabel>("SkillType");
            _skillInfo = GetChild<UILabel>("SkillInfo");
            _maxLevelLabel = GetChild<UILabel>("MaxSkillLevel");
            _nextSkillInfo = AddComponentToChild<NextSkillInfo>("NextSkillInfo");

            GameObject fxObj = GetChildObject("spell_up_eff", false);
            if (fxObj != null)
            {
                _upgradeFX = fxObj.GetComponentsInChildren<ParticleSystem>();
                // 修改 加载出来的特效的时候，要先关一下
                foreach (var item in _upgradeFX)
                {
                    item.Stop();
                }
            }
        }

        /// <summary>
        /// 显示升级成功的特效
        /// </summary>
        public virtual void ShowSuccessFX()
        {
            if (_upgradeFX != null)
            {
                foreach (var item in _upgradeFX)
                {
                    item.Play();
                }
            }
        }

        public void SetSkillLevel(string value)
        {
            if (_skillLevel != null)
            {
                _skillLevel.text = value;
            }
        }

        public void SetSkillCD(string value)
        {
            if (_skillCD != null)
            {
                _skillCD.text = value;
            }
        }

        public void SetSkillInfo(string value)
        {
            if (_skillInfo != null)
            {
                _skillInfo.text = value;
            }
        }

        public void SetSkillType(string value)
        {
            if (_skillType != null)
            {
                _skillType.text = value;
            }
        }

        /// <summary>
        /// Like the three setters below it, this passes the value on to NextSkillInfo and does
        /// nothing when that child is missing.
        /// </summary>
        public void SetSKillHurt(string value)
        {
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.SetSKillHurt(value);
            }
        }

        public void SetSkillSpellExp(string value)
        {
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.SetSkillSpellExp(value);
            }
        }

        public void SetSkillMoney(string value)
        {
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.SetSkillMoney(value);
            }
        }

        public void SetUpLevel(string value)
        {
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.SetUpLevel(value);
            }
        }

        public void SetNextSkillInfoVisible(bool visible)
        {
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.isVisible = visible;
            }

            if (_maxLevelLabel != null)
            {
                // The next-level panel and the max-level label are always shown opposite each
                // other, so passing false reveals the max-level label.
                _maxLevelLabel.isVisible = !visible;
            }
        }

        public void Clear()
        {
            SetSkillLevel(string.Empty);
            SetSkillCD(string.Empty);
            SetSkillInfo(string.Empty);
            SetSkillType(string.Empty);
            // Resetting brings back the next-level panel and hides the max-level label before
            // NextSkillInfo clears its own fields.
            SetNextSkillInfoVisible(true);
            if (_nextSkillInfo != null)
            {
                _nextSkillInfo.Clear();
            }
        }
    }

    /// <summary>
    /// Adds nothing of its own; Awake only runs the base setup.
    /// </summary>
    public class SkillPage : UIComponent
    {

        protected override void Awake()
        {
            base.Awake();
        }
    }
}
