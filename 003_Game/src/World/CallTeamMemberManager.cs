/*
 * Keeps at most one pending call-to-team entry per host role, in a dictionary keyed by host role
 * id, and counts each entry down once per second until it drops out. Entries come from SimplePool.
 * AddCallTeamMember either creates an entry or overwrites the existing one, and both paths, along
 * with removal, are reported to the optional listener. Expiry only happens if Update is called
 * every frame with the frame time.
 */
using System.Collections.Generic;
using Engine.Pool;

namespace World
{
    public class CallTeamMemberInst : SimplePool<CallTeamMemberInst>, IPool<CallTeamMemberInst>
    {
        public ulong hostRoleID;
        public ushort mapID;
        public int posX;
        public int posY;
        public string hostName;
        //剩余多少秒
        public int expireTime;
        public CallTeamMemberInst()
        {

        }

        /// <summary>
        /// Overwrites every field, so a reused pooled instance carries nothing over from its
        /// previous use.
        /// </summary>
        public void Assign(ulong _hostRoleID, ushort _mapID, int _posX, int _posY, string _hostName, int _expireTime)
        {
            hostRoleID = _hostRoleID;
            mapID = _mapID;
            posX = _posX;
            posY = _posY;
            hostName = _hostName;
            expireTime = _expireTime;
        }

        public CallTeamMemberInst Reset()
        {
            hostRoleID = 0;
            mapID = 0;
            posX = 0;
            posY = 0;
            hostName = string.Empty;
            expireTime = 0;
            return this;
        }
    }

    public class CallTeamMemberManager : WorldSingleton<CallTeamMemberManager>
    {
        /// <summary>
        /// Keyed by hostRoleID, so each host has at most one entry.
        /// </summary>
        private Dictionary<ulong, CallTeamMemberInst> mCallTeamMemberInsts = new Dictionary<ulong, CallTeamMemberInst>();
        /// <summary>
        /// Scratch list reused by Update. Expired ids are gathered here first because removing from
        /// a Dictionary while enumerating it throws InvalidOperationException.
        /// </summary>
        private List<ulong> mRemovedCallTeamMemberIdList = new List<ulong>();
        private ICallTeamMemberListener listener = null;
        /// <summary>
        /// Frame time in seconds that has not yet been spent on a tick; it carries over between
        /// Update calls.
        /// </summary>
        private float updateElapsedTime = 0.0f;

        public CallTeamMemberManager()
        {

        }

        public void SetListener(ICallTeamMemberListener l)
        {
            listener = l;
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so changes made by callers affect the
        /// manager directly.
        /// </summary>
        public Dictionary<ulong, CallTeamMemberInst> GetAllCallTeamMember()
        {
            return mCallTeamMemberInsts;
        }

        public void AddCallTeamMember(ulong hostRoleID, ushort _mapID, int _posX, int _posY, string _hostName, int _expireTime)
        {
            // A repeat call for the same host updates the entry in place and fires
            // OnCallTeamMemberUpdate instead of adding a second entry.
            if (!mCallTeamMemberInsts.ContainsKey(hostRoleID))
            {
                CallTeamMemberInst newInst = SimplePool<CallTeamMemberInst>.FromPool();
                newInst.Assign(hostRoleID, _mapID, _posX, _posY, _hostName, _expireTime);
                mCallTeamMemberInsts[hostRoleID] = newInst;
                if (listener != null)
                {
                    listener.OnCallTeamMemberAdd(newInst);
                }
            }
            else
            {
                CallTeamMemberInst existInst = mCallTeamMemberInsts[hostRoleID];
                existInst.Assign(hostRoleID, _mapID, _posX, _posY, _hostName, _expireTime);
                if (listener != null)
                {
                    listener.OnCallTeamMemberUpdate(existInst);
                }
            }
        }

        public void RemoveCallTeamMember(ulong hostRoleID)
        {
            // For an unknown id, GetTeamMemberInst logs an error and returns null, and the call
            // then does nothing.
            CallTeamMemberInst inst = GetTeamMemberInst(hostRoleID);
            if (inst == null)
            {
                return;
            }
            mCallTeamMemberInsts.Remove(hostRoleID);
            if (listener != null)
            {
                // The listener receives the instance after it has already left the dictionary.
                listener.OnCallTeamMemberRemove(inst);
            }
        }

        public CallTeamMemberInst GetTeamMemberInst(ulong roleID)
        {
            CallTeamMemberInst psi = null;
            if (!mCallTeamMemberInsts.TryGetValue(roleID, out psi))
            {
                Module.Log.Error("CallTeamMemberManager.GetTeamMemberInst Can't Find Inst By " + roleID);
            }

            return psi;
        }

        public bool IsExistCallTeamMember()
        {
            return mCallTeamMemberInsts.Count > 0;
        }

        public override void Update(float elapsedTime)
        {
            updateElapsedTime += elapsedTime;
            // Only one one-second tick runs per call, even if elapsedTime spans several seconds;
            // the leftover carries over. Example: 2.5 arrives, one tick runs and 1.5 remains, so
            // the next call ticks again.
            if(updateElapsedTime >=1)
            {
                mRemovedCallTeamMemberIdList.Clear();
                foreach (var item in mCallTeamMemberInsts)
                {
                    CallTeamMemberInst member = item.Value;
                    member.expireTime -= 1;
                    // An entry assigned expireTime 3 survives two ticks and is removed on the
                    // third. One assigned 0 or less is removed on the next tick.
                    if (member.expireTime <= 0)
                    {
                        mRemovedCallTeamMemberIdList.Add(member.hostRoleID);
                    }
                }

                for (int i = 0; i < mRemovedCallTeamMemberIdList.Count; i++)
                {
                    ulong roleId = mRemovedCallTeamMemberIdList[i];
                    // Removal goes through RemoveCallTeamMember, so the listener hears about each
                    // expiry.
                    this.RemoveCallTeamMember(roleId);
                }
                updateElapsedTime -= 1.0f;
            }
        }
    }
}
