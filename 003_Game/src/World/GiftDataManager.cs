/*
 * Holds the player's reward-gift state as one pooled GainGiftInst per gift type, built from server
 * notifications. It also answers online-time and level reward checks and looks up gift template
 * tables. A new instance gets this manager's listener when it is created, so SetListener should be
 * called before gifts arrive; a later call does not reach existing instances. UpdateOnlineTime
 * advances the main player's online time in whole seconds from frame deltas, and Clear returns
 * every instance to the pool.
 */
using Effect;
using System.Collections.Generic;
using TELNERIO.Proto;
using Utils;
namespace World
{
    public class GiftDataManager : WorldSingleton<GiftDataManager>
    {
        /// <summary>
        /// Fractional seconds that have not yet been added to the player's online time.
        /// </summary>
        private float m_onlineTimeUpdate;
        private IGiftDataListener m_listener;
        private Dictionary<uint, GainGiftInst> m_GainGiftContainer = new Dictionary<uint, GainGiftInst>();
        public GiftDataManager()
        {

        }

        public void Clear()
        {
            ResetGainGiftInst();
        }

        /// <summary>
        /// At most one second is added per call. Example: from 0 with dt 2.5, one second is added
        /// and 1.5 carries over, so the next call adds another.
        /// </summary>
        public void UpdateOnlineTime(float dt)
        {
            m_onlineTimeUpdate += dt;
            if (m_onlineTimeUpdate >= 1)
            {
                uint curOnlineTime = World.AoI.MainPlayer.Instance().GetOnlineTime();
                World.AoI.MainPlayer.Instance().SetOnlineTime(curOnlineTime + 1);
                m_onlineTimeUpdate -= 1;
            }
        }

        public void SetListener(IGiftDataListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// get gift container(get the reference)
        /// </summary>
        public Dictionary<uint, GainGiftInst> GainGiftContainer
        {
            get { return m_GainGiftContainer; }
        }

        /// <summary>
        /// 提供礼包类型，可领取的礼包
        /// </summary>
        public void AddAllGainGiftCondition(SS2C_Common.NotifyRewardGiftData notify)
        {
            GainGiftInst inst;
            // The gift type is cast to uint to form the key. SetListener runs before Assign, so a
            // new type arriving with an empty list can already notify the listener.
            m_GainGiftContainer.TryGetValue((uint)notify.get_gift_type, out inst);
            if (inst == null)
            {
                inst = GainGiftInst.FromPool();
                inst.SetListener(m_listener);
                inst.Assign(notify);
                m_GainGiftContainer.Add((uint)notify.get_gift_type, inst);
            }
            else
            {
                inst.Assign(notify);
            }
        }

        /// <summary>
        /// 提供某一类型的某一可领取礼包
        /// </summary>
        public void AddOneGainGiftCondition(uint gift_type, uint condition)
        {
            GainGiftInst inst;
            m_GainGiftContainer.TryGetValue(gift_type, out inst);
            // Unknown gift types are ignored. A condition that is already present returns here,
            // before AddGiftCondition or any notification.
            if (inst == null)
                return;
            foreach (uint val in inst.taken_condition_list)
            {
                if (val == condition)
                    return;
            }
            inst.AddGiftCondition(condition);
        }

        /// <summary>
        /// 重置礼包数据
        /// </summary>
        public void ResetGainGiftInst()
        {
            // Null values are skipped. The map is cleared only after the loop, because removing
            // entries during the foreach would throw.
            foreach (KeyValuePair<uint, GainGiftInst> item in m_GainGiftContainer)
            {
                GainGiftInst inst = item.Value;
                if (inst == null)
                    continue;
                GainGiftInst.ToPool(inst);
            }
            m_GainGiftContainer.Clear();
        }

        private GainGiftInst GetGainGiftInst(uint gift_type)
        {
            GainGiftInst inst;
            m_GainGiftContainer.TryGetValue(gift_type, out inst);
            return inst;
        }

        /// <summary>
        /// 判断领取过某一可领取礼包
        /// </summary>
        public bool HasGainGift(uint gift_type, uint condition)
        {
            GainGiftInst inst = GetGainGiftInst(gift_type);
            if (inst == null)
                return false;
            return inst.HasGainGift(condition);
        }

        /// <summary>
        /// 获得月卡到期时间
        /// </summary>
        public int GetMonthCardExpiredTime(uint gift_type)
        {
            // Returns 0 when the type is unknown or has no taken entries. Otherwise the first
            // entry, stored as uint, is cast to int.
            GainGiftInst inst = GetGainGiftInst(gift_type);
            if (inst == null)
                return 0;
            return (int)inst.GetFirstGainData();
        }

        /// <summary>
        /// 能否领取在线奖励
        /// </summary>
        public bool CanGainOnlineGift(uint gift_param)
        {
            // Claimable only when today's online time is strictly greater than the parameter. With
            // 600 online, a parameter of 600 gives false and 599 gives true.
            if (gift_param >= World.AoI.MainPlayer.Instance().GetTodayOnlineTime())
                return false;
            return true;
        }

        /// <summary>
        /// 能否领取等级奖励
        /// </summary>
        public bool CanGainLevelGift(uint gift_param)
        {
            // Claimable when the player's level is at least the parameter. At level 30, a
            // parameter of 30 passes and 31 fails.
            if (gift_param > World.AoI.MainPlayer.Instance().GetLevel())
                return false;
            return true;
        }

        public Data.GiftGroup GetGiftGroup(ushort gift_id)
        {
            return Data.GiftTemplateData.Instance().GetGiftGroup(gift_id);
        }

        /// <summary>
        /// 礼包表查询接口
        /// </summary>
        public Data.ItemGiftTemplate GetGiftTemplate(uint id)
        {
            // The template lookup depends on the main player's job as well as on the id.
            Data.ItemGiftTemplate giftTemplate = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(id, World.AoI.MainPlayer.Instance().GetJob());
            return giftTemplate;
        }

    }//end class
}
