/*
 * Drives the skill tree page. Awake binds four base-skill slots, a dictionary-backed tree of
 * SkillTreeItem nodes built from a template child, and the labels and buttons of the current and
 * next skill info panels. Callers push content through the setters, and button clicks go straight
 * to SpellLogic. Slot setters take an index from 0 to 3 and silently ignore anything outside the
 * list; tree nodes are addressed by the basetSkillTemplateID they were added under. The setters
 * need Awake to have run, and most are no-ops when their widget was not found.
 */
namespace Game.UI
{
    using Data;
    using Engine.Pool;
    using Engine.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class SkillTreePage : UIPage, global::Game.GameLogic.ICraftProductUIListener
    {
        private UIItemSlot _consumeItem;
        private UIButton _m_SkillLevelUpButton;
        private UIButton _m_SkillRemakeButton;
        private UISprite _m_SkillTreeBackground;
        private UIDictionaryCtrl _m_SkillTreeDictionaryCtrl;
        /// <summary>
        /// Number of base-skill slots; Awake's loop uses the same count of 4 as a literal.
        /// </summary>
        public const int BASE_SKILL_COUNT = 4;
        /// <summary>
        /// Index i holds the slot bound to child SkillPanel/BaseSkill/ListItem{i}; every
        /// index-based method checks against this list's Count.
        /// </summary>
        private List<global::Game.UI.BaseSkillItem> _baseSkillItems;
        private GameObject _cSkillMainInfo;
        private GameObject _cSkillNextInfo;
        public const int SKILL_GROUND = 100;
        private UIButton _upLevelButton;
        /// <summary>
        /// The _userSkill* labels belong to CurrentSkillInfo, while the _next* and _consume* labels
        /// belong to NextSkillInfo.
        /// </summary>
        private UILabel _userSkillLevelLabel;
        private UILabel _userSkillTypeLabel;
        private UILabel _userSkillCDLabel;
        private UILabel _userSkillInfoLabel;
        private UILabel _nextSkillInfoLabel;
        private UILabel _nextSkillLevel;
        private UILabel _consumeSpellExpLabel;
        private UILabel _consumeMoneyLabel;
        private UILabel _nextTitleLabel;
        private UILabel _currentTitleLabel;
        private UILabel _leftSkillNameLabel;
        private UILabel _rightSkillNameLabel;

        protected override void Awake()
        {
            base.Awake();
            this._baseSkillItems = new List<BaseSkillItem>();
            // Binds children ListItem0 through ListItem3, and this list order is the index order
            // every SetBaseSkill* method uses.
            for (int i = 0; i < 4; i++)
            {
                global::Game.UI.BaseSkillItem item = base.AddComponentToChild<global::Game.UI.BaseSkillItem>("SkillPanel/BaseSkill/ListItem" + i, true);
                this._baseSkillItems.Add(item);
            }
            this._m_SkillTreeBackground = base.GetChild<UISprite>("SkillPanel/Background", true);
            this._m_SkillTreeDictionaryCtrl = base.AddComponentToChild<UIDictionaryCtrl>("SkillPanel/SkillTree", true);
            // Template child handed to the listener together with the tree's own object; unless
            // both are found, no listener is set.
            GameObject childObject = base.GetChildObject("SkillPanel/SkillTree/SkillItem", true);
            if ((this._m_SkillTreeDictionaryCtrl != null) && (childObject != null))
            {
                this._m_SkillTreeDictionaryCtrl.SetListener(new ListCtrlListener<SkillTreeItem, SkillTreeItemData>(childObject, this._m_SkillTreeDictionaryCtrl.gameObject));
            }
            this._userSkillTypeLabel = base.GetChild<UILabel>("SkillMainInfo/CurrentSkillInfo/SkillType", true);
            this._userSkillLevelLabel = base.GetChild<UILabel>("SkillMainInfo/CurrentSkillInfo/SkillLevel", true);
            this._userSkillCDLabel = base.GetChild<UILabel>("SkillMainInfo/CurrentSkillInfo/SkillCD", true);
            this._userSkillInfoLabel = base.GetChild<UILabel>("SkillMainInfo/CurrentSkillInfo/ItemListPanel/SkillInfo", true);
            this._nextSkillInfoLabel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/ItemListPanel/Desc", true);
            this._nextSkillLevel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/UpLevel", true);
            this._consumeSpellExpLabel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/SpellExp", true);
            this._consumeMoneyLabel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/Money", true);
            // The single consume slot; its click goes to SpellLogic without reading the slot's
            // user data.
            this._consumeItem = base.AddComponentToChild<UIItemSlot>("SkillMainInfo/NextSkillInfo/ConsumeItem0", true);
            if (null != this._consumeItem)
            {
                EventDelegate.Add(this._consumeItem.onClick, new EventDelegate.Callback(this.OnConsumeItemClick));
            }
            this._cSkillNextInfo = base.GetChildObject("SkillMainInfo/NextSkillInfo", true);
            // _cSkillMainInfo is the parent of _cSkillNextInfo, found just above.
            this._cSkillMainInfo = base.GetChildObject("SkillMainInfo", true);
            this._nextTitleLabel = base.GetChild<UILabel>("SkillMainInfo/NextSkillInfo/NextTitle", true);
            this._currentTitleLabel = base.GetChild<UILabel>("SkillMainInfo/CurrentSkillInfo/CurrentTitle", true);
            this._leftSkillNameLabel = base.GetChild<UILabel>("SkillPanel/LeftSkill", true);
            this._rightSkillNameLabel = base.GetChild<UILabel>("SkillPanel/RightSkill", true);
            this._upLevelButton = base.GetChild<UIButton>("SkillMainInfo/NextSkillInfo/UpLevelButton", true);
            if (null != this._upLevelButton)
            {
                EventDelegate.Add(this._upLevelButton.onClick, new EventDelegate.Callback(this.OnLevelUpClick));
            }
            this._m_SkillRemakeButton = base.GetChild<UIButton>("SkillMainInfo/NextSkillInfo/AutoRemake", true);
            if (null != this._m_SkillRemakeButton)
            {
                EventDelegate.Add(this._m_SkillRemakeButton.onClick, new EventDelegate.Callback(this.OnAutoLevelUpClick));
            }
            this._m_SkillLevelUpButton = base.GetChild<UIButton>("SkillMainInfo/NextSkillInfo/Activate", true);
            if (null != this._m_SkillLevelUpButton)
            {
                EventDelegate.Add(this._m_SkillLevelUpButton.onClick, new EventDelegate.Callback(this.OnActivateClick));
            }
        }

        /// <summary>
        /// Returns 0 for an index outside 0..3, which cannot be told apart from a slot whose id was
        /// never set.
        /// </summary>
        public ushort GetBaseSkillID(int index)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                return this._baseSkillItems[index].GetSkillID();
            }
            return 0;
        }

        /// <summary>
        /// This handler and the three below carry no state and send no ids; SpellLogic decides what
        /// each click does.
        /// </summary>
        private void OnActivateClick()
        {
            global::Game.GameLogic.SpellLogic.Instance().OnTriggerActivate();
        }

        private void OnAutoLevelUpClick()
        {
            global::Game.GameLogic.SpellLogic.Instance().OnTriggerAutoLevelUp();
        }

        private void OnLevelUpClick()
        {
            global::Game.GameLogic.SpellLogic.Instance().OnTriggerLevelUp();
        }

        private void OnConsumeItemClick()
        {
            global::Game.GameLogic.SpellLogic.Instance().OnTriggerSkillTreeConsumeItem();
        }

        /// <summary>
        /// Changes only the visibility of the AutoRemake button; its click handler stays attached.
        /// </summary>
        public void SetAutoRemakeVisible(bool value)
        {
            if (null != this._m_SkillRemakeButton)
            {
                this._m_SkillRemakeButton.isVisible = value;
            }
        }

        /// <summary>
        /// Keys the node by basetSkillTemplateID, the same value SkillTreeItem stores as user data,
        /// so GetSkillTreeItem and EnableSkillItem must be given that id.
        /// </summary>
        public void AddSkillTreeItem(SkillTreeItemData itemData)
        {
            if (null != this._m_SkillTreeDictionaryCtrl)
            {
                this._m_SkillTreeDictionaryCtrl.AddItem(itemData, itemData.basetSkillTemplateID);
            }
        }

        /// <summary>
        /// Shows or hides the button found at NextSkillInfo/Activate.
        /// </summary>
        public void SetActivateVisible(bool value)
        {
            if (null != this._m_SkillLevelUpButton)
            {
                this._m_SkillLevelUpButton.isVisible = value;
            }
        }

        /// <summary>
        /// The atlasName argument is applied as the slot's sprite name.
        /// </summary>
        public void SetBaseSkillIcon(int index, string atlasName)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].SetIcon(atlasName);
            }
        }

        public void SetBaseSkillID(int index, ushort skillId)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].SetSkillId(skillId);
            }
        }

        public void SetBaseSkillLevel(int index, string showedString)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].SetSkillLevel(showedString);
            }
        }

        public void SetBaseSkillRedPointVisible(int index, bool flag)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].SetRedPointVisible(flag);
            }
        }

        /// <summary>
        /// Hides the whole slot component, whereas EnableBaseSkill leaves the slot shown and only
        /// changes its button.
        /// </summary>
        public void SetBaseSkillVisible(int index, bool flag)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].isVisible = flag;
            }
        }

        /// <summary>
        /// Fills the one consume slot; each value goes to the matching UIItemSlot setter, and level
        /// defaults to 0.
        /// </summary>
        public void SetConsumeItemInfo(int index, UIAtlas atlas, string iconSprite, string count, string quality, string qualityFX, ushort level = 0)
        {
            if (null != this._consumeItem)
            {
                this._consumeItem.SetIcon(iconSprite);
                this._consumeItem.SetCount(count);
                this._consumeItem.SetAtlas(atlas);
                this._consumeItem.SetQuality(quality);
                this._consumeItem.SetQualityFX(qualityFX);
                this._consumeItem.SetLevel(level);
            }
        }

        /// <summary>
        /// The label setters from here on assign the given string as is and do nothing when the
        /// label was not found, so a missing child object fails silently.
        /// </summary>
        public void SetConsumeMoney(string value)
        {
            if (null != this._consumeMoneyLabel)
            {
                this._consumeMoneyLabel.text = value;
            }
        }

        public void SetCurrentSkillCD(string value)
        {
            if (null != this._userSkillCDLabel)
            {
                this._userSkillCDLabel.text = value;
            }
        }

        public void SetCurrentSkillInfo(string value)
        {
            if (null != this._userSkillInfoLabel)
            {
                this._userSkillInfoLabel.text = value;
            }
        }

        public void SetCurrentSkillLevel(string value)
        {
            if (null != this._userSkillLevelLabel)
            {
                this._userSkillLevelLabel.text = value;
            }
        }

        public void SetCurrentTitle(string value)
        {
            if (null != this._currentTitleLabel)
            {
                this._currentTitleLabel.text = value;
            }
        }

        /// <summary>
        /// Sets the slot's UIButton.isEnabled while the slot stays visible.
        /// </summary>
        public void EnableBaseSkill(int index, bool flag)
        {
            if ((index >= 0) && (index < this._baseSkillItems.Count))
            {
                this._baseSkillItems[index].EnableBaseSkill(flag);
            }
        }

        /// <summary>
        /// skillID is used as the dictionary key, so it must be the node's basetSkillTemplateID;
        /// passing false shows the node's mask.
        /// </summary>
        public void EnableSkillItem(ushort skillID, bool troggle)
        {
            if (null != this._m_SkillTreeDictionaryCtrl)
            {
                SkillTreeItem item2 = (SkillTreeItem) this._m_SkillTreeDictionaryCtrl.GetItem(skillID);
                if (null != item2)
                {
                    item2.EnableSkillItem(troggle);
                }
            }
        }

        /// <summary>
        /// Returns null when the tree control is missing; the key is a basetSkillTemplateID.
        /// </summary>
        public SkillTreeItem GetSkillTreeItem(ushort key)
        {
            if (null != this._m_SkillTreeDictionaryCtrl)
            {
                return (SkillTreeItem) this._m_SkillTreeDictionaryCtrl.GetItem(key);
            }
            return null;
        }

        public void SetLeftSkillName(string leftSkillName)
        {
            if (null != this._leftSkillNameLabel)
            {
                this._leftSkillNameLabel.text = leftSkillName;
            }
        }

        /// <summary>
        /// Uses SetActive on the NextSkillInfo object, which deactivates all of its children too.
        /// </summary>
        public void SetNextLevelInfoVisible(bool value)
        {
            if (null != this._cSkillNextInfo)
            {
                this._cSkillNextInfo.SetActive(value);
            }
        }

        public void SetNextSkillDesc(string value)
        {
            if (null != this._nextSkillInfoLabel)
            {
                this._nextSkillInfoLabel.text = value;
            }
        }

        public void SetNextSkillLevel(string value)
        {
            if (null != this._nextSkillLevel)
            {
                this._nextSkillLevel.text = value;
            }
        }

        public void SetNextTitle(string value)
        {
            if (null != this._nextTitleLabel)
            {
                this._nextTitleLabel.text = value;
            }
        }

        public void SetRightSkillName(string rightSkillName)
        {
            if (null != this._rightSkillNameLabel)
            {
                this._rightSkillNameLabel.text = rightSkillName;
            }
        }

        /// <summary>
        /// Empties the tree control; the base-skill slots are not affected.
        /// </summary>
        public void RemoveAllSkillTreeItem()
        {
            if (null != this._m_SkillTreeDictionaryCtrl)
            {
                this._m_SkillTreeDictionaryCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// Base slots are searched first. The first slot whose id matches is clicked, which selects
        /// it and notifies SpellLogic, and the tree is not consulted. Example: with slots holding
        /// 101, 102, 0, 0 and skillID 102, slot 1 is clicked; with skillID 0, slot 2 matches first.
        /// Otherwise the id is looked up as a tree key, and a found node is selected and SpellLogic
        /// is told about skillID.
        /// </summary>
        public void SetSelectSkill(ushort skillID)
        {
            for (int i = 0; i < this._baseSkillItems.Count; i++)
            {
                if (this._baseSkillItems[i].GetSkillID() == skillID)
                {
                    this._baseSkillItems[i].OnClickSkillButton();
                    return;
                }
            }
            SkillTreeItem item2 = (SkillTreeItem) this._m_SkillTreeDictionaryCtrl.GetItem(skillID);
            if (null != item2)
            {
                item2.SetSelect(true);
                global::Game.GameLogic.SpellLogic.Instance().UpdateSkillTreeSkillInfo(skillID);
            }
        }

        /// <summary>
        /// Deactivates the whole SkillMainInfo object; NextSkillInfo is its child, so it is hidden
        /// too, whatever SetNextLevelInfoVisible last set.
        /// </summary>
        public void SetSkillInfoVisible(bool val)
        {
            if (null != this._cSkillMainInfo)
            {
                this._cSkillMainInfo.SetActive(val);
            }
        }

        /// <summary>
        /// atlasName is applied as the background sprite name.
        /// </summary>
        public void SetSkillTreeBackground(string atlasName)
        {
            if (null != this._m_SkillTreeBackground)
            {
                this._m_SkillTreeBackground.spriteName = atlasName;
            }
        }

        public void SetSkillType(string value)
        {
            if (null != this._userSkillTypeLabel)
            {
                this._userSkillTypeLabel.text = value;
            }
        }

        public void SetSpellExp(string value)
        {
            if (null != this._consumeSpellExpLabel)
            {
                this._consumeSpellExpLabel.text = value;
            }
        }

        public void SetSuccessRate(string value)
        {
        }

        /// <summary>
        /// Shows or hides the level-up button; its click handler stays registered.
        /// </summary>
        public void SetUpLevelButtonVisible(bool value)
        {
            if (null != this._upLevelButton)
            {
                this._upLevelButton.isVisible = value;
            }
        }
    }
}
