/*
 * Singleton store of the player's purchase limits and purchase counts, keyed by item template ID.
 * Server data arrives through AddMallBuyLimit and AddBuyCount, which create a pooled instance the
 * first time an ID is seen and reassign it after that. Update ticks every limit so that step
 * changes reach the listener. A single listener receives add, change, remove, count and reset
 * notifications. Clear hands everything back to the pools without notifying anyone and clears the
 * request flag.
 */
using System.Collections.Generic;
using TELNERIO.Common.MallDef;
using Engine.Pool;

namespace World
{
    //商城限购的信息， 1.在线推送 GameMessage_S2C_MallLimitItemPush, tagMsgMallLimitItemPushCmd
    //2.登陆角色获取，数据为 GameProto_S2C_MallLimitItemEnterGameData, tagMsgMallLimitItemEnterGameDataCmd

    //做为全局单例，UI注册监听
    public class MallBuyLimitManager : WorldSingleton<MallBuyLimitManager>
    {
        /// <summary>
        /// Set and read by callers; apart from SetHasRequest, only Clear changes it.
        /// </summary>
        bool _hasRequest;
        IMallBuyLimitListener _listener;

        Dictionary<ushort, MallBuyLimitInst> _items = new Dictionary<ushort, MallBuyLimitInst>();
        Dictionary<ushort, MallBuyCountInst> _counts = new Dictionary<ushort, MallBuyCountInst>();

        public MallBuyLimitManager()
        {

        }

        public void SetListener(IMallBuyLimitListener listener)
        {
            _listener = listener;
            foreach (var pair in _items)
            {
                pair.Value.SetListener(listener);
            }
        }

        public bool GetHasRequest()
        {
            return _hasRequest;
        }

        public void SetHasRequest(bool pHasRequest)
        {
            _hasRequest = pHasRequest;
        }

        public void Clear()
        {
            RemoveAllBuyLimit();
            RemoveAllBuyCount();
            _hasRequest = false;
        }

        #region MallBuyLimitInst
        /// <summary>
        /// Overrides the singleton's Update. Each limit instance counts down to its own boundary.
        /// </summary>
        public override void Update(float deltaTime)
        {
            foreach (var pair in _items)
            {
                MallBuyLimitInst inst = pair.Value;
                inst.Update(deltaTime);
            }
        }

        /// <summary>
        /// The listener is handed to a new instance when it is created; SetListener later passes
        /// a changed listener on to instances that already exist.
        /// </summary>
        public void AddMallBuyLimit(MallBuyLimitItem limitItem)
        {
            MallBuyLimitInst inst;
            _items.TryGetValue(limitItem.item_template_id, out inst);
            // The first record for an ID gets OnBuyLimitAdd. Later records reassign the same
            // instance and get OnBuyLimitChange.
            if (null == inst)
            {
                inst = SimplePool<MallBuyLimitInst>.FromPool();
                inst.Assign(limitItem);
                inst.SetListener(_listener);
                _items[limitItem.item_template_id] = inst;
                if (null != _listener)
                {
                    _listener.OnBuyLimitAdd(inst);
                }
            }
            else
            {
                inst.Assign(limitItem);
                if (null != _listener)
                {
                    _listener.OnBuyLimitChange(inst);
                }
            }
        }

        public void RemoveMallBuyLimit(ushort itemTemplateID)
        {
            MallBuyLimitInst inst;
            // An unknown ID is ignored and no notification is sent.
            if (!_items.TryGetValue(itemTemplateID, out inst))
            {
                return;
            }

            SimplePool<MallBuyLimitInst>.ToPool(inst);
            _items.Remove(itemTemplateID);
            if (null != _listener)
            {
                _listener.OnBuyLimitRemove(itemTemplateID);
            }
        }

        public MallBuyLimitInst GetBuyLimitInst(ushort itemTemplateID)
        {
            MallBuyLimitInst inst = null;
            _items.TryGetValue(itemTemplateID, out inst);
            return inst;
        }

        public void RemoveAllBuyLimit()
        {
            // Unlike single removal, this tells the listener nothing.
            foreach (var pair in _items)
            {
                MallBuyLimitInst inst = pair.Value;
                SimplePool<MallBuyLimitInst>.ToPool(inst);
            }
            _items.Clear();
        }
        #endregion

        #region MallBuyCountInst

        public void AddBuyCount(MallLimitItemBuyCount countItem)
        {
            MallBuyCountInst inst;
            _counts.TryGetValue(countItem.item_template_id, out inst);
            if (null == inst)
            {
                inst = SimplePool<MallBuyCountInst>.FromPool();
                inst.Assign(countItem);
                _counts[countItem.item_template_id] = inst;
            }
            else
            {
                inst.Assign(countItem);
            }

            // The listener is told on every call, even when the values have not changed.
            if (null != _listener)
            {
                _listener.OnBuyCountChange(countItem.item_template_id);
            }
        }

        public void ResetDailyBuyCount(ushort itemTemplateID)
        {
            // Does nothing when the item has no count record or its daily count is already zero,
            // so the listener hears only of real resets.
            MallBuyCountInst inst = GetBuyCountInst(itemTemplateID);
            if (null == inst)
            {
                return;
            }
            if (inst.dailyBuyCount == 0)
            {
                return;
            }

            inst.dailyBuyCount = 0;
            if (null != _listener)
            {
                _listener.OnBuyCountDailyReset(itemTemplateID);
            }
        }

        public void ResetPeriodBuyCount(ushort itemTemplateID)
        {
            MallBuyCountInst inst = GetBuyCountInst(itemTemplateID);
            if (null == inst)
            {
                return;
            }
            // A period reset also clears the daily count. It is skipped only when both counts are
            // already zero.
            if (inst.periodBuyCount == 0 && inst.dailyBuyCount == 0)
            {
                return;
            }

            inst.periodBuyCount = 0;
            inst.dailyBuyCount = 0;

            if (null != _listener)
            {
                _listener.OnBuyCountPeriodReset(itemTemplateID);
            }
        }

        public void RemoveAllBuyCount()
        {
            foreach (var pair in _counts)
            {
                MallBuyCountInst inst = pair.Value;
                SimplePool<MallBuyCountInst>.ToPool(inst);
            }
            _counts.Clear();
        }

        /// <summary>
        /// Returns null when no count has been received for the item.
        /// </summary>
        public MallBuyCountInst GetBuyCountInst(ushort item)
        {
            MallBuyCountInst inst = null;
            _counts.TryGetValue(item, out inst);
            return inst;
        }
        #endregion
    }
}
