/*
 * Tracks the members of one social group as pooled SocialInst records keyed by role id, together
 * with scalar values for quit time, start time, intimacy, level and transfer count. Member adds,
 * updates and removals, and each real change of a value, are pushed to an optional listener.
 * Setters compare against the stored value first, so repeated values send nothing. Adding the main
 * player's own record also copies its quit time into the manager.
 */
using System.Collections.Generic;
using Engine.Pool;

namespace World.Social
{
    public class SocialInstManager : WorldBaseManager
    {
        //离开的倒计时时间戳
        private int quitTimeStamp = 0;
        private int startTime;
        //友好度
        private int intimacy;
        private ushort socialLevel;

        private ushort transferCount;

        private ISocialListener listener = null;
        private Dictionary<ulong, SocialInst> mSocialInsts = new Dictionary<ulong, SocialInst>();

        /// <summary>
        /// Exposes the live dictionary, not a copy.
        /// </summary>
        public Dictionary<ulong, SocialInst> SocialInstDictionary { get { return mSocialInsts; } }

        public SocialInstManager()
        {

        }

        public void SetListener(ISocialListener l)
        {
            listener = l;
        }

        /// <summary>
        /// Only members are dropped. The scalar values keep their last settings, and no listener
        /// call is made.
        /// </summary>
        public void Clear()
        {
            RemoveAllSocialInst();
        }

        #region 社交Inst的操作

        public void AddSocialInst(TELNERIO.Common.FamilyDef.FamilyMemberData sounsInst)
        {
            SocialInst si = null;

            // Known role ids are reassigned in place and reported as updates, so repeated member
            // data never creates a duplicate entry.
            mSocialInsts.TryGetValue(sounsInst.role_id, out si);
            if (si == null )
            {
                si = SimplePool<SocialInst>.FromPool();
                mSocialInsts.Add(sounsInst.role_id, si);

                si.Assign(sounsInst);

                if (listener != null)
                {
                    listener.OnSocialInstAdd(si);
                }
            }
            else
            {
                si.Assign(sounsInst);

                if (listener != null)
                {
                    listener.OnSocialInstUpdate(si);
                }
            }

            // The main player's own record carries the group's quit time, cast to int and passed
            // through the change-checking setter.
            if (sounsInst.role_id == AoI.MainPlayer.Instance().GetRoleID())
            {
                SetQuitTime((int)sounsInst.quit_time);
            }
        }

        public void RemoveSocialInst(ulong soundsId)
        {
            SocialInst si = null;
            mSocialInsts.TryGetValue(soundsId, out si);
            if (si == null)
            {
                // An unknown id is logged and ignored, and the listener is not called.
                Module.Log.Error("SocialInstManager.RemoveSocialInst can't find the inst:" + soundsId);
                return;
            }

            // The name is read before the instance is handed back to the pool, since the instance
            // may then be reset or reused.
            string roleName = si.roleName;

            SimplePool<SocialInst>.ToPool(si);
            mSocialInsts.Remove(soundsId);

            if (listener != null)
            {
                listener.OnSocialInstRemove(soundsId, roleName);
            }
        }

        public SocialInst GetSocialInst(ulong soundsId)
        {
            SocialInst psi = null;
            mSocialInsts.TryGetValue(soundsId, out psi);
            return psi;
        }

        public bool HasSocial()
        {
            return mSocialInsts.Count > 0;
        }

        #endregion

        public bool IsQuiting()
        {
            return quitTimeStamp > 0;
        }

        public int GetQuitRemainTime()
        {
            // Delegates to ServerTime, using the stored stamp.
            return WorldSingleton<ServerTime>.Instance().GetRemainTime(quitTimeStamp);
        }

        public void SetQuitTime(int time)
        {
            // Equal values return early, so the listener only hears about real changes; every
            // setter below uses the same guard.
            if (quitTimeStamp == time)
            {
                return ;
            }
            quitTimeStamp = time;
            if (listener != null)
            {
                listener.OnQuitTimeChange(quitTimeStamp);
            }
        }

        public void SetIntimacy(int lv)
        {
            if (intimacy == lv)
            {
                return ;
            }
            intimacy = lv;
            if (listener != null)
            {
                listener.OnSocialIntimacyChange(lv);
            }
        }

        public int GetIntimacy()
        {
            return intimacy;
        }

        public void SetSocialLevel(ushort lv)
        {
            if (socialLevel == lv)
            {
                return ;
            }
            socialLevel = lv;
            if (listener != null)
            {
                listener.OnSocialLevelChange(lv);
            }
        }

        public ushort GetSocialLevel()
        {
            return socialLevel;
        }

        public void SetTransferCount(ushort val)
        {
            if (transferCount == val)
            {
                return ;
            }
            transferCount = val;
            if (listener != null)
            {
                listener.OnTransferCountChange(val);
            }
        }

        public ushort GetTransferCount()
        {
            return transferCount;
        }

        public int GetStartTime()
        {
            return startTime;
        }

        public void SetStartTime(int startTime)
        {
            if (this.startTime == startTime)
            {
                return ;
            }
            this.startTime = startTime;
            if (listener != null)
            {
                listener.OnStartTimeChange(this.startTime);
            }
        }

        /// <summary>
        /// Returns every member to the pool and empties the map, without per-member listener calls.
        /// </summary>
        public void RemoveAllSocialInst()
        {
            foreach (var item in mSocialInsts)
            {
                SocialInst si = item.Value;
                SimplePool<SocialInst>.ToPool(si);
            }
            mSocialInsts.Clear();
        }

        public void LeaveSocial()
        {
            RemoveAllSocialInst();

            // The listener is told once, after the member map is already empty.
            if (listener != null) listener.OnLeaveSocial();
        }
    }

    /// <summary>
    /// Pooled snapshot of one member's public profile, filled from FamilyMemberData by Assign.
    /// </summary>
    public class SocialInst : SimplePool<SocialInst>, IPool<SocialInst>
    {
        /// <summary>
        /// 角色id
        /// </summary>
        public ulong roleID;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName;
        /// <summary>
        /// 角色等级
        /// </summary>
        public ushort roleLevel;
        /// <summary>
        /// 角色职业
        /// </summary>
        public ushort job;
        /// <summary>
        /// 势力等级
        /// </summary>
        public short factionLevel;
        /// <summary>
        /// 角色战力
        /// </summary>
        public int combatValue;
        /// <summary>
        /// 帮派名称
        /// </summary>
        public string guildName;

        public SocialInst() { }

        public void Assign(TELNERIO.Common.FamilyDef.FamilyMemberData member)
        {
            roleID = member.role_id;
            roleName = member.name;
            roleLevel = member.level;
            job = member.job;
            // The faction level is narrowed to short.
            factionLevel = (short)member.faction_level;
            combatValue = member.combat_power;
            guildName = member.mg_name;
        }
        public SocialInst Reset()
        {
            roleID = 0;
            roleName = string.Empty;
            roleLevel = 0;
            factionLevel = 0;
            combatValue = 0;
            guildName = string.Empty;
            return this;
        }
    }
}
