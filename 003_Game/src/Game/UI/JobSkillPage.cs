/*
 * Drives a job-skill screen with two views. The paper view shows up to five skill leaves with
 * labels, an introduction and a learn button. The info view shows cost labels, an upgrade button,
 * a max-level label and a property list. SetSkillLeavesVisible(bool) shows one container and hides
 * the other, and SetMaxLevel swaps the upgrade controls for the max-level label. Button clicks go
 * to the SpellLogic singleton; the public setters only change text, visibility, the background
 * texture, list rows and the success particles. NextSkillInfo, a separate component, shows
 * next-level figures, and its buttons also forward to SpellLogic.
 */
using Engine.UI;
using Data;
using Game.GameLogic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI
{
    public class JobSkillPage : UIPage
    {
        UILabel _indrotance = null;

        UIButton _learnButton = null;
        List<UISprite> _leaves = null;
        List<UILabel> _leavesLabel = null;

        UIWidget _leavesContainer = null;

        UIWidget _skillInfoContainer = null;

        UILabel _skillName = null;
        UILabel _consumeMoney = null;
        UILabel _consumeEF = null;
        UILabel _cost = null;

        UIButton _levelUp = null;

        UIButton _addConsumeEF = null;

        UIListCtrl _properties = null;

        UILabel _maxLevel = null;

        /// <summary>
        /// Particle systems found under SuccessFX; Awake stops them and ShowSuccessFX plays them
        /// together.
        /// </summary>
        UnityEngine.ParticleSystem[] _successFx = null;

        UIImage _imageSkillBg = null;

        /// <summary>
        /// Background sprite of the money cost, which SetMaxLevel hides along with the other
        /// upgrade costs.
        /// </summary>
        UISprite moneyBg = null;

        protected override void Awake()
        {
            base.Awake();

            _indrotance = GetChild<UILabel>("SkillPaperContainer/SkillIntroduce");
            _leavesContainer = GetChild<UIWidget>("SkillPaperContainer");
            _skillInfoContainer = GetChild<UIWidget>("SkillInfoContainer");

            _skillName = GetChild<UILabel>("SkillName");
            _consumeMoney = GetChild<UILabel>("SkillInfoContainer/ConsumeMoney/Label");
            this.moneyBg = this.GetChild<UISprite>("SkillInfoContainer/ConsumeMoney");

            _consumeEF = GetChild<UILabel>("SkillInfoContainer/ConsumeEF");
            _maxLevel = GetChild<UILabel>("SkillInfoContainer/MaxLevel");
            _imageSkillBg = AddComponentToChild<UIImage>("JobSkillBg");

            _cost = GetChild<UILabel>("SkillInfoContainer/Cost", false);

            _leaves = new List<UISprite>();
            _leavesLabel = new List<UILabel>();
            UISprite sprite = null;
            UILabel label = null;
            // Paper i+1 lands at index i of _leaves and its label at index i of _leavesLabel. That
            // is the index taken by SetSkillLeavesVisible(int, bool) and SetSkillLeavesLabel; for
            // example, idx 0 is SkillPaper1.
            for (int i = 0; i < 5; ++i)
            {
                sprite = GetChild<UISprite>("SkillPaperContainer/SkillPaper" + (i + 1));
                if (sprite == null)
                    return;
                _leaves.Add(sprite);

                label = GetChild<UILabel>("SkillPaperContainer/SkillPaper" + (i + 1) + "/Label");
                if (label == null)
                    return;
                _leavesLabel.Add(label);
            }

            GameObject goFx = GetChildObject("SuccessFX",false);
            if (goFx != null)
            {
                // Stopping each system here keeps the success effect idle until ShowSuccessFX
                // plays it.
                _successFx = goFx.GetComponentsInChildren<UnityEngine.ParticleSystem>();
                foreach (UnityEngine.ParticleSystem ps in _successFx)
                {
                    ps.Stop();
                }
            }

            _learnButton = GetChild<UIButton>("SkillPaperContainer/LearnButton");
            if (_learnButton != null)
                EventDelegate.Add(_learnButton.onClick, OnClickLearn);
            _levelUp = GetChild<UIButton>("SkillInfoContainer/UpgradeButton");
            if (_levelUp != null)
                EventDelegate.Add(_levelUp.onClick, OnClickUpgrade);

            _addConsumeEF = GetChild<UIButton>("SkillInfoContainer/AddConsumeEF", false);
            if (_addConsumeEF != null)
                EventDelegate.Add(_addConsumeEF.onClick, OnClickAddPublicSpellExp);

            // The property list is created only when its ListItem template exists. Otherwise
            // _properties stays null, and AddProperty and RemoveAllProperty do nothing.
            GameObject goItem = GetChildObject("PropertyListPanel/PropertyList/ListItem",false);

            if (goItem != null)
            {
                _properties = AddComponentToChild<UIListCtrl>("PropertyListPanel/PropertyList");
                // Rows use the wing property row and data types; each row's user data is its
                // propertyIndex.
                _properties.SetListener(new ListCtrlListener<WingPropertyListItem, WingPropertyListItemData>(goItem, _properties.gameObject));
            }
        }

        public void ShowSuccessFX()
        {
            if (_successFx != null)
            {
                foreach (UnityEngine.ParticleSystem ps in _successFx)
	            {
                    ps.Play();
	            }
            }
        }
        public void SetJobSkillImagePath(string path)
        {
            if (_imageSkillBg != null)
                _imageSkillBg.SetTexture(path, 500);
        }

        /// <summary>
        /// With maxLevelVisible true, only the MaxLevel label shows. The upgrade button, ConsumeEF
        /// label, money background, Cost label and add button are hidden whatever
        /// consumePublicEfShow is. With false, the upgrade button, ConsumeEF label and money
        /// background show. Cost and the add button show only if consumePublicEfShow is also true.
        /// For example, (false, false) shows the upgrade button but hides Cost.
        /// </summary>
        public void SetMaxLevel(bool consumePublicEfShow,bool maxLevelVisible)
        {
            if (_maxLevel != null)
                _maxLevel.isVisible = maxLevelVisible;
            if (_levelUp != null)
                _levelUp.isVisible = !maxLevelVisible;
            if (_consumeEF != null)
                _consumeEF.isVisible = !maxLevelVisible;
            if (this.moneyBg != null)
                this.moneyBg.isVisible = !maxLevelVisible;
            if(_cost != null)
                _cost.isVisible = !maxLevelVisible && consumePublicEfShow;
            if (_addConsumeEF != null)
                _addConsumeEF.isVisible = !maxLevelVisible && consumePublicEfShow;
            
        }

        public void AddProperty(WingPropertyListItemData item)
        {
            if (_properties != null)
                _properties.AddItem(item, item.propertyIndex);
        }

        public void RemoveAllProperty()
        {
            if (_properties != null)
                _properties.RemoveAllItem();
        }

        /// <summary>
        /// Updates or inserts by propertyIndex: a known index updates its row in place, and an
        /// unknown one appends a new row.
        /// </summary>
        public void UpdatePropertyItem(WingPropertyListItemData item)
        {
            int index = _properties.GetItemIndexByUserData(item.propertyIndex,true);
            if (index == -1)
            {
                _properties.AddItem(item, item.propertyIndex);
            }else
            {
                _properties.UpdateItemAt(index, item);
            }  
        }

        void OnClickLearn()
        {
            SpellLogic.Instance().OnTriggerLearnBtn();
        }

        void OnClickUpgrade()
        {
            SpellLogic.Instance().OnTriggerUpgradeBtn();
        }

        void OnClickAddPublicSpellExp()
        {
            SpellLogic.Instance().AddPublicSpellExp();
        }

        public void SetSkillLeavesVisible(int idx, bool visible)
        {
            UISprite sprite = _leaves[idx];
            if (sprite != null)
                sprite.isVisible = visible;
        }

        public void SetSkillLeavesLabel(int idx, string text)
        {
            // Indices outside the label list, negative ones included, are ignored.
            if (idx < 0 || idx >= _leavesLabel.Count)
                return;
            UILabel label = _leavesLabel[idx];
            if (label == null)
                return;
            label.text = text;
        }

        public void SetLearnButtonVisible(bool val)
        {
            if (_learnButton != null)
                _learnButton.isVisible = val;
        }

        public void SetSkillName(string skillName)
        {
            if (_skillName != null)
                _skillName.text = skillName;
        }

        /// <summary>
        /// true shows the paper container and hides the info container; false does the reverse.
        /// </summary>
        public void SetSkillLeavesVisible(bool val)
        {
            if (_leavesContainer != null)
                _leavesContainer.isVisible = val;
            if (_skillInfoContainer != null)
                _skillInfoContainer.isVisible = !val;
        }

        public void SetIndrotance(string text)
        {
            if (_indrotance != null)
                _indrotance.text = text;
        }

        public void SetConsumeMoney(string text)
        {
            if (_consumeMoney != null)
                _consumeMoney.text = text;
        }

        /// <summary>
        /// Writes to the Cost label, which SetMaxLevel shows only when consumePublicEfShow is true
        /// and the skill is not at max level.
        /// </summary>
        public void SetConsumeEF(string text)
        {
            if (_cost != null)
                _cost.text = text;
        }

        /// <summary>
        /// Writes to the ConsumeEF label, which SetMaxLevel hides at max level.
        /// </summary>
        public void SetLevel(string text)
        { 
            if (_consumeEF != null)
                _consumeEF.text = text;
        }
    }

    /// <summary>
    /// Next-level panel with text setters for hurt, spell exp, money and level, plus buy-exp,
    /// level-up and optional auto-remake buttons. Each button calls one SpellLogic trigger.
    /// </summary>
    public class NextSkillInfo : UIComponent
    {
        UILabel _hurt = null;
        UILabel _spellExp = null;

        UILabel _money = null;       
        UILabel _upLevel = null;

        UIButton _addSpellExp = null;
        UIButton _upLevelButton = null;

        UIButton _autoRemake = null;

        protected override void Awake()
        {
            base.Awake();

            _hurt = GetChild<UILabel>("Hurt");
            _spellExp = GetChild<UILabel>("SpellExp");
            _money = GetChild<UILabel>("Money");
            _addSpellExp = GetChild<UIButton>("AddSpellExp");
            _upLevelButton = GetChild<UIButton>("UpLevelButton");
            _upLevel = GetChild<UILabel>("UpLevel", false);

            _autoRemake = GetChild<UIButton>("AutoRemake", false);

            if (_addSpellExp != null)
                EventDelegate.Add(_addSpellExp.onClick, OnClickBuySpellExp);
            if (_upLevelButton != null)
                EventDelegate.Add(_upLevelButton.onClick, OnClickSkillLevelUp);

            if (_autoRemake != null) 
                EventDelegate.Add(_autoRemake.onClick, OnClickAutoRemake);

            // The local holds the negation of the config flag, so the auto-remake button is
            // visible only while that flag is false.
            bool review = !GameConfig.REVIEW;
            this.ShowAutoRemake(review);
        }

        private void ShowAutoRemake(bool val)
        {
            if (_autoRemake != null)
            {
                _autoRemake.isVisible = val;
            }
        }

        void OnClickAutoRemake()
        {
            SpellLogic.Instance().OnTriggerAutoRemake();
        }

        void OnClickBuySpellExp()
        {
            SpellLogic.Instance().OnTriggerBuySpellExp();
        }

        void OnClickSkillLevelUp()
        {
            SpellLogic.Instance().OnTriggerSkillLevelUp();
        }

        public void SetSKillHurt(string val)
        {
            if (_hurt != null)
                _hurt.text = val;
        }

        public void SetSkillSpellExp(string val)
        {
            if (_spellExp != null)
                _spellExp.text = val;
        }

        public void SetSkillMoney(string val)
        {
            if (_money != null)
                _money.text = val;
        }

        public void SetUpLevel(string val)
        {
            if (_upLevel != null)
                _upLevel.text = val;
        }

        /// <summary>
        /// Blanks all four text labels and leaves the buttons as they are.
        /// </summary>
        public void Clear()
        {
            SetSKillHurt(string.Empty);
            SetSkillSpellExp(string.Empty);
            SetSkillMoney(string.Empty);
            SetUpLevel(string.Empty);
        }
    }
}
