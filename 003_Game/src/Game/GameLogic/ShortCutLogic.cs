/*
 * Keeps the shortcut bar's skill slots in sync between the local ShortCutManager and the server.
 * The server's init notice loads slot data and sets m_bInitShortcut. Once both that notice and
 * SkillDataHasInit have happened, slots 0 to 10 holding an unlearned skill are rewritten. The
 * UpdateSlotInfo overloads apply changes locally and send them in one modify request, and they are
 * ignored before the server init. Level-ups refill main skill slots unlocked by the new level.
 * After init, effect files for skills on the bar are preloaded at once and appended to the scene's
 * static skill effect list on the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;
using Engine;
using World.AoI;
using VFS;


namespace Game.GameLogic
{
    public class ShortCutLogic : LogicBase
    {
        /// <summary>
        /// Slots 0 to 10 inclusive, 11 slots, are scanned for skills. A main skill at index i sits
        /// in slot 3+i and an aid skill in slot 7+i. At most 4 level-unlocked main slots are
        /// handled, so slots 3 to 6.
        /// </summary>
        private const ushort c_wFirstSkillSlot = 0;
        private const ushort c_wLastSkillSlot = 10;
        private const ushort c_wFirstMainSkillSlot = 3;
        private const ushort c_wFirstAidSkillSlot = 7;
        private const int c_nMaxSkillSlotCount = 4;

        private static ShortCutLogic s_xShortCutLogic;

        private bool m_bSkillDataHasInit = false;
        private bool m_bInitShortcut = false;

        private List<TELNERIO.Common.ShortcutDef.SlotInfo> m_listSlotInfo = new List<TELNERIO.Common.ShortcutDef.SlotInfo>();

        private bool m_bNeedAppendStaticSkillFXToPreload = false;
        private HashSet<string> m_listPreloadFile = new HashSet<string>();

        public ShortCutLogic()
        {
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Shortcut.NotifyShortcutInit>(OnInitShortcutData);
        } 
        public static ShortCutLogic Instance()
        {
            if (s_xShortCutLogic == null)
            {
                s_xShortCutLogic = new ShortCutLogic();
            }
            return s_xShortCutLogic;
        }
        public override void Init()
        {
            base.Init();
        }
        /// <summary>
        /// Only the shortcut flag is reset; m_bSkillDataHasInit survives. After Clear, the next
        /// server init notice alone triggers the slot reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_bInitShortcut = false;
        }

        /// <summary>
        /// Handles only unlock levels greater than downLevel - preLevel and no greater than
        /// downLevel. For example, downLevel 10 and preLevel 3 handle unlock levels 8 to 10, so an
        /// unlock of 5 or 12 is skipped. If preLevel exceeds downLevel, the ushort cast wraps to a
        /// large number and every slot is skipped.
        /// </summary>
        public void OnRoleLevelChange(ushort downLevel, int preLevel)
        {
            ushort[] ownLevel = GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL;
            int skillSlotCount = ownLevel.Length;
            if (skillSlotCount > c_nMaxSkillSlotCount)
                skillSlotCount = c_nMaxSkillSlotCount;

            for (int i = 0; i < skillSlotCount; ++i)
            {
                ushort unlockLevel = ownLevel[i];
                if (unlockLevel <= (ushort)(downLevel - preLevel))
                    continue;

                if (unlockLevel > downLevel)
                    continue;

                UpdateSkillSlotOnLevelChange(i, World.WorldSingleton<World.ShortCutManager>.Instance().GetMainSkillID(i), true);
            }
        }

        /// <summary>
        /// Keeps the skill currently assigned to this index unless that skill is found at a
        /// different index in the same group. In that case, or when no skill is learned, it takes
        /// MartialArtLogic's pick. For example, main index 2 writes slot 5, with object id 0 when
        /// there is no skill.
        /// </summary>
        private void UpdateSkillSlotOnLevelChange(int skillIndex, ushort skillID, bool bMainSkill)
        {
            World.SkillInstEx xSkillInst = null;
            if(skillID != 0)
                xSkillInst = World.WorldSingleton<World.SkillInstManager>.Instance().GetLearnSkillInstByID(skillID);

            if (xSkillInst != null)
            {
                int originalIndex = -1;
                if(bMainSkill)
                    originalIndex = World.WorldSingleton<World.ShortCutManager>.Instance().GetMainSkillIndex(xSkillInst.id);
                else
                    originalIndex = World.WorldSingleton<World.ShortCutManager>.Instance().GetAidSkillIndex(xSkillInst.id);
                if (originalIndex != -1 && originalIndex != skillIndex)
                    xSkillInst = null;
            }
            if (xSkillInst == null)
                xSkillInst = MartialArtLogic.Instance().GetNoConfigHightCombatSkill(bMainSkill);

            ushort begincSlot = (bMainSkill ? c_wFirstMainSkillSlot : c_wFirstAidSkillSlot);
            ushort slotIndex = (ushort)(begincSlot + skillIndex);
            ushort objid = (xSkillInst == null ? (ushort)0 : xSkillInst.id);

            World.SlotInfoData xSlotInfoBuilder = World.SlotInfoData.FromPool();
            xSlotInfoBuilder.slot_idx = slotIndex;
            xSlotInfoBuilder.slot_type = (int)TELNERIO.Common.ShortcutDef.SlotType.SKILL;
            xSlotInfoBuilder.obj_id = objid;
            UpdateSlotInfo((TELNERIO.Common.ShortcutDef.SlotInfo)xSlotInfoBuilder);
        }

        /// <summary>
        /// Either order works: this call and the server init each call TryResetSkillSolt, which
        /// proceeds only once both flags are set.
        /// </summary>
        public void SkillDataHasInit()
        {
            m_bSkillDataHasInit = true;
            TryResetSkillSolt();
        }

        private void TryResetSkillSolt()
        {
            if (!m_bSkillDataHasInit)
                return;

            if (!m_bInitShortcut)
                return;

            ushort beginSlot = c_wFirstSkillSlot; 
            ushort endSlot = c_wLastSkillSlot;

            for (ushort slotIndex = beginSlot; slotIndex <= endSlot; ++slotIndex)
            {
                if (!World.WorldSingleton<World.ShortCutManager>.Instance().IsUnLockSkillSlot(slotIndex))
                    continue;

                World.SlotInfoData xSlotInfoData = World.WorldSingleton<World.ShortCutManager>.Instance().GetSlotInfoBySlotIndex(slotIndex);
                ushort objectID = (ushort)(xSlotInfoData == null ? 0 : xSlotInfoData.obj_id);

                World.SkillInstEx xSkillInst = World.WorldSingleton<World.SkillInstManager>.Instance().GetLearnSkillInstByID((ushort)objectID);
                // A slot is rewritten when its skill is not learned (object id becomes 0) or when
                // the learned instance's id differs. Locked slots are left alone.
                if (xSkillInst == null || objectID != xSkillInst.id)
                {
                    World.SlotInfoData xSlotInfoBuilder = World.SlotInfoData.FromPool();
                    xSlotInfoBuilder.slot_idx = slotIndex;
                    xSlotInfoBuilder.slot_type = (int)TELNERIO.Common.ShortcutDef.SlotType.SKILL;
                    xSlotInfoBuilder.obj_id = (xSkillInst == null ? (ushort)0 : xSkillInst.id);
                    UpdateSlotInfo((TELNERIO.Common.ShortcutDef.SlotInfo)xSlotInfoBuilder);
                }
            }
        }

        /// <summary>
        /// The pending list is replaced with just this entry, so the request carries only this
        /// slot.
        /// </summary>
        public void UpdateSlotInfo(TELNERIO.Common.ShortcutDef.SlotInfo dataSlotInfo)
        {
            if (!m_bInitShortcut)
                return;

            if (dataSlotInfo == null)
                return;

            m_listSlotInfo.Clear();
            m_listSlotInfo.Add(dataSlotInfo);
            World.WorldSingleton<World.ShortCutManager>.Instance().UpdateSlotInfo(dataSlotInfo);
            NetUpdateSlotInfo();
        }

        /// <summary>
        /// Null entries are skipped. If every entry is null, the list stays empty and
        /// NetUpdateSlotInfo sends nothing.
        /// </summary>
        public void UpdateSlotInfo(List<TELNERIO.Common.ShortcutDef.SlotInfo> listSlotInfo)
        {
            if (!m_bInitShortcut)
                return;

            if (listSlotInfo == null)
                return;

            m_listSlotInfo.Clear();
            foreach (TELNERIO.Common.ShortcutDef.SlotInfo slotInfo in listSlotInfo)
            {
                if (slotInfo == null)
                    continue;
                m_listSlotInfo.Add(slotInfo);
                World.WorldSingleton<World.ShortCutManager>.Instance().UpdateSlotInfo(slotInfo);
            }
            NetUpdateSlotInfo();
        }

        /// <summary>
        /// Sends the slots gathered by the last UpdateSlotInfo call as one modify request. An empty
        /// list sends nothing.
        /// </summary>
        private void NetUpdateSlotInfo()
        {
            if (m_listSlotInfo.Count <= 0)
                return;

            TELNERIO.Proto.C2SS_Shortcut.RequestModifySlotInfo res = new TELNERIO.Proto.C2SS_Shortcut.RequestModifySlotInfo();
            res.slots = m_listSlotInfo;
            World.CommManager.Instance().Send(res);
        }

        //网络回调
       
        private void OnInitShortcutData(TELNERIO.Proto.SS2C_Shortcut.NotifyShortcutInit msg)
        {
            // The server data is stored before the flag is set, so the reset pass that follows
            // reads the new slots. Effects are then preloaded now and appended to the scene on the
            // next Update.
            World.WorldSingleton<World.ShortCutManager>.Instance().InitData(msg);
            m_bInitShortcut = true;
            TryResetSkillSolt();

            PreloadStaticSkillFX();

            AppendStaticSkillFX();
        }

        public override void Update(float dwDetailTime)
        {
            base.Update(dwDetailTime);

            // The flag is cleared inside DoAppendStaticSkillFX, so each AppendStaticSkillFX
            // request leads to one append.
            if (m_bNeedAppendStaticSkillFXToPreload)
                DoAppendStaticSkillFX();
        }

        private void DoAppendStaticSkillFX()
        {
            if (!m_bNeedAppendStaticSkillFXToPreload)
                return;

            m_bNeedAppendStaticSkillFXToPreload = false;
            // The file set is rebuilt from scratch each time, so effects of skills removed from
            // the bar are not carried over.
            m_listPreloadFile.Clear();

            bool bExist = false;

            List<SkillDisplay> listDisplay = new List<SkillDisplay>();
            ushort beginSlot = c_wFirstSkillSlot;
            ushort endSlot = c_wLastSkillSlot;
            for (ushort slotIndex = beginSlot; slotIndex <= endSlot; ++slotIndex)
            {
                World.SlotInfoData xSlotInfoData = World.WorldSingleton<World.ShortCutManager>.Instance().GetSlotInfoBySlotIndex(slotIndex);
                if (xSlotInfoData == null || xSlotInfoData.obj_id == 0)
                    continue;

                SkillDisplay display = SkillDisplayData.Instance().GetSkillDisplay((ushort)xSlotInfoData.obj_id);
                if (display == null)
                    continue;

                // Displays are compared by reference, so two slots that share a display entry
                // contribute its files once. The HashSet also merges identical paths across
                // different displays.
                bExist = false;
                foreach (SkillDisplay t in listDisplay)
                {
                    if (t == display)
                    {
                        bExist = true;
                        break;
                    }
                }

                if (bExist)
                    continue;

                listDisplay.Add(display);
            }

            foreach (SkillDisplay display in listDisplay)
            {
                Engine.Entity.AppendPreloadFile(display.ChantFX, m_listPreloadFile);
                Engine.Entity.AppendPreloadFile(display.CastFX, m_listPreloadFile);
                Engine.Entity.AppendPreloadFile(display.FlyFX, m_listPreloadFile);
                Engine.Entity.AppendPreloadFile(display.TargetFX, m_listPreloadFile);
                Engine.Entity.AppendPreloadFile(display.HitFX, m_listPreloadFile);
            }

            World.WorldSingleton<World.SceneManager>.Instance().AppendStaticSkillFx(m_listPreloadFile);
        }

        public void AppendStaticSkillFX()
        {
            m_bNeedAppendStaticSkillFXToPreload = true;
        }

        /// <summary>
        /// Collects the same distinct displays as DoAppendStaticSkillFX, queues each display's five
        /// effect files, then calls LoadCurQueue to start loading the queued files.
        /// </summary>
        private void PreloadStaticSkillFX()
        {
            bool bExist = false;

            List<SkillDisplay> listDisplay = new List<SkillDisplay>();
            ushort beginSlot = c_wFirstSkillSlot;
            ushort endSlot = c_wLastSkillSlot;
            for (ushort slotIndex = beginSlot; slotIndex <= endSlot; ++slotIndex)
            {
                World.SlotInfoData xSlotInfoData = World.WorldSingleton<World.ShortCutManager>.Instance().GetSlotInfoBySlotIndex(slotIndex);
                if (xSlotInfoData == null || xSlotInfoData.obj_id == 0)
                    continue;

                SkillDisplay display = SkillDisplayData.Instance().GetSkillDisplay((ushort)xSlotInfoData.obj_id);
                if (display == null)
                    continue;

                bExist = false;
                foreach (SkillDisplay t in listDisplay)
                {
                    if (t == display)
                    {
                        bExist = true;
                        break;
                    }
                }

                if (bExist)
                    continue;

                listDisplay.Add(display);
            }

            foreach (SkillDisplay display in listDisplay)
            {
                Engine.Entity.Preload(display.ChantFX);
                Engine.Entity.Preload(display.CastFX);
                Engine.Entity.Preload(display.FlyFX);
                Engine.Entity.Preload(display.TargetFX);
                Engine.Entity.Preload(display.HitFX);
            }

            VFS.AssetLoadManager.Instance().LoadCurQueue(null, false);
        }
    }
}
