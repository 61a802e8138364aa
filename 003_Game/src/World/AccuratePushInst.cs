/*
 * Holds one push offer in three parts: static rule fields from the rule detail, per-player
 * purchase counts and expiry from role data, and two client-side countdowns for cooldown and
 * remaining lifetime. The Assign overloads fill it from either message kind or from another
 * instance. The manager's per-frame update calls the Update methods, which count both timers down
 * toward zero. An expire time of zero means no expiry, and a rule ID of zero marks the instance
 * invalid, which is how Reset empties it.
 */
using Engine.Pool;
using TELNERIO.Common.AccuratePushDef;

namespace World
{
    public class AccuratePushInst : SimplePool<AccuratePushInst>, IPool< AccuratePushInst >
    {
        public const ushort SPECIAL_TYPE = 100;
        public uint ruleID;
        public uint displayType;

        public bool hasDetail;
        public bool hasShow;

        public uint smoney;
        public uint originalPrice;
        public uint payMoney;
        public uint stopTime;

        public uint limitCount;
        public uint useLimitCount;

        public uint limitCountOfDaily;
        public uint useCountOfDaily;
        public uint giftID;
        public uint displayID;

        public string displayText;

        public ushort sorValue;

        public float expireRemainTime;

        public float CDTime;

        public float expireTime;

        public AccuratePushInst()
        {
        }

        public static uint CalKey(  ushort sortValue, uint ruleID)
        {
            // Packs the sort value above bit 24 and the rule ID below it; sort value 3 and rule 17
            // give 0x03000011.
            return ( ( uint )sortValue << 24 ) | ruleID;
        }

        public bool IsValid()
        {
            // Reset sets the rule ID to zero, so a reset instance reads as empty.
            return ruleID != 0;
        }

        public void Assign(RoleDataForAccuratePushForClient roleData)
        {
            ruleID = roleData.rule_id;
            useLimitCount = roleData.buyed_count_in_effect_time;
            useCountOfDaily = roleData.buyed_count_daily;
            displayType = roleData.client_gift_type;
            // The expire time must be set before the next call, which reads it to derive the
            // remaining time.
            expireTime = roleData.expire_time;
            expireRemainTime = GetPastDueCD();
        }

        public void Assign( AccuratePushRuleForClient ruleDetail )
        {
            // Marks that rule detail has arrived; role data alone leaves this false.
            hasDetail = true;
            ruleID = ruleDetail.rule_id;
            smoney = ruleDetail.smoney;
            payMoney = ruleDetail.real_rmb;
            stopTime = ruleDetail.stop_effect_time;

            limitCount = ruleDetail.limit_buy_count_in_effect_time;
            limitCountOfDaily = ruleDetail.limit_by_count_daily;
            giftID = ruleDetail.dynamic_gift_id;
            displayID = ruleDetail.client_display_id;
            displayType = ruleDetail.client_gift_type;
            displayText = ruleDetail.client_display_content;
            originalPrice = ruleDetail.original_rmb;
            // The cast keeps only the low 16 bits of the sort value.
            sorValue = ( ushort )ruleDetail.client_sort_value;
        }

        /// <summary>
        /// Copies expireTime but not expireRemainTime, CDTime or hasShow, so the target keeps its
        /// own countdowns and shown flag.
        /// </summary>
        public void Assign( AccuratePushInst inst)
        {
            hasDetail = inst.hasDetail;
            ruleID = inst.ruleID;
            smoney = inst.smoney;
            payMoney = inst.payMoney;
            stopTime = inst.stopTime;

            limitCount = inst.limitCount;
            limitCountOfDaily = inst.limitCountOfDaily;
            giftID = inst.giftID;
            displayID = inst.displayID;
            displayType = inst.displayType;

            useLimitCount = inst.useLimitCount;
            useCountOfDaily = inst.useCountOfDaily;

            displayText = inst.displayText;
            originalPrice = inst.originalPrice;

            expireTime = inst.expireTime;

            sorValue = inst.sorValue;
        }


        public bool IsFree()
        {
            return payMoney == 0;
        }

        /// <summary>
        /// Counts down and clamps at zero: 0.5 remaining with a 0.8 step gives 0, not -0.3. A zero
        /// cooldown is left untouched.
        /// </summary>
        public void UpdateCDTime( float dealt )
        {
            if( CDTime > 0f )
            {
                CDTime -= dealt;
                if( CDTime < 0f )
                {
                    CDTime = 0;
                }
            }
        } 

        public void SetCD( float cd )
        {
            CDTime = cd;
        }

        public void ClearCD()
        {
            CDTime = 0f;
        }

        public void SetHasShow( bool show )
        {
            hasShow = show;
        }

        public  bool IsSpecial ()
        {
            return displayType == SPECIAL_TYPE;
        }

        public bool IsExpired()
        {
            // With no expiry time the instance never counts as expired.
            if( HasExpiredTime() == false )
            {
                return false;
            }
            // A negative remainder from an expire time already in the past also counts as expired.
            return expireRemainTime <= 0f;
        }

        public void SetExpireTime(float value)
        {
            expireTime = value;
            // The value is on the server's real-time clock; expire 1000 at real time 940 leaves
            // 60.
            expireRemainTime = expireTime - WorldSingleton<ServerTime>.Instance().GetRealTime();
        }

        public bool HasExpiredTime()
        {
            return expireTime != 0f;
        }

        public float GetPastDueCD()
        {
            if( expireTime == 0f )
            {
                return 0f;
            }

            // Can be negative when the expire time has already passed.
            return expireTime - WorldSingleton<ServerTime>.Instance().GetRealTime();
        }

        public void UpdatePastDueTime( float dealt )
        {
            // Stops at zero, so a lapsed instance keeps reading as expired rather than drifting
            // negative.
            if( expireRemainTime > 0f )
            {
                expireRemainTime -= dealt;
                if( expireRemainTime < 0f )
                {
                    expireRemainTime = 0f;
                }
            }
        }

        /// <summary>
        /// Lets callers classify raw gift types from messages before any instance exists.
        /// </summary>
        public static bool IsSpecial(  uint type  )
        {
            return type == SPECIAL_TYPE;
        }

        public AccuratePushInst Reset()
        {
            ruleID = 0;
            displayType = 0;
            hasDetail = false;
            hasShow = false;

            smoney = 0;
            originalPrice = 0;
            payMoney = 0;
            stopTime = 0;

            limitCount = 0;
            useLimitCount  = 0;

            limitCountOfDaily = 0;
            useCountOfDaily = 0;
            giftID = 0;
            displayID = 0;

            sorValue = 0;

            expireRemainTime = 0;
            expireTime = 0;

            return this;
        }
    }
}
