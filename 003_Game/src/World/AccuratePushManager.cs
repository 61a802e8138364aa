/*
 * Keeps the player's push offers on the client: one special offer in a fixed slot, and all others
 * in a rule-ID dictionary, with non-expired ones also filed into sorted groups by display type.
 * Three AddAccuratePushInst overloads merge the message kinds. Role data creates or refreshes an
 * entry, count data updates the purchase counts of a known entry, and rule detail fills in
 * configuration and files the entry into its group. Update runs each frame, ticking cooldowns and
 * then lifetimes, and reports changes through two optional listeners: one for the special slot,
 * one for the rest.
 */
using System.Collections.Generic;
using Module;
using Engine.Pool;

namespace World
{
    public class AccuratePushManager: WorldSingleton< AccuratePushManager>
    {
        private IAccuratePushListener _listener;
        private ISpecialPushListener _specialPushListener;
        private Dictionary<uint,AccuratePushInst> _pushInstDict = new Dictionary<uint, AccuratePushInst>();
        private SortedDictionary<uint,AccuratePushGroup> _pushGroupDict = new SortedDictionary<uint, AccuratePushGroup>();
        /// <summary>
        /// The special slot is a single instance reused for every special offer and is not pooled;
        /// a zero rule ID marks it empty.
        /// </summary>
        private AccuratePushInst _specialPushInst = new AccuratePushInst();
        public AccuratePushManager()
        {
        }

        public void SetListener( IAccuratePushListener listener )
        {
            _listener = listener;
        }

        public void SetSpecialListener( ISpecialPushListener specialListener )
        {
            _specialPushListener = specialListener;
        }

        public Dictionary< uint,AccuratePushInst > pushInstDict
        {
            get { return _pushInstDict; }
        }

        public SortedDictionary< uint,AccuratePushGroup > pushGroupDict
        {
            get { return _pushGroupDict; }
        }

        public AccuratePushInst specialPushInst
        {
            get { return _specialPushInst; }
        }

        public override void Update( float dealt )
        {
            // Cooldowns tick before lifetimes, so an instance whose cooldown and lifetime end in
            // the same frame gets OnClearCD before OnPushRemove.
            _UpdateCD( dealt );
            _UpdatePastDue( dealt );
        }

        private void _UpdateCD( float dealt )
        {
            // Only a valid slot with a running cooldown ticks, so the clear notice fires once, on
            // the frame the cooldown reaches zero.
            if( _specialPushInst.IsValid() &&
                _specialPushInst.CDTime > 0f )
            {
                _specialPushInst.UpdateCDTime( dealt );

                if( _specialPushInst.CDTime <= 0f &&
                    _specialPushListener != null )
                {
                    _specialPushListener.OnSpeicalPushClearCD( _specialPushInst );
                }
            }

            // Listener callbacks here run while the dictionary is being enumerated, so a listener
            // that adds or removes instances would break the loop.
            foreach( var pair in _pushInstDict )
            {
                AccuratePushInst inst = pair.Value;
                if( inst.CDTime <= 0f )
                {
                    continue;
                }

                inst.UpdateCDTime( dealt );

                if( inst.CDTime <= 0f &&
                    _listener != null )
                {
                    _listener.OnClearCD( inst );
                }
            }
        }

