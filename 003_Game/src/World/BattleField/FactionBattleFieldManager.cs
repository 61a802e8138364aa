/*
 * Holds client data for the faction battle map: per-side lists of portrait positions, the local
 * player's portrait position, and a table of map NPCs keyed by ID. A single shared instance is
 * reached through Instance(). NPC additions, updates and removals are passed to an optional
 * IFactionNPCListener after the table changes. An NPC newly created by UpdateNpc is also
 * registered with MapLogic. Portrait positions use their own pool in BattleFieldProfilePos, while
 * NPC objects come from SimplePool.
 */
using System;
using System.Collections.Generic;
using Engine.Pool;
using Game.GameLogic;
using Module;
using TELNERIO.Common.InstFightDef;

namespace World.BattleField
{
    /// <summary>
    /// 阵营战数据调度
    /// </summary>
    public class FactionBattleFieldManager : BattleFieldManager
    {
        /// <summary>
        /// The two sides, the index of their portrait position lists.
        /// </summary>
        public enum TeamType { SONG, JIN, COUNT }
        /// <summary>
        /// Integer forms of the sides, used as indexes into _profilesPos and as team arguments.
        /// </summary>
        public const int TEAM_SONG = (int)TeamType.SONG;
        public const int TEAM_JIN = (int)TeamType.JIN;

        static FactionBattleFieldManager _instance;
        IFactionNPCListener _npcListener;
        /// <summary>
        /// 一方阵营角色头像分布坐标点
        /// </summary>
        List<BattleFieldProfilePos>[] _profilesPos = new List<BattleFieldProfilePos>[(int) TeamType.COUNT];
        /// <summary>
        /// 自己的头像位置
        /// </summary>
        BattleFieldProfilePos _myPos = new BattleFieldProfilePos();

        /// <summary>
        /// 地图上的NPC信息
        /// </summary>
        Dictionary<ulong, BattleFiledMapNPC> _npcInfos = new Dictionary<ulong, BattleFiledMapNPC>();

        public FactionBattleFieldManager()
        {
            for (int i = 0; i < (int) TeamType.COUNT; i++)
            {
                _profilesPos[i] = new List<BattleFieldProfilePos>();
            }
        }

        public static FactionBattleFieldManager Instance()
        {
            // Created on the first call and returned by every later call.
            return _instance ?? (_instance = new FactionBattleFieldManager());
        }
        /// <summary>
        /// 设置自己的头像坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        public void SetMyProfilePos(float x, float z)
        {
            _myPos.x = x;
            _myPos.z = z;
        }
        /// <summary>
        /// 添加战场头像位置
        /// </summary>
        /// <param name="team"></param>
        public void AddProfilePos(int team, float x, float z)
        {
            // Team values at or above COUNT get null here, and the position is dropped.
            var listPos = GetProfilePos(team);
            if (listPos == null)
                return;
            BattleFieldProfilePos pos = BattleFieldProfilePos.FromPool();
            pos.x = x;
            pos.z = z;
            listPos.Add(pos);
        }

        public List<BattleFieldProfilePos> GetProfilePos(int team)
        {
            if (team >= (int) TeamType.COUNT)
                return null;
            return _profilesPos[team];
        }
        /// <summary>
        /// 清除所有头像位置
        /// </summary>
        public void RemoveAllProfilePos()
        {
            // Each position goes back to the BattleFieldProfilePos pool before its list is
            // cleared.
            foreach (var posList in (_profilesPos))
            {
                foreach (BattleFieldProfilePos pos in posList)
                {
                    BattleFieldProfilePos.ToPool(pos);
                }
                posList.Clear();
            }
        }

        public override void Clear()
        {
            base.Clear();
            RemoveAllProfilePos();
            // Puts the player's own portrait at (-1, -1) after clearing. This override leaves the
            // NPC table alone; ClearAllNpcInfo empties it.
            SetMyProfilePos(-1, -1);
        }

        public IFactionNPCListener npcListner
        {
            set { _npcListener = value; }
        }
        /// <summary>
        /// 添加一个地图NPC
        /// </summary>
        /// <param name="npc"></param>
        public void AddNpc(BattleFiledMapNPC npc)
        {
            // Indexer assignment replaces any NPC already stored under the same id instead of
            // throwing.
            _npcInfos[npc.id] = npc;
            if (_npcListener != null)
            {
                _npcListener.OnNPCAdd(npc);
            }
        }
        /// <summary>
        /// 更新一个地图NPC
        /// </summary>
        /// <param name="id"></param>
        /// <param name="img"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void UpdateNpc(ulong id,string img, int x, int y,ushort funcType,bool isAdd = false,float sizeX = 28, float sizeY = 28,float rotate = 0)
        {
            BattleFiledMapNPC npc = GetNpcInfo(id);
            if (npc == null)
            {
                // Without isAdd, an unknown id is ignored. With it, a pooled NPC is created and
                // stored before the shared field updates below.
                if (!isAdd)
                    return;
                // sizeX, sizeY and rotate are assigned from the parameters only when the NPC is
                // created here.
                npc = SimplePool<BattleFiledMapNPC>.FromPool();
                npc.id = id;
                npc.sizeX = sizeX;
                npc.sizeY = sizeY;
                npc.rotate = rotate;
                _npcInfos[npc.id] = npc;
                // Only newly created NPCs are registered with MapLogic, so later updates to the
                // same id do not register it again.
                MapLogic.Instance().AddRoadMap(funcType, x, y, id);
            }
            // These apply to new and existing NPCs alike, and the listener then gets one
            // OnNpcUpdate either way. A new NPC created here gets no OnNPCAdd.
            npc.image = img;
            npc.x = x;
            npc.y = y;
            if (_npcListener != null)
            {
                _npcListener.OnNpcUpdate(npc);
            }
        }

