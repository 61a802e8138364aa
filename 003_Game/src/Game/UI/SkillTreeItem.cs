/*
 * One pooled node of the skill tree. Assign places the node at the data's posX/posY and fills
 * icon, name, level and red point, while keeping two ids apart. The template id is the node's user
 * data and the key the page's dictionary finds it by; the skill id is what a button trigger sends
 * to SpellLogic. Its toggle joins group 100 with the base-skill slots, so one selection spans
 * both.
 */
namespace Game.UI
{
    using Engine.Pool;
    using Engine.UI;
    using UnityEngine;

    public class SkillTreeItem : UIListItem, IListItemListener<SkillTreeItemData>
    {
        private UISprite _spriteIcon;
        private UILabel _spriteName;
        private UILabel _spriteNumber;
        private UISprite _spriteRedPoint;
        /// <summary>
        /// Shown when the node is disabled; EnableSkillItem sets its visibility to the opposite of
        /// the flag.
        /// </summary>
        private UISprite _spriteMask;
        private ushort _skillID;
        private ushort _baseSkillTemplateID;

        public void Assign(SkillTreeItemData data)
        {
            // Dictionary lookups and IsUserDataEqual use basetSkillTemplateID, not skillID.
            base.userData = data.basetSkillTemplateID;
            this._baseSkillTemplateID = data.basetSkillTemplateID;
            this._skillID = data.skillID;
            // Layout comes from the data, and localPosition places the node relative to its
            // parent.
            transform.localPosition = new Vector3(data.posX, data.posY, 0f);
            this.SetIcon(data.icon);
            this.SetSkillName(data.name);
            this.SetSkillLevel(data.level);
            this.SetRedPointVisible(data.showRedPoint);
        }

        public void EnableSkillItem(bool troggle)
        {
            if (null != this._spriteMask)
            {
                this._spriteMask.isVisible = !troggle;
            }
        }

        public ushort GetSkillID()
        {
            return this._skillID;
        }

        /// <summary>
        /// Sends the skill id, not the template id used as the dictionary key.
        /// </summary>
        protected override void OnTriggerButton()
        {
            global::Game.GameLogic.SpellLogic.Instance().UpdateSkillTreeSkillInfo(this._skillID);
        }

        /// <summary>
        /// Blanks every widget, clears selection and both ids, and returns the same instance.
        /// EnableSkillItem(false) leaves the mask showing, so a reset node looks disabled until it
        /// is enabled again.
        /// </summary>
        public override Engine.Pool.IPool Reset()
        {
            this._skillID = 0;
            this._baseSkillTemplateID = 0;
            this.SetIcon(string.Empty);
            this.SetSkillName(string.Empty);
            this.SetSkillLevel(string.Empty);
            this.SetRedPointVisible(false);
            this.SetSelect(false);
            this.EnableSkillItem(false);
            return this;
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

        public void SetSkillID(ushort skillID)
        {
            this._skillID = skillID;
        }

        public void SetSkillLevel(string value)
        {
            if (null != this._spriteNumber)
            {
                this._spriteNumber.text = value;
            }
        }

        public void SetSkillName(string value)
        {
            if (null != this._spriteName)
            {
                this._spriteName.text = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            this._spriteIcon = base.GetChild<UISprite>("Icon", true);
            this._spriteName = base.GetChild<UILabel>("Name", true);
            this._spriteNumber = base.GetChild<UILabel>("Level", true);
            this._spriteRedPoint = base.GetChild<UISprite>("RedPoint", true);
            this._spriteMask = base.GetChild<UISprite>("Mask", true);
            // _button and _toggle are inherited fields, and both are taken from the same "Button"
            // child.
            this._button = base.GetChild<UIButton>("Button", true);
            if (null != this._button)
            {
                this._button.normalSprite = string.Empty;
            }
            this._toggle = base.GetChild<UIToggle>("Button", true);
            if (null != this._toggle)
            {
                this._toggle.group = 100;
            }
        }
    }

}