        private void _UpdatePastDue( float dealt )
        {
            if( _specialPushInst.IsValid() &&
                _specialPushInst.HasExpiredTime() &&
                _specialPushInst.IsExpired() == false)
            {
                _specialPushInst.UpdatePastDueTime( dealt );
                if( _specialPushInst.IsExpired() &&
                    _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushRemove( _specialPushInst.ruleID );
                }
            }

            foreach( var pair in _pushInstDict )
            {
                AccuratePushInst inst = pair.Value;
                // Instances with no expire time, or already expired, are skipped, so each expiry
                // is handled once.
                if( inst.HasExpiredTime() == false ||
                    inst.IsExpired())
                {
                    continue;
                }

                inst.UpdatePastDueTime( dealt );
                if( inst.IsExpired() )
                {
                    // Copied before the group removal because the listener needs them afterwards.
                    uint displayType = inst.displayType;
                    uint ruleID = inst.ruleID;
                    // The expired instance leaves its group but stays in the rule dictionary
                    // unpooled, so it can still be looked up and is skipped on later frames. Only
                    // group dictionaries change here, so the enumeration stays valid.
                    _RemoveInExpire( inst );

                    if (_listener != null)
                    {
                        _listener.OnPushRemove(ruleID, displayType);
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes the daily purchase count of the special slot or of the matching entry; an unknown
        /// rule ID does nothing.
        /// </summary>
        public void ResetPushInst( uint ruleID )
        {
            if( _specialPushInst.IsValid() &&
                _specialPushInst.ruleID == ruleID )
            {
                _specialPushInst.useCountOfDaily = 0;
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushReset( _specialPushInst );
                }
                return;
            }

            AccuratePushInst inst = null;
            _pushInstDict.TryGetValue( ruleID, out inst );
            if(inst != null )
            {
                inst.useCountOfDaily = 0;
                if( _listener != null )
                {
                    _listener.OnPushReset( inst );
                }
            }
        }

        public void AddAccuratePushInst(TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient role)
        {
            // Role data with the special gift type replaces the slot, and Reset runs first so no
            // field of the previous special offer survives.
            bool isSpecial =AccuratePushInst.IsSpecial( role.client_gift_type );
            if( isSpecial )
            {
                _specialPushInst.Reset();
                _specialPushInst.Assign(role);
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushAdd( _specialPushInst );
                }
                return;
            }
            AccuratePushInst pushInst = null;
            _pushInstDict.TryGetValue( role.rule_id, out pushInst );

            // Role data adds the entry only to the rule dictionary; it joins a group once its rule
            // detail arrives.
            if( pushInst == null )
            {
                pushInst = SimplePool< AccuratePushInst >.FromPool();
                pushInst.Assign( role );
                _pushInstDict.Add( role.rule_id, pushInst );

                if( _listener != null )
                {
                    _listener.OnPushAdd( pushInst );
                }
            }
            else
            {
                pushInst.Assign( role );
                if( _listener != null )
                {
                    _listener.OnPushUpdate( pushInst );
                }
            }
        }

        /// <summary>
        /// The group key includes the sort value, so the instance must be removed under its old
        /// sort value before it changes and then added back. The false argument keeps it from being
        /// recycled while still in use. If no group exists, only the sort value changes.
        /// </summary>
        public void UpdateRuleSortValue(  ushort ruleID, ushort sortValue )
        {
            AccuratePushInst inst;
            _pushInstDict.TryGetValue(( uint )ruleID, out inst );
            if( inst != null )
            {
                // The false argument keeps a missing group from being logged as an error.
                var group = GetAccuratePushGroup( inst.displayType, false );
                if( group != null )
                {
                    group.RemoveAccuratePushInst( inst, false );
                }
                inst.sorValue = sortValue;
                if( group != null )
                {
                    group.AddAccuratePushInst( inst );
                }
                if( _listener != null )
                {
                    _listener.OnSortValueChange( );
                }
            }
        }

        private bool _IsSpecialPushInst(uint ruleID)
        {
            if (_specialPushInst.IsValid() == false)
            {
                return false;
            }
            // An empty slot never matches, so rule ID 0 is not treated as special.
            return _specialPushInst.ruleID == ruleID;
        } 

        /// <summary>
        /// Updates purchase counts only; a rule ID that is neither special nor known is ignored
        /// without notice.
        /// </summary>
        public void AddAccuratePushInst( TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePush subInfo )
        {
            bool isSpecial = _IsSpecialPushInst( subInfo.rule_id );
            if( isSpecial )
            {
                _specialPushInst.useCountOfDaily = subInfo.buyed_count_daily;
                _specialPushInst.useLimitCount = subInfo.buyed_count_in_effect_time;
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushCountChange( _specialPushInst );
                }
            }
            else
            {
                AccuratePushInst pushInst = null;
                _pushInstDict.TryGetValue( subInfo.rule_id, out pushInst );
                if( pushInst != null )
                {
                    pushInst.useCountOfDaily = subInfo.buyed_count_daily;
                    pushInst.useLimitCount = subInfo.buyed_count_in_effect_time;
                    if( _listener != null )
                    {
                        _listener.OnPushCountChange( pushInst );
                    }
                }
            }
        }

        public void AddAccuratePushInst( TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient detail )
        {
            // Either check routes the detail to the special slot: a matching rule ID covers detail
            // arriving after the role data, and the gift type covers detail arriving while the
            // slot is empty.
            bool isSpecial = _IsSpecialPushInst( detail.rule_id ) || AccuratePushInst.IsSpecial(  detail.client_gift_type  );
            if( isSpecial )
            {
                // Assigned without Reset, so purchase counts and expiry already in the slot from
                // role data are kept.
                _specialPushInst.Assign( detail );
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushUpdate( _specialPushInst );
                }
            }
            else
            {
                AccuratePushInst inst;
                _pushInstDict.TryGetValue( detail.rule_id, out inst );

                if( inst == null )
                {
                    inst = SimplePool< AccuratePushInst >.FromPool();
                    inst.Assign( detail );
                    _pushInstDict.Add( detail.rule_id, inst );
                    // Expired entries stay in the rule dictionary but are not grouped.
                    if (inst.IsExpired() == false)
                    {
                        _AddToGroup(inst.displayType, inst);
                    }

                    if( _listener != null )
                    {
                        _listener.OnPushAdd( inst );
                    }
                }
                else
                {
                    inst.Assign( detail );
                    // For an entry already grouped under the same sort value, the group copies
                    // fields onto the existing key instead of adding a second member.
                    if (inst.IsExpired() == false)
                    {
                        _AddToGroup( inst.displayType, inst );
                    }
                    if( _listener != null )
                    {
                        _listener.OnPushUpdate( inst );
                    }
                }
            }
        }

