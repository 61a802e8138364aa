/*
 * Builds the god weapon panels: a shared frame with a level star row, previous and next buttons
 * and a model anchor; an info page and a level-up page built on that frame; and a spell page that
 * places star items at free coordinates in a dictionary list keyed by star ID. Each Awake calls
 * base.Awake first and then looks up its own widgets by child path. Each setter writes text, a
 * sprite name or visibility only when its widget field is not null. The only event wired in these
 * classes is the info page's visibility toggle, which reports to GodWeaponLogic; everything else
 * is pushed in by callers. Pooled SpellStarItemData objects carry the star ID and position that
 * SpellStarItem applies in Assign.
 */
using System;
using UnityEngine;
using Engine.UI;

// 神器具体属性页面
namespace Game.UI
{
    /// <summary>
    /// Extends the shared frame with an activation condition, a level-up note, a totem icon, an
    /// exclusive-text label and a toggle whose checked state means the weapon is hidden.
    /// </summary>
    class GodWeaponInfoPage : GodWeaponPage
    {
        UILabel mActivateCondition;
        UILabel mLevelUpExplain;
        UISprite mTotemIcon;
        /// <summary>
        /// Checked means hidden. ShowGodWeapon writes the inverse of its argument, and
        /// ShowGodWeaponChange reports the inverse back. For example, ShowGodWeapon(true) leaves
        /// the box unchecked, and while it stays unchecked a change event reports true.
        /// </summary>
        UIToggle mIsVisible;
        UILabel mExclusive;

        public GodWeaponInfoPage()
        {

        }

        /// <summary>
        /// base.Awake runs first and fills the inherited star, button and model fields before the
        /// info-specific widgets are looked up. The change handler is attached only when the toggle
        /// was found.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            mTotemIcon = GetChild<UISprite>("Info/Explain/Icon");
            mActivateCondition = GetChild<UILabel>("Show/ActiveCondition");
            mLevelUpExplain = GetChild<UILabel>("Show/LevelUpExplain");
            mIsVisible = GetChild<UIToggle>("Show/IsVisible");
            mExclusive = GetChild<UILabel>("Exclusive");
            if (null != mIsVisible)
            {
                EventDelegate.Add(mIsVisible.onChange, ShowGodWeaponChange);
            }
        }

        public void SetSkillIcon(string icon)
        {
            if (null != mTotemIcon)
            {
                mTotemIcon.spriteName = icon;
            }
        }

        public void SetLevelUpExplainVisible(bool vis)
        {
            if (null != mLevelUpExplain)
            {
                mLevelUpExplain.isVisible = vis;
            }
        }

        public void SetLevelUpExplain(string expalin)
        {
            if (null != mLevelUpExplain)
            {
                mLevelUpExplain.text = expalin;
            }
        }

        public void SetActivateConditionDescVisible(bool vis)
        {
            if (null != mActivateCondition)
            {
                mActivateCondition.isVisible = vis;
            }
        }

        public void SetActivateConditionDesc(string desc)
        {
            if (null != mActivateCondition)
            {
                mActivateCondition.text = desc;
            }
        }

        /// <summary>
        /// Shows or hides the toggle widget itself, not the weapon; the weapon's shown state is set
        /// through ShowGodWeapon.
        /// </summary>
        public void SetGodWeaponIsVisible(bool vis)
        {
            if(null != mIsVisible)
            {
                mIsVisible.isVisible = vis;
            }
        }

        public void ShowGodWeapon(bool show)
        {
            if(null != mIsVisible)
            {
                // The value is negated because a checked box means the weapon is hidden.
                mIsVisible.value = !show;
            }
        }

        public void ShowGodWeaponChange()
        {
            // Sends the show state, which is the negation of the box, to GodWeaponLogic each time
            // onChange fires.
            Game.GameLogic.GodWeaponLogic.Instance().OnShowGodWeaponChange(!mIsVisible.value);
        }

        public override void Clear()
        {
            base.Clear();
        }