        /// <summary>
        /// Changes only the image of an existing NPC and ignores unknown ids.
        /// </summary>
        public void UpdateNpc(ulong id, string img)
        {
            BattleFiledMapNPC npc = GetNpcInfo(id);
            if (npc == null)
                return;
            npc.image = img;
            if (_npcListener != null)
            {
                _npcListener.OnNpcUpdate(npc);
            }
        }

        /// <summary>
        /// 删除一个地图NPC
        /// </summary>
        /// <param name="id"></param>
        public void RemoveNpc(ulong id)
        {
            // The listener hears OnNpcRemove only if the id was present.
            if (_npcInfos.ContainsKey(id))
            {
                _npcInfos.Remove(id);
                if (_npcListener != null)
                {
                    _npcListener.OnNpcRemove(id);
                }
            } 
        }

        public BattleFiledMapNPC GetNpcInfo(ulong objID)
        {
            BattleFiledMapNPC npc = null;
            _npcInfos.TryGetValue(objID, out npc);
            return npc;
        }

        public void ClearAllNpcInfo()
        {
            // Empties the table without notifying the listener.
            _npcInfos.Clear();
        }
    }
    /// <summary>
    /// 战场头像位置
    /// </summary>
    public class BattleFieldProfilePos
    {
        public float x;
        public float z;

        /// <summary>
        /// Shared free list of spare positions for every user of this class.
        /// </summary>
        static List<BattleFieldProfilePos> _posPool = new List<BattleFieldProfilePos>();

        public static BattleFieldProfilePos FromPool()
        {
            BattleFieldProfilePos pos;
            if (_posPool.Count > 0)
            {
                // Takes from the end of the list so that removal does not shift the other entries.
                pos = _posPool[_posPool.Count - 1];
                _posPool.RemoveAt(_posPool.Count - 1);
            }
            else
            {
                pos = new BattleFieldProfilePos();
                pos.Reset();
            }

            return pos;
        }

        public static void ToPool(BattleFieldProfilePos pos)
        {
            if (pos == null)
                return;

            // Reset comes first, then the IndexOf check skips a position already in the pool. This
            // way a position returned twice is not handed out twice later.
            pos.Reset();
            if (_posPool.IndexOf(pos) != -1)
            {
                return;
            }

            _posPool.Add(pos);
        }

        public BattleFieldProfilePos Reset()
        {
            x = 0;
            z = 0;
            return this;
        }
    }

    /// <summary>
    /// Map icon for one NPC: id, integer map coordinates, image name, size and rotation. Reset
    /// restores the 28 by 28 default size, so pooled objects start out like new ones.
    /// </summary>
    public class BattleFiledMapNPC : SimplePool<BattleFiledMapNPC>, IPool<BattleFiledMapNPC>
    {
        public ulong id;
        public int x;
        public int y;
        /// <summary>
        /// 图标
        /// </summary>
        public string image = string.Empty;
        /// <summary>
        /// 宽
        /// </summary>
        public float sizeX = DEFAULT_SIZE;
        /// <summary>
        /// 长
        /// </summary>
        public float sizeY = DEFAULT_SIZE;

        public float rotate;
        /// <summary>
        /// 默认大小
        /// </summary>
        public const float DEFAULT_SIZE = 28.0f;
        #region NPC的功能类型
        /// <summary>
        /// NPC function type values. UpdateNpc takes a ushort funcType and passes it to
        /// MapLogic.AddRoadMap.
        /// </summary>
        public const ushort BATTLE_FILED_INVALID = 0;
        public const ushort BATTLE_FILED_CAR = 1;
        /// <summary>
        /// 出击方NPC
        /// </summary>
        public const ushort BATTLE_FILED_BE_ATTACK = 2;
        /// <summary>
        /// 防守方相关建筑(正义方)
        /// </summary>
        public const ushort BATTLE_FILED_BE_JUSTIC = 3;
        /// <summary>
        /// 防守方相关建筑(邪恶方)
        /// </summary>
        public const ushort BATTLE_FILED_BE_EVIL = 4;
        #endregion
        /// <summary>
        /// Copies the id and position from a MapNpcInfo. Size and rotation stay as they are.
        /// </summary>
        public void Assign(MapNpcInfo npcInfo, string image)
        {
            this.id = npcInfo.npc_aoi_id;
            this.image = image;
            this.x = npcInfo.x;
            this.y = npcInfo.y;
        }

        public BattleFiledMapNPC Reset()
        {
            id = 0;
            image = string.Empty;
            x = 0;
            y = 0;
            sizeX = DEFAULT_SIZE;
            sizeY = DEFAULT_SIZE;
            rotate = 0;
            return this;
        }
    }
}