        /// <summary>
        /// Creates the group on first use of a display type. The listener hears OnPushGroupAdd
        /// before the instance is added, so the group is still empty during that call.
        /// </summary>
        private void _AddToGroup( uint giftType, AccuratePushInst inst )
        {
            AccuratePushGroup pushGroup;

            _pushGroupDict.TryGetValue( giftType, out pushGroup );
            if (pushGroup == null)
            {
                pushGroup = new AccuratePushGroup();
                pushGroup.typeID = giftType;
                _pushGroupDict.Add( giftType, pushGroup );

                if( _listener != null )
                {
                    _listener.OnPushGroupAdd( giftType );
                }
                pushGroup.AddAccuratePushInst( inst );
            }
            else
            {
                pushGroup.AddAccuratePushInst( inst );
            }
        }

        public void RemoveAccuratePushInst( uint ruleID )
        {
            bool isSpecial  = _IsSpecialPushInst( ruleID );
            if( isSpecial  )
            {
                _specialPushInst.Reset();
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialPushRemove( ruleID );
                }
            }
            else
            {
                AccuratePushInst inst;
                _pushInstDict.TryGetValue( ruleID, out inst );

                if( inst == null )
                {
                    return;
                }
                // Captured first because the group removal hands the instance back to the pool.
                uint giftType = inst.displayType;
                // If no group holds the display type an error is logged, yet the entry is still
                // dropped from the dictionary.
                _RemoveFromGroup( inst );
                _pushInstDict.Remove( ruleID );
                if( _listener != null )
                {
                    _listener.OnPushRemove( ruleID, giftType );
                }
            }
        }

        private void _RemoveFromGroup( AccuratePushInst pushInst )
        {
            AccuratePushGroup pushGroup;
            uint giftType = pushInst.displayType;
            _pushGroupDict.TryGetValue( pushInst.displayType, out pushGroup );
            if (pushGroup == null)
            {
                Log.Error("AccuratePushManager.RemoveAccuratePushInst can't find the giftType:" + pushInst.displayType );
                return;
            }

            // Removal here pools the instance. Empty groups are then pooled and removed, so the
            // group dictionary lists only display types that have members.
            pushGroup.RemoveAccuratePushInst(pushInst);
            //收缩group
            if (pushGroup.pushInstCount == 0)
            {
                SimplePool<AccuratePushGroup>.ToPool(pushGroup);
                _pushGroupDict.Remove(giftType);

                if (_listener != null)
                {
                    _listener.OnPushGroupRemove(giftType);
                }
            }
        }

