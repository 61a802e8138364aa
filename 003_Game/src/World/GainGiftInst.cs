/*
 * Reward-gift record for one gift type, holding the list of conditions already taken, with a
 * static list-based pool. Assign loads the type and list from a server notification.
 * AddGiftCondition appends a condition once and notifies the listener. HasGainGift and
 * GetFirstGainData only read the list. Reset zeroes the type and clears the list before the
 * instance is reused.
 */
using System.Collections.Generic;
using TELNERIO.Proto;

namespace World
{
    public class GainGiftInst : SS2C_Common.NotifyRewardGiftData
    {
        /// <summary>
        /// Given by GiftDataManager when the instance is first created. Reset does not clear it, so
        /// a pooled instance keeps its old listener.
        /// </summary>
        private IGiftDataListener m_listener;
        public GainGiftInst()
        {

        }

        #region GainGift对象池
        private static List<GainGiftInst> _GainGiftPool = new List<GainGiftInst>();
        public void SetListener(IGiftDataListener listener)
        {
            m_listener = listener;
        }
        public void Assign(SS2C_Common.NotifyRewardGiftData notify)
        {
            get_gift_type = notify.get_gift_type;
            // The incoming list replaces the current one. An empty list makes the listener hear
            // that this type's conditions were reset.
            taken_condition_list = notify.taken_condition_list;
            if (notify.taken_condition_list.Count == 0 && m_listener != null)
                m_listener.OnResetGainGiftCondition(get_gift_type);
        }

        /// <summary>
        /// Duplicates return before the append, so the listener only hears about conditions that
        /// are new to this instance.
        /// </summary>
        public void AddGiftCondition(uint condition)
        {
            foreach (uint val in taken_condition_list)
            {
                if (val == condition)
                    return;
            }
            taken_condition_list.Add(condition);
            if (m_listener != null)
                m_listener.OnAddGainGiftCondition(this, condition);
        }

        public bool HasGainGift(uint condition)
        {
            foreach (uint val in taken_condition_list)
            {
                if (val == condition)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when nothing is taken. GiftDataManager reads this first entry as a month-card
        /// expiry time.
        /// </summary>
        public uint GetFirstGainData()
        {
            if (taken_condition_list.Count == 0)
                return 0;
            return taken_condition_list[0];
        }

        /// <summary>
        /// Reset checks the list for null, so resetting a freshly built instance before any list
        /// exists is fine.
        /// </summary>
        public static GainGiftInst FromPool()
        {
            GainGiftInst gainGift;
            if (_GainGiftPool.Count > 0)
            {
                gainGift = _GainGiftPool[_GainGiftPool.Count - 1];
                _GainGiftPool.RemoveAt(_GainGiftPool.Count - 1);
            }
            else
            {
                gainGift = new GainGiftInst();
                gainGift.Reset();
            }
            return gainGift;
        }

        public static void ToPool(GainGiftInst gainGift)
        {
            if (gainGift == null)
                return;
            // The reset happens before the duplicate check, so an instance that is already pooled
            // is cleared again but not added twice.
            gainGift.Reset();
            if (_GainGiftPool.IndexOf(gainGift) != -1)
                return;
            _GainGiftPool.Add(gainGift);
        }

        public GainGiftInst Reset()
        {
            get_gift_type = 0;
            if (taken_condition_list != null)
                taken_condition_list.Clear();
            return this;
        }
        #endregion

        /// <summary>
        /// True only for the three card gift types listed here. Every other type falls to false.
        /// </summary>
        public bool IsMonthCard()
        {
            switch (get_gift_type)
            {
                case TELNERIO.Common.ItemGiftDef.GetGiftType.MONTHLY_CARD: // 钻石月卡
                case TELNERIO.Common.ItemGiftDef.GetGiftType.WEEKLY_CARD: //金币月卡               
                case TELNERIO.Common.ItemGiftDef.GetGiftType.EVER_CARD: //时间月卡
                    return true;
                default:
                    return false;
            }
        }
    }
}
