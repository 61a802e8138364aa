/*
 * Renders one pooled SkillItemData row in a list. Assign copies the id into the item's user data
 * and pushes icon, name and red point to child widgets. The name is kept so that a selection
 * change can redraw it: coloured with SKILL_NAME_SELECT_COLOR while selected, plain otherwise.
 */
namespace Game.UI
{
    using Data;
    using Engine.Pool;
    using Engine.UI;
    using UnityEngine;

    public class SkillInfoItem : UIListItem, IListItemListener<SkillItemData>
    {
        private UISprite m_SkillIcon;
        private UISprite _spriteRedPoint;
        private UILabel _labelSkillName;
        /// <summary>
        /// Last name given to UpdateSkillName; SetSelect re-renders from it because the label may
        /// already hold colour-formatted text.
        /// </summary>
        private string _skillName;

        public void Assign(SkillItemData data)
        {
            // The id becomes the user data that list lookups and SkillItemData.IsUserDataEqual
            // compare against.
            base.SetUserData(data.id);
            this.UpdateSkillIcon(data.skillIcon);
            this.UpdateSkillName(data.skillName);
            this.UpdateRedPoint(data.showRedPoint);
        }

        private void UpdateSkillIcon(string sprite)
        {
            if (null != this.m_SkillIcon)
            {
                this.m_SkillIcon.spriteName = sprite;
            }
        }

        private void UpdateSkillName(string skillName)
        {
            this._skillName = skillName;
            if (null != this._labelSkillName)
            {
                if (base._select)
                {
                    this._labelSkillName.text = GlobalStringData.FormatColorText(this._skillName, GlobalStringData.SKILL_NAME_SELECT_COLOR);
                }
                else
                {
                    this._labelSkillName.text = this._skillName;
                }
            }
        }

        private void UpdateRedPoint(bool value)
        {
            if (null != this._spriteRedPoint)
            {
                this._spriteRedPoint.isVisible = value;
            }
        }

        public override Engine.Pool.IPool Reset()
        {
            this._skillName = string.Empty;
            return base.Reset();
        }

        /// <summary>
        /// base.SetSelect runs first so base._select holds the new state when the name is redrawn;
        /// for example, SetSelect(true) turns the label into the FormatColorText version.
        /// </summary>
        public override void SetSelect(bool val)
        {
            base.SetSelect(val);
            this.UpdateSkillName(this._skillName);
        }

        protected override void Awake()
        {
            base.Awake();
            this.m_SkillIcon = base.GetChild<UISprite>("SkillIcon", true);
            this._spriteRedPoint = base.GetChild<UISprite>("RedPoint", true);
            this._labelSkillName = base.GetChild<UILabel>("SkillName", true);
        }
    }

}
