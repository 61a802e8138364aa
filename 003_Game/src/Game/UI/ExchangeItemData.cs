/*
 * Pooled data for one exchange row. exchangeType is the key the list compares against, and the
 * remaining strings and flag are display values that ExchangeItem.Assign copies into the row.
 * Reset sets every field back to zero, empty or false so a pooled instance starts blank.
 */
using Engine.Pool;
using Engine.UI;

namespace Game.UI
{
    public class ExchangeItemData : SimplePool<ExchangeItemData>, IListItemDataListener
    {
        public ushort exchangeType;
        public string remainCount;
        public string exchangeBackground;
        public string rewardInfo;
        public string consumeIcon;
        public string exchangeConsume;
        public bool isShowConsumeIcon;

        public ExchangeItemData Reset()
        {
            this.exchangeType = 0;
            this.exchangeConsume = System.String.Empty;
            this.consumeIcon = System.String.Empty;
            this.remainCount = System.String.Empty;
            this.rewardInfo = System.String.Empty;
            this.exchangeBackground = System.String.Empty;
            this.isShowConsumeIcon = false;
            return this;
        }

        /// <summary>
        /// The cast is an unboxing, so rhs must be a boxed ushort; a boxed int throws
        /// InvalidCastException even when its value equals exchangeType.
        /// </summary>
        public bool IsUserDataEqual(object rhs)
        {
            if((ushort)rhs == this.exchangeType)
            {
                return true;
            }

            return false;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }
}