        public void SetExclusive(string textDesc)
        {
            if (null != mExclusive)
            {
                mExclusive.text = textDesc;
            }
        }
    }

    //神器升级界面
    class GodWeaponLevelUpPage : GodWeaponPage
    {
        /// <summary>
        /// The cost text, the level-up note and the currency icon are resolved by child path in
        /// Awake, after the inherited frame widgets.
        /// </summary>
        UILabel mConsumeLabel;
        UILabel mLevelUpExplain;
        UISprite mMoneySprite;

        public GodWeaponLevelUpPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mConsumeLabel = GetChild<UILabel>("Show/ConsumeLabel");
            mLevelUpExplain = GetChild<UILabel>("Show/LevelUpExplain");
            mMoneySprite = GetChild<UISprite>("Show/MoneyImg");
        }

        public void SetConsumeLabel(string consyme)
        {
            if (null != mConsumeLabel)
            {
                mConsumeLabel.text = consyme;
            }
        }

        public void SetConsumeLabelVisible(bool vis)
        {
            if (null != mConsumeLabel)
            {
                mConsumeLabel.isVisible = vis;
            }
        }

        public void SetLeveUpExplain(string explain)
        {
            if (null != mLevelUpExplain)
            {
                mLevelUpExplain.text = explain;
            }
        }

        public void SetLevelUpExplainVisible(bool vis)
        {
            if (null != mLevelUpExplain)
            {
                mLevelUpExplain.isVisible = vis;
            }
        }

        /// <summary>
        /// Switches the currency sprite through isActive, whereas the other visibility setters in
        /// these pages use isVisible.
        /// </summary>
        public void SetMoneyImg(bool vis)
        {
            if (null != mMoneySprite)
            {
                mMoneySprite.isActive = vis;
            }
        }
    }

    // 神器基本框架
    class GodWeaponPage : GodWeaponBasePage
    {
        /// <summary>
        /// Star row showing the weapon level. It is added as a component on Show/Levels rather than
        /// fetched, and Awake puts it in simple star mode.
        /// </summary>
        protected UIStarCtrl _levelStar;

        /// <summary>
        /// The previous and next buttons are only fetched here; no click handler is attached to
        /// them in this class.
        /// </summary>
        protected UIButton _previous;
        protected UIButton _next;
        /// <summary>
        /// Anchor object under Show/GodWeapon for the weapon model. It stays null when that child
        /// is missing, because transform.Find returns null, so GetGodWeaponModel can return null.
        /// </summary>
        protected GameObject _godWeaponModelPos;

        public GodWeaponPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            _levelStar = AddComponentToChild<UIStarCtrl>("Show/Levels");

            _previous = GetChild<UIButton>("Show/Prior");
            _next = GetChild<UIButton>("Show/Next");


            if (null != _levelStar)
            {
                _levelStar.SetSimpleStar(true);
            }

            Transform t =transform.Find("Show/GodWeapon");
            if (null != t)
            {
                _godWeaponModelPos = t.gameObject;
            }
            
        }



        public void SetLevelsVisible(bool vis)
        {
            if (null != _levelStar)
            {
                _levelStar.visible = vis;
            }
        }

        /// <summary>
        /// No range check is done here; the level goes straight to ShowStar.
        /// </summary>
        public void SetLevel(int level)
        {
            if (null != _levelStar)
            {
                _levelStar.ShowStar(level);
            }
        }

        public override void Clear()
        {
            base.Clear();
        }

        public GameObject GetGodWeaponModel()
        {
            return _godWeaponModelPos;
        }
    }

    // 技巧具体属性页面
    class GodWeaponSpellPage : GodWeaponBasePage
    {
        /// <summary>
        /// _noactivateTip drives the Show/ActiveCondition label and _levelUpExplain drives the
        /// level-up note. The SetActivateTip and SetActivateTipVisible setters below write
        /// _levelUpExplain, not _noactivateTip.
        /// </summary>
        UILabel _noactivateTip;
        UILabel _levelUpExplain;
        UILabel _levelUpConsumeVim;

        UILabel _spellTitle;
        UISprite _levelUpMoneyImg;

        UILabel _vimLabel;
        UILabel _vim;
        UISprite _spellBackground;

        /// <summary>
        /// Holds one SpellStarItem per star, keyed by starID through AddLevelItem; rows are built
        /// from the Show/Levels/ListItem template once Awake installs the listener.
        /// </summary>
        UIDictionaryCtrl _dicCtrl;

        public GodWeaponSpellPage()
        {

        }

        protected override void Awake()
        {
            base.Awake();

            _noactivateTip = GetChild<UILabel>("Show/ActiveCondition");
            _levelUpExplain = GetChild<UILabel>("Show/LevelUpExplain");
            _levelUpConsumeVim = GetChild<UILabel>("Show/ConsumeVimLabel");

            // The consume label comes from Show/ConsumeLabel, while the vim value itself is
            // written to Show/Vim.
            _vimLabel = GetChild<UILabel>("Show/ConsumeLabel");
            _levelUpMoneyImg = GetChild<UISprite>("Show/MoneyImg");

            _spellTitle = GetChild<UILabel>("Info/Explain/Title");

            _dicCtrl = AddComponentToChild<UIDictionaryCtrl>("Show/Levels");

            // The listener is installed only when both the dictionary control and its template
            // item exist.
            GameObject perspectiveListItem = GetChildObject("Show/Levels/ListItem");
            if (null != _dicCtrl && null != perspectiveListItem)
            {
                _dicCtrl.SetListener(new ListCtrlListener<SpellStarItem, SpellStarItemData>(perspectiveListItem, _dicCtrl.gameObject));
            }
            // The background is taken from ItemList rather than Show, so SetSpellBackground
            // changes a sprite outside the Show group.
            _spellBackground = GetChild<UISprite>("ItemList/Background");
            _vim = GetChild<UILabel>("Show/Vim");
        }

        public override void Clear()
        {
            base.Clear();

            // Beyond the base Clear, only the level-up note text is emptied, through
            // SetActivateTip.
            SetActivateTip(string.Empty);
        }

        public void AddLevelItem(SpellStarItemData itemData)
        {
            if (null != _dicCtrl)
            {
                // starID serves as the key, so SpellStarItemData.IsUserDataEqual can later match
                // it as a boxed UInt16.
                _dicCtrl.AddItem(itemData, itemData.starID);
            }
        }

        public void RemoveLevelItem()
        {
            if (null != _dicCtrl)
            {
                _dicCtrl.RemoveAllItem();
            }
        }

        public void SetVim(string vim)
        {
            if (null != _vim)
            {
                _vim.text = vim;
            }
        }

        public void SetNoactivateTipVisible(bool vis)
        {
            if (null != _noactivateTip)
            {
                _noactivateTip.isVisible = vis;
            }
        }

        public void SetActivateTipVisible(bool vis)
        {
            if (null != _levelUpExplain)
            {
                _levelUpExplain.isVisible = vis;
            }
        }

        public void SetActivateTip(string tip)
        {
            if (null != _levelUpExplain)
            {
                _levelUpExplain.text = tip;
            }
        }

        public void SetActivateVimLabelVisible(bool vis)
        {
            if (null != _vimLabel)
            {
                _vimLabel.isVisible = vis;
            }
        }

        public void SetLevelUpMoneyImgVisible(bool vis)
        {
            if (null != _levelUpMoneyImg)
            {
                _levelUpMoneyImg.isVisible = vis;
            }
        }

        public void SetLevelUpConsumeVimVisible(bool vis)
        {
            if (null != _levelUpConsumeVim)
            {
                _levelUpConsumeVim.isVisible = vis;
            }
        }

        public void SetLevelUpConsumeVim(string vim)
        {
            if (null != _levelUpConsumeVim)
            {
                _levelUpConsumeVim.text = vim;
            }
        }

        public void SetSpellTitle(string title)
        {
            if (null != _spellTitle)
            {
                _spellTitle.text = title;
            }
        }

        public void SetSpellBackground(string spellback)
        {
            if (null != _spellBackground)
            {
                _spellBackground.spriteName = spellback;
            }
        }
    }



    // item
    class SpellStarItem : UIListItem, IListItemListener<SpellStarItemData>
    {
        /// <summary>
        /// Set from the data in Assign and reset to 0 by Clear.
        /// </summary>
        UInt16 mStarID;
        UISprite mStarIcon;

        public SpellStarItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            mStarIcon = GetChild<UISprite>("Icon");
        }

        public void Assign(SpellStarItemData data)
        {
            mStarID = data.starID;
            // data.posX and data.posY place the star freely in the tree,
            // not in a grid row.
            transform.localPosition = new Vector3(data.posX, data.posY, 0f);
        }

        public void SetIcon(string icon)
        {
            if (null != mStarIcon)
            {
                mStarIcon.spriteName = icon;
            }
        }

        /// <summary>
        /// Resets only the ID; the icon and the local position stay until the next SetIcon or
        /// Assign.
        /// </summary>
        public void Clear()
        {
            mStarID = 0;
        }
    }

    // item data
    public class SpellStarItemData : Engine.Pool.SimplePool<SpellStarItemData>, IListItemDataListener
    {
        /// <summary>
        /// starID doubles as the dictionary key; posX and posY are local coordinates that
        /// SpellStarItem.Assign applies.
        /// </summary>
        public UInt16 starID;
        public int posX;
        public int posY;

        public SpellStarItemData()
        {
        }

        /// <summary>
        /// Zeroes all three fields and returns this, so a pooled object can be reset and filled in
        /// one expression.
        /// </summary>
        public SpellStarItemData Reset()
        {
            starID = 0;
            posX = 0;
            posY = 0;

            return this;
        }

        /// <summary>
        /// data must be a boxed UInt16. Unboxing any other type, such as a boxed int, throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public bool IsUserDataEqual(System.Object data)
        {
            return starID == (UInt16)data;
        }

        /// <summary>
        /// Hands this object back to the SimplePool base through its ToPool overload.
        /// </summary>
        public void ToPool()
        {
            ToPool(this);
        }
    }
}
