/*
 * Keeps one side of a faction battle: a member table keyed by role ID, and a ranked score list
 * rebuilt from that table. AddMember, UpdateScore and RemoveMember change the table and report
 * each change to the optional listener, along with this side's team number. SortBattleFieldScore
 * discards the old ranking and rebuilds it from the current members. GetMemberScoreRank reads that
 * snapshot, so it reflects scores only as of the last sort. Member and score objects are taken
 * from SimplePool and go back to it, so a removed object must not be kept after removal.
 */
using System.Collections.Generic;
using Engine.Pool;
using UnityEngine;
using Module;

namespace World.BattleField
{
    /// <summary>
    /// 阵营战双方阵营
    /// </summary>
    public class BattleFieldTeamInst
    {
        /// <summary>
        /// Optional. Every notify call checks it for null, so events are dropped until SetListener
        /// is called.
        /// </summary>
        IBattleFieldListener  _listener;
        /// <summary>
        /// 阵营
        /// </summary>
        public int team;
        /// <summary>
        /// 阵营的分数
        /// </summary>
        public int score;
        /// <summary>
        /// Owns the pooled members, which go back to the pool when they are removed or cleared.
        /// </summary>
        Dictionary<ulong, BattleFieldMember> _members = new Dictionary<ulong, BattleFieldMember>();
        /// <summary>
        /// Ranking snapshot built by SortBattleFieldScore. Each entry is a separate pooled copy of
        /// a member's values, not a reference to the member.
        /// </summary>
        List<BattleFieldScore> _allScore = new List<BattleFieldScore>();
        /// <summary>
        /// 阵营成员
        /// </summary>
        public Dictionary<ulong, BattleFieldMember> members
        {
            get { return _members; }
        }
        public BattleFieldTeamInst(int a)
        {
            team=a;
        }
        /// <summary>
        /// 设置数据监听器
        /// </summary>
        /// <param name="listener"></param>
        public void SetListener(IBattleFieldListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Returns the live list, which each SortBattleFieldScore and Clear empties and refills.
        /// </summary>
        public List<BattleFieldScore> allRank
        {
            get { return _allScore; }
        }
        
        /// <summary>
        /// 清除全部阵营成员信息
        /// </summary>
        public  void RemoveAllMember()
        {
            // Every member goes back to the pool before the table is emptied. No listener events
            // are sent for these removals.
            foreach (var pair in _members)
            {
                BattleFieldMember member = pair.Value;
                SimplePool<BattleFieldMember>.ToPool(member);
            }
            _members.Clear();
        }
        /// <summary>
        /// 得到战场成员
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public BattleFieldMember GetMember(ulong roleID)
        {
            BattleFieldMember member;
            _members.TryGetValue(roleID, out member);
            return member;
        }
        /// <summary>
        /// 添加战场成员
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="score"></param>
        public void AddMember(ulong roleID, string roleName, int score, uint scoreTime)
        {
            BattleFieldMember member;
            // An existing role ID is updated in place rather than added again, so repeated calls
            // never create duplicates. The listener gets OnMemberAdd or OnMemberUpdate to match.
            _members.TryGetValue(roleID, out member); 
            if (member == null)
            {
                member = SimplePool<BattleFieldMember>.FromPool();
                member.roleID = roleID;
                member.roleName = roleName;
                member.score = score;
                member.scoreTime = scoreTime;
                _members.Add(roleID, member);
                if (_listener != null)
                {
                    _listener.OnMemberAdd(this.team, member);
                }
            }
            else
            {
                member.roleName = roleName;
                member.score = score;
                member.scoreTime = scoreTime;
                if (_listener != null)
                {
                    _listener.OnMemberUpdate(this.team, member);
                }
            }
        }
        /// <summary>
        /// 删除阵营成员
        /// </summary>
        /// <param name="roleID"></param>
        public  void RemoveMember(ulong roleID)
        {
            BattleFieldMember member;
            _members.TryGetValue(roleID, out member);
            if (member == null)
            {
                // Unknown IDs are logged and ignored, and no listener event is sent.
                Log.Error("BattleFieldTeamInst.RemoveMember no member:"+roleID);
                return;
            }
            // The name is captured before the member goes back to the pool, so the listener gets
            // it whatever the pool does to the object.
            string roldName = member.roleName;

            SimplePool<BattleFieldMember>.ToPool(member);

            _members.Remove(roleID);

            if (_listener != null)
            {
                _listener.OnMemberRemove(this.team, roleID, roldName);
            }
        }
        /// <summary>
        /// 清除全部参与战场阵营信息
        /// </summary>
        public  void RemoveAllScore()
        {
            foreach (var score in _allScore)
            {
                SimplePool<BattleFieldScore>.ToPool(score);
            }
            _allScore.Clear();
        }
        /// <summary>
        /// 更新阵营成员分数
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="score"></param>
        public void UpdateScore(ulong roleID, int score, uint scoreTime)
        {
            // Unknown members are ignored, so a member must be added with AddMember first.
            BattleFieldMember member;
            _members.TryGetValue(roleID, out member);
            if (member == null)
            {
                return;
            }

            // An unchanged score returns early, which keeps the old scoreTime and fires no event.
            if (member.score == score)
            {
                return;
            }
            member.score = score;
            member.scoreTime = scoreTime;
            if (_listener != null)
            {
                _listener.OnScoreUpdate(this.team, member);
            }
        }

        /// <summary>
        /// Resets this side's ranking, members and score. The team number and the listener are
        /// kept.
        /// </summary>
        public void Clear()
        {
            RemoveAllScore();
            RemoveAllMember();
            score = 0;
        }

        /// <summary>
        /// 得到成员分数排行，0表示无排行
        /// </summary>
        /// <param name="roleID"></param>
        /// <returns></returns>
        public int GetMemberScoreRank(ulong roleID)
        {
            // Linear scan of the last sorted snapshot. An unknown ID, or a member added after the
            // last sort, gives 0.
            foreach (BattleFieldScore score in _allScore)
            {
                if (score.roleID == roleID)
                {
                    return score.rank;
                }
            }

            return 0;
        }
        public void SortBattleFieldScore()
        {
            // Entries from the previous snapshot go back to the pool first, so the list is rebuilt
            // from scratch on each call.
            RemoveAllScore();

            foreach (var pair in _members)
            {
                BattleFieldMember member = pair.Value;
                BattleFieldScore memberScore = SimplePool<BattleFieldScore>.FromPool();
                memberScore.roleID = member.roleID;
                memberScore.roleName = member.roleName;
                memberScore.rank = 0;
                memberScore.score = member.score;
                memberScore.scoreTime = member.scoreTime;
                _allScore.Add(memberScore);
            }
            // Higher score comes first, and equal scores are ordered by scoreTime, smaller first.
            // Example: members 50@10, 80@30 and 80@20 sort to 80@20, 80@30, 50@10.
            _allScore.Sort((a, b) =>
            {
                if (a.score != b.score)
                {
                    return b.score - a.score;
                }

                return (int)(a.scoreTime - b.scoreTime);
            });

            // Ranks are 1-based positions after sorting, so 0 stays free to mean no rank in
            // GetMemberScoreRank. Members with equal score and time still get distinct ranks.
            for (int i = 0; i < _allScore.Count; i++)
            {
                _allScore[i].rank = i + 1;
            }
        }


    }

