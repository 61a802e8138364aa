/*
 * Pooled data record for one month-card row. Rows are matched by typeID, and Reset wipes the
 * record before it is reused.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class MonthCardItemDate : SimplePool<MonthCardItemDate>, IListItemDataListener
    {
        public string countOfDay;
        public string icon;
        public string title;
        public ushort typeID;
        public string buttonTitle;
        public bool isGainGift;

        /// <summary>
        /// userData must be a boxed ushort, as MonthCardPage passes typeID. Any other boxed type
        /// throws InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return typeID == (ushort)userData;
        }

        /// <summary>
        /// Strings are set to empty rather than null. The method returns this so a call can be
        /// chained.
        /// </summary>
        public MonthCardItemDate Reset()
        {
            typeID = 0;
            icon = string.Empty;
            title = string.Empty;
            countOfDay = string.Empty;
            buttonTitle = string.Empty;
            isGainGift = false;

            return this;
        }

        public new void ToPool()
        {
            // Hides the inherited ToPool with one that hands this object to the SimplePool of its
            // own type.
            SimplePool<MonthCardItemDate>.ToPool(this);
        }
    }
}