        private void _RemoveInExpire( AccuratePushInst pushInst )
        {
            AccuratePushGroup pushGroup;
            uint giftType = pushInst.displayType;
            _pushGroupDict.TryGetValue( pushInst.displayType, out pushGroup );
            if (pushGroup == null)
            {
                Log.Error("AccuratePushManager.RemoveAccuratePushInst can't find the giftType:" + pushInst.displayType );
                return;
            }

            // Kept out of the pool because the expired entry stays in the rule dictionary.
            pushGroup.RemoveAccuratePushInst( pushInst, false );
            //收缩group
            if (pushGroup.pushInstCount == 0)
            {
                SimplePool<AccuratePushGroup>.ToPool(pushGroup);
                _pushGroupDict.Remove(giftType);

                if (_listener != null)
                {
                    _listener.OnPushGroupRemove(giftType);
                }
            }
        }



        /// <summary>
        /// Pools every regular instance and empties both dictionaries without telling any listener;
        /// groups are cleared without being pooled.
        /// </summary>
        public void RemoveAllInst()
        {
            _specialPushInst.Reset();
            foreach( var pair in _pushInstDict )
            {
                AccuratePushInst inst = pair.Value;
                if( inst == null )
                {
                    continue;
                }
                SimplePool< AccuratePushInst>.ToPool( inst );
            }
            _pushGroupDict.Clear();
            _pushInstDict.Clear();
        }

        /// <summary>
        /// Logs an error and returns null for an unknown rule ID; the special slot is not searched.
        /// </summary>
        public AccuratePushInst GetAccuratePushInst( uint ruleID )
        {
            AccuratePushInst inst;
            _pushInstDict.TryGetValue( ruleID, out inst );
            if( inst == null )
            {
                Log.Error("AccuratePushGroup.GetAccuratePushGroup can not find ruleID" + ruleID);
                return null;
            }
           return inst; 
        }

        /// <summary>
        /// Returns null for an unknown display type; pass false to skip the error log when absence
        /// is expected.
        /// </summary>
        public AccuratePushGroup GetAccuratePushGroup( uint giftType, bool useError = true )
        {
            AccuratePushGroup pushGroup;
            _pushGroupDict.TryGetValue( giftType, out pushGroup );
            if( pushGroup == null && useError)
            {
                Log.Error("AccuratePushGroup.GetAccuratePushGroup can not find giftID" + giftType);
            }
           return pushGroup;
        }

        public void ClearPushCD( uint ruleID)
        {
            bool isSpecial = _IsSpecialPushInst( ruleID );
            if( isSpecial  )
            {
                _specialPushInst.ClearCD();
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpeicalPushClearCD( _specialPushInst);
                }
            }
            else
            {
                // Uses the logging lookup, so clearing an unknown rule ID logs an error.
                AccuratePushInst inst = GetAccuratePushInst( ruleID );
                if( inst != null )
                {
                    inst.ClearCD();
                    if( _listener != null )
                    {
                        _listener.OnClearCD( inst );
                    }
                }
            }
        }

        /// <summary>
        /// Despite the name, the value replaces the expiry time on the server real-time clock, and
        /// the remaining time is recomputed from it. Group membership is not touched, so an entry
        /// that already left its group stays out.
        /// </summary>
        public void AddExpireTime(uint ruleID, float expireTime )
        {
 
            bool isSpecial = _IsSpecialPushInst( ruleID );
            if( isSpecial )
            {
                _specialPushInst.SetExpireTime( expireTime );
                if( _specialPushListener != null )
                {
                    _specialPushListener.OnSpecialExprieTimeChange( ruleID );
                }
            }
            else
            {
                AccuratePushInst inst = null;
                _pushInstDict.TryGetValue( ruleID, out inst );
                if( inst != null )
                {
                    inst.SetExpireTime( expireTime );
                    if( _listener != null )
                    {
                        _listener.OnExprieTimeChange( ruleID );
                    }
                }
            }
        }
    }

}
