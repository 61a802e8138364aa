/*
 * Pooled description of one skill tree node, carrying the two ids, display strings, local position
 * and red-point flag that SkillTreeItem.Assign applies.
 */
namespace Game.UI
{
    using Engine.Pool;
    using Engine.UI;

    public class SkillTreeItemData : SimplePool<SkillTreeItemData>, IListItemDataListener, IPool<SkillTreeItemData>
    {
        public ushort skillID;
        public ushort basetSkillTemplateID;
        public string icon = string.Empty;
        public string level = string.Empty;
        public string name = string.Empty;
        public float posX;
        public float posY;
        public bool showRedPoint;

        /// <summary>
        /// Restores every field to the values a new instance starts with (zero ids and position,
        /// empty strings), so pooled reuse carries nothing over.
        /// </summary>
        public SkillTreeItemData Reset()
        {
            this.skillID = 0;
            this.basetSkillTemplateID = 0;
            this.posX = 0f;
            this.posY = 0f;
            this.icon = string.Empty;
            this.level = string.Empty;
            this.name = string.Empty;
            this.showRedPoint = false;
            return this;
        }

        public void ToPool()
        {
            SimplePool<SkillTreeItemData>.ToPool(this);
        }

        /// <summary>
        /// userData must be a boxed ushort, otherwise the unboxing cast throws
        /// InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            // Matches on basetSkillTemplateID, the key SkillTreePage uses when adding entries.
            return (this.basetSkillTemplateID == ((ushort) userData));
        }
    }

}
