/*
 * Tracks the guard NPC slots of the guild's manor on the client. Init creates one ManorNpcInst per
 * position template, keyed by position ID, after Clear has returned earlier instances to
 * ManorNpcInst's own static pool. Server records, death events and refresh events move each slot
 * between READY, CD and ACTIVE, and the listener hears about each. Update gathers frame time and,
 * once enough has built up, counts each slot's cooldown down in milliseconds, switching the slot
 * to READY and notifying when it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using TELNERIO.Common.MediumGuildDef;
using Data;
using World.AoI;

namespace World.Guild
{
    public class GuildManorManager : WorldSingleton<GuildManorManager>
    {
        /// <summary>
        /// Values stored as ushort in npc_status. Assign copies the server's status number as-is
        /// without checking it against these.
        /// </summary>
        public enum EManorNpcStatusEnum
        {
            READY = 1,
            CD = 2,
            ACTIVE = 3,
        }

        /// <summary>
        /// Update gathers frame time until the sum reaches this threshold. For example, deltas of
        /// 0.016 and 0.02 sum to 0.036, which triggers one cooldown pass with 0.036 and resets the
        /// sum.
        /// </summary>
        const float         kUpdateHz = 0.033f;
        float               updateTimeHz = 0;

        IGuildManorListener listener = null;

        // 请求过事件数据
        bool                requestData = false;

        // 公会 ID
        ulong               guildID = 0;

        // 本氏族的科技树中某个科技树的最高等级（需要开城门科技）
        ushort              rootTechLevel = 0;

        Dictionary<ushort, ManorNpcInst>    manorNpcInsts = new Dictionary<ushort, ManorNpcInst>();

        public GuildManorManager()
        {
        }

        public void Init()
        {
            Clear();

            ManorNpcInst npcInst;
            Dictionary<ushort, GuildNpcPosTemplate> posTemplates = GuildNpcPosData.Instance().GetData();
            foreach ( KeyValuePair<ushort, GuildNpcPosTemplate> pair in posTemplates )
            {
                GuildNpcPosTemplate posTemplate = pair.Value;
                if ( null == posTemplate )
                {
                    continue;
                }

                npcInst = ManorNpcInst.FromPool();
                npcInst.Init( posTemplate );

                manorNpcInsts.Add( posTemplate.PositionID, npcInst );
            }
        }

        public void Clear()
        {
            guildID = 0;

            rootTechLevel = 0;

            ClearManorNpcInst();
        }

        /// <summary>
        /// Also resets requestData, so any Clear marks the manor data as not yet requested.
        /// </summary>
        void ClearManorNpcInst()
        {
            requestData = false;

            foreach ( KeyValuePair<ushort, ManorNpcInst> pair in manorNpcInsts )
            {
                ManorNpcInst npcInst = pair.Value;

                ManorNpcInst.ToPool( npcInst );
            }

            manorNpcInsts.Clear();
        }

        public override void Update( float fDelta )
        {
            updateTimeHz += fDelta;
            if ( updateTimeHz >= kUpdateHz )
            {
                // The whole accumulated time is passed before the sum is reset to 0, so no elapsed
                // time is dropped.
                UpdateNpcCD( updateTimeHz );

                updateTimeHz = 0;
            }
        }

        void UpdateNpcCD( float fDelta )
        {
            foreach ( KeyValuePair<ushort, ManorNpcInst> pair in manorNpcInsts )
            {
                ManorNpcInst npcInst = pair.Value;
                if ( null == npcInst )
                {
                    continue;
                }

                // Slots without a running cooldown are skipped.
                if ( npcInst.cd_expire_time <= 0 )
                    continue;

                // Seconds are converted to whole milliseconds (truncated), and the remaining time
                // is clamped at 0 rather than going below it. For example, 0.036 s gives 36, so a
                // remaining 20 becomes 0 and ends the cooldown.
                uint elapsed = (uint)(fDelta * 1000);
                npcInst.cd_expire_time = npcInst.cd_expire_time > elapsed ? npcInst.cd_expire_time - elapsed : 0;

                if ( npcInst.cd_expire_time <= 0 )
                {
                    npcInst.EndCD();

                    if ( listener != null  )
                    {
                        listener.OnManorNpcInstEndCD( npcInst );
                    }
                }
            }
        }

        public void SetListener( IGuildManorListener l )
        {
            listener = l;
        }

        public bool IsRequestData()
        {
            return requestData;
        }

        public void SetRequestData( bool flag )
        {
            requestData = flag;
        }

        public ulong GetGuildID()
        {
            return guildID;
        }

        /// <summary>
        /// Stored only; no listener call.
        /// </summary>
        public void SetGuildID( ulong gID )
        {
            if ( guildID == gID )
                return;

            guildID = gID;
        }

        public ushort GetRootTechLevel()
        {
            return rootTechLevel;
        }

        /// <summary>
        /// Notifies with OnTechLevelChange only when the level actually differs.
        /// </summary>
        public void SetRootTechLevel( ushort v )
        {
            if ( rootTechLevel == v )
                return;

            rootTechLevel = v;

            if ( listener != null )
            {
                listener.OnTechLevelChange();
            }
        }

        #region Manor NPC Inst Data

        // 获取所有的居城 npc 数据
        public Dictionary<ushort, ManorNpcInst> GetData()
        {
            return manorNpcInsts;
        }

        // 根据 npc 位置查找 npc
        public ManorNpcInst GetManorNpcInst( ushort posID, bool showError = true )
        {
            ManorNpcInst npcInst = null;
            if ( !manorNpcInsts.TryGetValue( posID, out npcInst ) 
                && showError )
            {
                Module.Log.Error( "GuildManorManager.GetManorNpcInst() no find inst:" + posID );
            }

            return npcInst;
        }

        public ManorNpcInst GetManorGuardBeast( bool showError = true )
        {
            return GetManorNpcInst( (ushort)EGuildNpcPosEnum.BEAST_POS, showError );
        }

        /// <summary>
        /// A missing slot is logged and ignored. A found slot is assigned and notified without
        /// comparing against its old values.
        /// </summary>
        public void UpdateManorNpcInst( MGManorNpcData npcData )
        {
            if ( null == npcData )
            {
                return;
            }

            ManorNpcInst npcInst = null;
            if ( !manorNpcInsts.TryGetValue( npcData.pos_id, out npcInst ) )
            {
                Module.Log.Error( "GuildManorManager.UpdateManorNpcInst() no find inst:" + npcData.pos_id );
                return;
            }

            npcInst.Assign( npcData );

            if ( listener != null )
                listener.OnUpdateManorNpcInst( npcInst );
        }

        /// <summary>
        /// The slot enters cooldown from its NPC template's NpcCD, or goes straight back to READY
        /// if there is no template or the CD is 0.
        /// </summary>
        public void ManorNpcDeath( ushort posID )
        {
            ManorNpcInst npcInst = GetManorNpcInst( posID );
            if ( null == npcInst )
                return;

            npcInst.Death();

            if ( listener != null )
                listener.OnManorNpcInstDeath( npcInst );
        }

        /// <summary>
        /// Makes the slot ACTIVE with the given template and clears any cooldown.
        /// </summary>
        public void RefreshManorNpc( ushort posID, ushort templateID )
        {
            ManorNpcInst npcInst = GetManorNpcInst( posID );
            if ( null == npcInst )
                return;

            npcInst.Refresh( templateID );

            if ( listener != null )
                listener.OnManorNpcInstRefresh( npcInst );
        }

        #endregion
    }

    /// <summary>
    /// Inherits the MGManorNpcData fields (pos_id, npc_type, npc_status, npc_template,
    /// cd_expire_time) and adds the cached position and NPC templates.
    /// </summary>
    public class ManorNpcInst : MGManorNpcData
    {
        // 资源表
        GuildNpcPosTemplate         posTemplate;

        // 本体 npc 模板
        GuildNpcTemplate            guildNpcTemplate;

        public ManorNpcInst()
		{
		}

        /// <summary>
        /// Each slot starts in READY with only its position set. The NPC template stays unset until
        /// Assign or Refresh.
        /// </summary>
        public void Init( GuildNpcPosTemplate posTemplate )
        {
            this.posTemplate = posTemplate;

            this.pos_id = posTemplate.PositionID;
            this.npc_status = (ushort)GuildManorManager.EManorNpcStatusEnum.READY;
        }

        /// <summary>
        /// pos_id is not copied, so the slot keeps the position it was created for. The cached NPC
        /// template is recomputed from the new template ID.
        /// </summary>
        public void Assign( MGManorNpcData npcData )
        {
            this.npc_type = npcData.npc_type;
            this.npc_status = npcData.npc_status;
            this.npc_template = npcData.npc_template;
            this.cd_expire_time = npcData.cd_expire_time;

            CalcGuildNpcTemplate();
        }

        public void Death()
        {
            // For example, an NpcCD of 5000 gives cd_expire_time 5000 and status CD, which the
            // manager's millisecond countdown clears after 5 seconds of frame time.
            cd_expire_time = guildNpcTemplate != null ? (uint)guildNpcTemplate.NpcCD : 0;
            npc_status = (ushort)( cd_expire_time > 0 ? GuildManorManager.EManorNpcStatusEnum.CD : GuildManorManager.EManorNpcStatusEnum.READY );
        }

        public void Refresh( ushort npcTemplateID )
        {
            npc_status = (ushort)GuildManorManager.EManorNpcStatusEnum.ACTIVE;
            cd_expire_time = 0;
            npc_template = npcTemplateID;
            CalcGuildNpcTemplate();
            // npc_type is read from the template resolved on the previous line, so the order
            // matters. The type is 0 if the template is missing.
            npc_type = guildNpcTemplate != null ? (ushort)guildNpcTemplate.NpcType : (ushort)0;
        }

        public void EndCD()
        {
            npc_status = (ushort)GuildManorManager.EManorNpcStatusEnum.READY;
            cd_expire_time = 0;
        }

        /// <summary>
        /// A template ID of 0 means no NPC. Otherwise the template is fetched from GuildNpcData.
        /// </summary>
        void CalcGuildNpcTemplate()
        {
            if ( npc_template == 0 )
            {
                guildNpcTemplate = null;
            }
            else
            {
                guildNpcTemplate = GuildNpcData.Instance().GetNpcTemplateByID( npc_template, true );
            }
        }

        public string GetPositionName()
        {
            if ( posTemplate != null )
            {
                return posTemplate.PositionName;
            }
            return string.Empty;
        }

        public string GetGuardName()
        {
            if ( guildNpcTemplate != null )
            {
                return guildNpcTemplate.NpcName;
            }
            return string.Empty;
        }

        public bool IsGuardBeast()
        {
            return pos_id == (ushort)EGuildNpcPosEnum.BEAST_POS;
        }

        public bool IsReady()
        {
            return npc_status == (ushort)GuildManorManager.EManorNpcStatusEnum.READY;
        }

        public bool IsCD()
        {
            return npc_status == (ushort)GuildManorManager.EManorNpcStatusEnum.CD;
        }

        public bool IsActive()
        {
            return npc_status == (ushort)GuildManorManager.EManorNpcStatusEnum.ACTIVE;
        }
        
        public GuildNpcPosTemplate GetGuildNpcPosTemplate()
        {
            return posTemplate;
        }

        /// <summary>
        /// Zeroes every field. It is used on freshly created objects and before an object is
        /// returned to the pool.
        /// </summary>
        public void Reset()
        {
            pos_id = 0;
            npc_type = 0;
            npc_status = 0;
            npc_template = 0;
            cd_expire_time = 0;

            posTemplate = null;
            guildNpcTemplate = null;
        }

        #region Pool

        /// <summary>
        /// Static free list shared by all slots. FromPool takes from its end, so the most recently
        /// returned object is reused first.
        /// </summary>
        static List<ManorNpcInst> pool = new List<ManorNpcInst>();
        public static ManorNpcInst FromPool()
        {
            ManorNpcInst obj;
            if ( pool.Count > 0 )
            {
                obj = pool[ pool.Count - 1];
                pool.RemoveAt( pool.Count - 1 );
            }
            else
            {
                obj = new ManorNpcInst();
                obj.Reset();
            }

            return obj;
        }

        public static void ToPool( ManorNpcInst obj )
        {
            if ( null == obj )
                return;

            obj.Reset();

            // Reset runs before the duplicate check, so an object already in the pool is wiped
            // again but not added twice.
            if ( pool.IndexOf( obj ) != -1 )
                return;

            pool.Add( obj );
        }

        #endregion
    }
}
