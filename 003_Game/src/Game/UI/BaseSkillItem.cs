/*
 * A clickable base-skill slot. Awake finds the child toggle, button, icon, level label and red
 * point. A click selects the slot and asks SpellLogic to show the stored skill's info. The owning
 * page fills the slot through the setters, and each setter does nothing when its widget was not
 * found.
 */
namespace Game.UI
{
    using Engine.UI;
    using UnityEngine;

    internal class BaseSkillItem : UIComponent
    {
        private UISprite _spriteRedPoint;
        private UIToggle _toggle;
        /// <summary>
        /// Stays 0 until SetSkillId is called; OnClickSkillButton forwards whatever value is held
        /// here.
        /// </summary>
        private ushort baseSkillID;
        private UIButton _button;
        private UILabel _labelLevel;
        private UISprite _spriteIcon;

        protected override void Awake()
        {
            base.Awake();
            // The toggle and the button sit on the same "Button" child. Group 100 is also used by
            // SkillTreeItem, and NGUI lets only one toggle in a nonzero group be on, so selecting
            // this slot clears any selected tree node.
            this._toggle = base.GetChild<UIToggle>("Button", true);
            if (null != this._toggle)
            {
                this._toggle.group = 100;
            }
            this._button = base.GetChild<UIButton>("Button", true);
            if (null != this._button)
            {
                EventDelegate.Add(this._button.onClick, new EventDelegate.Callback(this.OnClickSkillButton));
            }
            this._spriteIcon = base.GetChild<UISprite>("Icon", true);
            this._labelLevel = base.GetChild<UILabel>("Level", true);
            this._spriteRedPoint = base.GetChild<UISprite>("RedPoint", true);
        }

        public void EnableBaseSkill(bool value)
        {
            if (null != this._button)
            {
                this._button.isEnabled = value;
            }
        }

        public ushort GetSkillID()
        {
            return this.baseSkillID;
        }

        /// <summary>
        /// Selection happens first, then SpellLogic is notified, so the radio group has already
        /// changed before the info refresh is requested.
        /// </summary>
        public void OnClickSkillButton()
        {
            this.SetSelect(true);
            global::Game.GameLogic.SpellLogic.Instance().UpdateSkillTreeSkillInfo(this.baseSkillID);
        }

        public void SetIcon(string iconSprite)
        {
            if (null != this._spriteIcon)
            {
                this._spriteIcon.spriteName = iconSprite;
            }
        }

        public void SetRedPointVisible(bool value)
        {
            if (null != this._spriteRedPoint)
            {
                this._spriteRedPoint.isVisible = value;
            }
        }

        public void SetSelect(bool val)
        {
            if (null != this._toggle)
            {
                this._toggle.value = val;
            }
        }

        public void SetSkillId(ushort skillId)
        {
            this.baseSkillID = skillId;
        }

        public void SetSkillLevel(string value)
        {
            if (null != this._labelLevel)
            {
                this._labelLevel.text = value;
            }
        }
    }
}
