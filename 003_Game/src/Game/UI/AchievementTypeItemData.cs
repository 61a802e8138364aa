/*
 * Pooled data for one achievement category row; rows match on the ushort type, and Reset clears
 * the type to 0, the name to an empty string and the red point to false.
 */
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    //通用数据
    public class AchievementTypeItemData : SimplePool<AchievementTypeItemData>, IListItemDataListener, IPool<AchievementTypeItemData>
    {
        public ushort type;
        public string typeName;
        public bool redPoint;

        public AchievementTypeItemData()
        {

        }

        public bool IsUserDataEqual(object userData)
        {
            // userData must be a boxed ushort or the unboxing cast throws.
            return type == (ushort)userData;
        }

        public AchievementTypeItemData Reset()
        {
            type = 0;
            typeName = string.Empty;
            redPoint = false;
            return this;
        }

        public void ToPool()
        {
            Engine.Pool.SimplePool<AchievementTypeItemData>.ToPool(this);
        }
    }

}