    /// <summary>
    /// 战场信息
    /// </summary>
    public class BattleFieldMember : SimplePool<BattleFieldMember>, IPool<BattleFieldMember>
    {
        /// <summary>
        /// ID
        /// </summary>
        public ulong roleID;
        /// <summary>
        /// 名称
        /// </summary>
        public string roleName;
        /// <summary>
        /// 分数
        /// </summary>
        public int score;
        /// <summary>
        /// 获得分数时间
        /// </summary>
        public uint scoreTime;
        /// <summary>
        /// 是否是AOI对象
        /// </summary>
        public bool isAoIObject;
        /// <summary>
        /// 位置
        /// </summary>
        public Vector2 pos = new Vector2();

        /// <summary>
        /// Clears the fields before reuse. scoreTime is not among them, and AddMember always sets
        /// it.
        /// </summary>
        public BattleFieldMember Reset()
        {
            roleID = 0;
            roleName = string.Empty;
            isAoIObject = false;
            pos.Set(-999, -999);
            score = 0;
            return this;
        }
    }
    /// <summary>
    /// 玩家分数排名，用户战场结算
    /// </summary>
    public class BattleFieldScore : SimplePool<BattleFieldScore>, IPool<BattleFieldScore>
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int rank;
        /// <summary>
        /// ID
        /// </summary>
        public ulong roleID;
        /// <summary>
        /// 名称
        /// </summary>
        public string roleName;
        /// <summary>
        /// 分数
        /// </summary>
        public int score;
        /// <summary>
        /// 获得分数时间
        /// </summary>
        public uint scoreTime;
        
        public BattleFieldScore Reset()
        {
            rank = 0;
            roleID = 0;
            roleName = string.Empty;
            score = 0;
            scoreTime = 0;
            return this;
        }
    }
}
