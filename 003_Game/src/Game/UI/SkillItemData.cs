/*
 * Pooled row data for SkillInfoItem, matched by its ushort id.
 */
namespace Game.UI
{
    using Engine.Pool;
    using Engine.UI;

    public class SkillItemData : SimplePool<SkillItemData>, IListItemDataListener, IPool<SkillItemData>
    {
        public ushort id;
        public string skillIcon;
        public string skillName;
        public bool showRedPoint;

        /// <summary>
        /// Clears the display fields but leaves id as it was, so whoever reuses an instance sets id
        /// again.
        /// </summary>
        public SkillItemData Reset()
        {
            this.skillIcon = string.Empty;
            this.skillName = string.Empty;
            this.showRedPoint = false;
            return this;
        }

        public void ToPool()
        {
            SimplePool<SkillItemData>.ToPool(this);
        }

        /// <summary>
        /// userData must be a boxed ushort; unboxing another boxed type, such as an int, throws
        /// InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return (this.id == ((ushort) userData));
        }
    }

}
