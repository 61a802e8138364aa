/*
 * Keeps the client's martial-art state (spells, skills, research progress, cooldowns and skill
 * shortcut slots) in step with the server and the UI. The constructor subscribes handlers to
 * server messages. Each handler writes the message into the SpellInstManager or SkillInstManager
 * singleton, then refreshes SpellLogic, RoleImprove_MartialArt, MainPlayer or MainUILogic. Once
 * Init has registered this object as a listener, changes inside those managers and in
 * ShortCutManager call back into the listener methods below. Slot changes funnel through
 * ChangeSkillConfig, which clears any other slot holding the same skill before passing a pooled
 * SlotInfoData to ShortCutLogic.UpdateSlotInfo.
 */
using Sheath;
using TELNERIO.Common;
using TELNERIO.Proto;
using PKit;
using World;
using World.AoI;
using Module;
using Game.UI;
using Data;
using System.Collections.Generic;
using Res;
using SecurityBean;

namespace Game.GameLogic
{
    /// <summary>
    /// Acts both as a receiver of server messages and as the listener for skill instances, learned
    /// skills and skill shortcut slots, so manager-side changes come back here to update slots and
    /// UI.
    /// </summary>
    public class MartialArtLogic : LogicBase, ISkillInstListener, ILearnSkillInstListener, ISkillSlotListener
    {
        /// <summary>
        /// Created on the first call to Instance and reused after that.
        /// </summary>
        private static MartialArtLogic _instance = null;

        /// <summary>
        /// Registration happens in the constructor, so every handler is live as soon as Instance is
        /// first called, even before Init runs.
        /// </summary>
        public MartialArtLogic()
        {
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifySkillForget>(OnNetNotifySkillForget);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifyMartialArtInit>(OnNetNotifyMartialArtInit);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifySpellLearn>(OnNetNotifySpellLearn);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifySpellExp>(OnNetNotifySpellExp);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifyCraftBranchExp>(OnNetNotifyCraftBranchExp);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifyMartialArtCD>(OnNetNotifyMartialArtCD);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifyPercentEFMaxChange>(OnNetNotifyPercentEFMaxChange);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifySkillLearn>(OnNetNotifySkillLearn);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifySpellLevelUp>(OnNetNotifySpellLevelUp);
            MessageCenter.Instance().Register<SS2C_MartialArt.NotifyUpdateSkillLeave>(OnNetNotifyUpdateSkillLeaves);
            MessageCenter.Instance().Register<SS2C_MartialArt.ReplyThinkSelfCreateSkill>(OnThinkSelfCreateSkill);
            MessageCenter.Instance().Register<SS2C_MartialArt.ReplyResearchSelfCreateSkill>(OnResearchSelfCreateSkill);
            MessageCenter.Instance().Register<SS2C_SkillCast.ReplyCopy>(OnReplyCopy);
            MessageCenter.Instance().Register<SS2C_MartialArt.ReplySelfCreateSkillResearchOperate>(OnReplySelfCreateSkillResearchOpe);
        }

        public static MartialArtLogic Instance()
        {
            if (null == _instance)
            {
                _instance = new MartialArtLogic();
            }

            return _instance;
        }

        /// <summary>
        /// The listener callbacks in the skill inst, learnskill inst and skill slot regions fire
        /// only after this registration with SkillInstManager and ShortCutManager.
        /// </summary>
        public override void Init()
        {
            base.Init();
            WorldSingleton<SkillInstManager>.Instance().SetListener(this);
            WorldSingleton<SkillInstManager>.Instance().SetLearnSkillInstListener(this);
            WorldSingleton<ShortCutManager>.Instance().SetSkillSlotListener(this);
        }

        /// <summary>
        /// Empties both instance managers; OnNetNotifyMartialArtInit logs an error when either
        /// still holds data, so this Clear keeps that check quiet before a fresh init.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            WorldSingleton<SkillInstManager>.Instance().Clear();
            WorldSingleton<SpellInstManager>.Instance().Clear();
        }

        /// <summary>
        /// Only result 1 is acted on. A learned instance means research finished: learnable spells
        /// are rebuilt, the scroll item is set from the skill's required spell, the page resets to
        /// 0 and the research flag is cleared. An unlearned instance only refreshes the research
        /// progress display.
        /// </summary>
        private void OnResearchSelfCreateSkill(SS2C_MartialArt.ReplyResearchSelfCreateSkill value)
        {
            if (value.result == 1)
            {
                SpellLogic.Instance().PlayResearchSkillFX();
                WorldSingleton<SkillInstManager>.Instance().UpdateSkillInst(value.inst);
                if (value.inst.is_learned == true)
                {
                    SpellLogic.Instance().InitCanLearnSpellData();
                    SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(value.inst.id);
                    if (null != skillTemplate)
                    {
                        SpellTemplate spellTemplate = SpellTemplateData.Instance().GetSpellTemplate(skillTemplate.RequiredSpell);
                        SpellLogic.Instance().SetScrollItem(true, spellTemplate);
                    }
                    SpellLogic.Instance().SetCurSelPage(0);
                    RoleImprove_MartialArt.Instance().OnCreateSkillChange();
                    MainPlayer.Instance().SetResearchSpellStatus(false);
                }
                else
                {
                    SpellLogic.Instance().UpdateReasearchResult();
                }

            }
        }

        /// <summary>
        /// Only a successful copy (result 1) refreshes the copy-skill consume display; other
        /// results are ignored.
        /// </summary>
        private void OnReplyCopy(SS2C_SkillCast.ReplyCopy data)
        {
            if (data.result == 1)
            {
                SpellLogic.Instance().UpdateCopySkillConsume();
            }
        }

        /// <summary>
        /// Result 1 stores the skill now being researched and the research flag from the reply,
        /// then opens the thinking page and rechecks red-point group 3. Result 2 only shows system
        /// info 37. Any other result does nothing.
        /// </summary>
        private void OnThinkSelfCreateSkill(SS2C_MartialArt.ReplyThinkSelfCreateSkill data)
        {
            if (data.result == 1)
            {
                SystemInfoManager.Instance().ShowSystemInfo(38);
                SpellLogic.Instance().PlayThinkingSkillFX();
                SpellLogic.Instance().SetCurCreateSkillID(data.to_research_self_create_skill);
                MainPlayer.Instance().SetResearchSpellStatus(data.is_research_self_create_skill);
                SpellLogic.Instance().OpenThinkingSkillPage();
                SpellLogic.Instance().CheckRedPointStatusChange(3);
            }
            else if (data.result == 2)
            {
                SystemInfoManager.Instance().ShowSystemInfo(37);
            }
        }

        /// <summary>
        /// Leaves are stored by array_idx before SpellLogic refreshes. Red-point group 2 is
        /// rechecked only while the player has no job skill flag.
        /// </summary>
        private void OnNetNotifyUpdateSkillLeaves(SS2C_MartialArt.NotifyUpdateSkillLeave data)
        {
            WorldSingleton<SkillInstManager>.Instance().UpdateSkillLeaves(data.array_idx, data.skill_leave);
            SpellLogic.Instance().UpdateSkillLeaves();
            if (!MainPlayer.Instance().hasJobSkillFlag())
            {
                SpellLogic.Instance().CheckRedPointStatusChange(2);
            }
        }

        /// <summary>
        /// The removed skill's type is never looked up, so all three role-improve refreshes run for
        /// every forgotten skill.
        /// </summary>
        private void OnNetNotifySkillForget(SS2C_MartialArt.NotifySkillForget value)
        {
            WorldSingleton<SkillInstManager>.Instance().RemoveSkillInst(value.skill_id);
            SpellLogic.Instance().SetRefreshRedPoint(true);
            RoleImprove_MartialArt.Instance().OnCreateSkillChange();
            RoleImprove_MartialArt.Instance().OnNormalSkillChange();
            RoleImprove_MartialArt.Instance().OnJobSkillChange();
        }

        /// <summary>
        /// No result field is checked here; the research id and flag from the reply are always
        /// applied, then red-point group 3 and the create-skill view are refreshed.
        /// </summary>
        private void OnReplySelfCreateSkillResearchOpe(SS2C_MartialArt.ReplySelfCreateSkillResearchOperate result)
        {
            SpellLogic.Instance().SetCurCreateSkillID(result.to_research_self_create_skill);
            MainPlayer.Instance().SetResearchSpellStatus(result.is_research_self_create_skill);
            SpellLogic.Instance().CheckRedPointStatusChange(3);
            SpellLogic.Instance().UpdateCreateSkill();
        }

        /// <summary>
        /// Full initial sync. Both managers are expected to be empty already; an error is logged
        /// otherwise, but loading still goes ahead. The order is: spell totals and cooldowns,
        /// spells, then the init flag on SkillInstManager before any skill is added. ShortCutLogic
        /// is told skill data is ready once all skills are in.
        /// </summary>
        private void OnNetNotifyMartialArtInit(SS2C_MartialArt.NotifyMartialArtInit value)
        {
            if (WorldSingleton<SpellInstManager>.Instance().GetSpellCount() != 0)
            {
                Log.Error("MartialArtLogic.OnNetNotifyMartialArtInit spell isnot empty");
            }
            if ( WorldSingleton<SkillInstManager>.Instance().GetSkillInstCount() != 0)
            {
                Log.Error("MartialArtLogic.OnNetNotifyMartialArtInit skill isnot empty");
            }
            WorldSingleton<SpellInstManager>.Instance().SetPublicSpellExp((uint)value.public_spell_exp, true);
            WorldSingleton<SpellInstManager>.Instance().SetMartialArtCD(value.martialart_cd);
            WorldSingleton<SpellInstManager>.Instance().SetEFMaxPercent(value.EF_max_percent);
            foreach (var item in value.spells)
            {
                WorldSingleton<SpellInstManager>.Instance().UpdateSpellInst(item);
            }
            WorldSingleton<SkillInstManager>.Instance().SetInitSkillData(true);
            foreach (var item in value.skills)
            {
                WorldSingleton<SkillInstManager>.Instance().UpdateSkillInst(item);
            }
            ShortCutLogic.Instance().SkillDataHasInit();
            // Leaves are stored by list position, so a list of three entries fills indices 0, 1
            // and 2.
            for (int i = 0; i < value.skill_leaves.Count; i++)
            {
                WorldSingleton<SkillInstManager>.Instance().UpdateSkillLeaves(i,value.skill_leaves[i]);
            }
            SpellLogic.Instance().SetCurCreateSkillID(value.to_research_self_create_skill);
            MainPlayer.Instance().SetResearchSpellStatus(value.is_research_self_create_skill);
            SkillTemplate curSkillTemplate = null;
            // The flag is reset before the scan so that a previous job skill cannot survive the
            // sync. Every skill of SkillType 5 sets it, and if several match, the last one in the
            // list becomes the current job skill id.
            MainPlayer.Instance().SetJobSkillFlag(false);
            foreach (var item in value.skills)
            {
                curSkillTemplate = SkillTemplateData.Instance().GetSkillTemplate(item.id);
                if (null != curSkillTemplate && curSkillTemplate.SkillType == 5)
                {
                    MainPlayer.Instance().SetJobSkillFlag(true);
                    WorldSingleton<SkillInstManager>.Instance().SetCurJobSkillID(item.id);
                }
            }
            // The refreshes run last, so they see the complete spell, skill and research state.
            SpellLogic.Instance().InitCanLearnSpellData();
            RoleImprove_MartialArt.Instance().OnCreateSkillChange();
            RoleImprove_MartialArt.Instance().OnNormalSkillChange();
            RoleImprove_MartialArt.Instance().OnJobSkillChange();
            SpellLogic.Instance().RefreshShowRedPoint();
        }

        /// <summary>
        /// Builds an instance carrying only an id and the learned flag, and pushes it through
        /// UpdateSkillInst as if it were a server update; every other field keeps its default
        /// value.
        /// </summary>
        private void FakeSetSkillInstLearned(ushort skillID)
        {
            SkillInstDef.SkillInst inst = new SkillInstDef.SkillInst();
            inst.is_learned = true;
            inst.id = skillID;
            WorldSingleton<SkillInstManager>.Instance().UpdateSkillInst(inst);
        }

        #region notify

        /// <summary>
        /// Spell ids without a template are dropped silently, even on success. Result 1 stores the
        /// instance and rebuilds the learnable-spell data; any other result is only logged.
        /// </summary>
        private void OnNetNotifySpellLearn(SS2C_MartialArt.NotifySpellLearn value)
        {
            SpellTemplate template = SpellTemplateData.Instance().GetSpellTemplate(value.inst.id);
            if (null == template)
            {                
                return;
            }
            if (value.result == 1)
            {
                WorldSingleton<SpellInstManager>.Instance().UpdateSpellInst(value.inst);
                SpellLogic.Instance().InitCanLearnSpellData();
            }
            else
            {
                OnNetSpellResultError(value.result, template);
            }
        }

        /// <summary>
        /// Only writes a log line, and writes nothing when the template is null.
        /// </summary>
        private void OnNetSpellResultError(uint code, SpellTemplate template)
        {
            if (null == template)
            {
                return;
            }

            Log.Error("MartialArtLogic.OnNetSpellResultError errorcode:" + code);
        }

        /// <summary>
        /// A public_exp of -1 means the exp is filled to the cap for the player's current level.
        /// With a cap of 500 and current exp 320, the change is 180 and 500 is stored. Otherwise
        /// the sent value is stored as is: 200 against 320 gives a change of -120. Any nonzero
        /// change, up or down, resets the auto-disconnect timer.
        /// </summary>
        private void OnNetNotifySpellExp(SS2C_MartialArt.NotifySpellExp value)
        {
            uint currPublicExp = WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp();
            int changeExp = 0;
            if (value.public_exp == -1)
            {
                RoleDef.RoleData roleData = MainPlayer.Instance().GetRoleData();
                RoleLevelExp temp = RoleLevelExpData.Instance().GetRoleLevelExp((ushort)roleData.level);
                // With no level row, the handler returns without storing anything or touching the
                // timer.
                if (null == temp)
                {
                    return;
                }
                // The subtraction is done in uint and then cast to int. In the default unchecked
                // context, a current value above the cap gives back the negative difference: 500 -
                // 600 wraps to 4294967196, which casts to -100.
                changeExp = (int)(temp.PublicSpellExpMax - currPublicExp);
                WorldSingleton<SpellInstManager>.Instance().SetPublicSpellExp(temp.PublicSpellExpMax,false);
            }
            else
            {
                // public_exp is compared with -1, so it is a signed value. Mixing it with the uint
                // current value widens the arithmetic before the cast to int, so a drop from 320
                // to 200 yields -120.
                changeExp = (int)(value.public_exp - currPublicExp);
                WorldSingleton<SpellInstManager>.Instance().SetPublicSpellExp((uint)value.public_exp,false);
            }

            if (changeExp != 0)
            {
                AoILogic.Instance().ResetAutoDisconnectTimer();
            }
        }

        /// <summary>
        /// A spell not found by the manager is ignored; otherwise its exp is overwritten with the
        /// value sent.
        /// </summary>
        private void OnNetNotifyCraftBranchExp(SS2C_MartialArt.NotifyCraftBranchExp value)
        {           
            SpellInstEx spell = WorldSingleton<SpellInstManager>.Instance().GetSpellInst((ushort)value.spell_id, true);
            if (null == spell)
            {
                return;
            }
            int currExp = spell.GetSpellExp();
            int changeExp = value.exp - currExp;
            spell.SetSpellExp(value.exp);
        }

        /// <summary>
        /// Overwrites the stored martial-art cooldown with the server's value.
        /// </summary>
        private void OnNetNotifyMartialArtCD(SS2C_MartialArt.NotifyMartialArtCD value)
        {
			WorldSingleton<SpellInstManager>.Instance().SetMartialArtCD(value.martialart_cd);
        }

        /// <summary>
        /// Overwrites the stored EF max percent with the server's value.
        /// </summary>
        private void OnNetNotifyPercentEFMaxChange(SS2C_MartialArt.NotifyPercentEFMaxChange value)
        {
            WorldSingleton<SpellInstManager>.Instance().SetEFMaxPercent(value.EF_max_percent);
        }

        /// <summary>
        /// The red-point refresh is flagged before the template lookup, so it is set even for an
        /// unknown skill id that is then dropped.
        /// </summary>
        private void OnNetNotifySkillLearn(SS2C_MartialArt.NotifySkillLearn value)
        {
            SpellLogic.Instance().SetRefreshRedPoint(true);
            SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(value.inst.id);
            if (null == template)
            {
                return;
            }
            if (value.result == 1)
            {
                WorldSingleton<SkillInstManager>.Instance().UpdateSkillInst(value.inst);
                SpellLogic.Instance().PlaySpellLevelUpFX();
                // This repeats the lookup above, which has already been checked for null, so
                // SkillType can be read directly.
                SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(value.inst.id);
                // A SkillType 5 skill becomes the current job skill and sets the player's job
                // flag, which also stops OnNetNotifyUpdateSkillLeaves from rechecking red-point
                // group 2.
                if (skillTemplate.SkillType == 5)
                {
                    WorldSingleton<SkillInstManager>.Instance().SetCurJobSkillID(value.inst.id);
                    MainPlayer.Instance().SetJobSkillFlag(true);
                    SpellLogic.Instance().OnSucceedLearnJobSkill();
                    SpellLogic.Instance().CheckRedPointStatusChange(2);
                }
                RoleImprove_MartialArt.Instance().OnCreateSkillChange();
                RoleImprove_MartialArt.Instance().OnNormalSkillChange();
                RoleImprove_MartialArt.Instance().OnJobSkillChange();
            }
            else
            {
                // Failure codes are split as follows. Code 3 ends with no effect on either path.
                // Code 12 still stores the sent instance. Codes 2 and 6 show system info 9116. Any
                // other code is logged.
                switch (value.result)
                {
                    case 3:
                        if (null == template.spellTemplate)
                        {
                            return;
                        }
                        
                        break;
                    case 12:
                        {
                            WorldSingleton<SkillInstManager>.Instance().UpdateSkillInst(value.inst);
                            break;
                        }
                        
                    case 2:
                    case 6:
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(9116);
                            break;
                        }
                    default:
                        OnNetSkillResultError(value.result, template);
                        break;
                }
            }
        }

        /// <summary>
        /// Only logs the unhandled code.
        /// </summary>
        private void OnNetSkillResultError(uint code, SkillTemplate template)
        {
            Log.Error("MartialArtLogic.OnNetSkillResultError unhandle type:" + code);
        }

        /// <summary>
        /// The red-point refresh is flagged before the template check. On success, the previous
        /// level and exp are read before UpdateSpellInst replaces the record; a spell not yet held
        /// leaves both at 0.
        /// </summary>
        private void OnNetNotifySpellLevelUp(SS2C_MartialArt.NotifySpellLevelUp value)
        {
            SpellLogic.Instance().SetRefreshRedPoint(true);
            SpellTemplate template = SpellTemplateData.Instance().GetSpellTemplate(value.inst.id);
            if (null == template)
            {
                return;
            }
            if (value.result == 1)
            {
                SpellInstEx oldSpell = WorldSingleton<SpellInstManager>.Instance().GetSpellInst((ushort)value.inst.id, false);
                ushort oldLevel = 0;
                uint oldExp = 0;
                if (null != oldSpell)
                {
                    oldLevel = oldSpell.level;
                    oldExp = (ushort)oldSpell.exp;
                }

                WorldSingleton<SpellInstManager>.Instance().UpdateSpellInst(value.inst);
            }
            else
            {
                OnNetSpellResultError(value.result, template);
            }
        }


        #endregion

        #region skill inst

        public void OnNormalAttackCDEnd()
        {
        }

        /// <summary>
        /// Only god-weapon skills trigger a refresh here; other skills ending cooldown are ignored.
        /// </summary>
        public void OnGodWeaponSkillCDEnd(SkillInstEx skillInst)
        {
            if (MainUILogic.Instance().IsGodWeaponSkill(skillInst.id) == true)
            {
                MainUILogic.Instance().UpdateGodWeaponSkillInfo();
            }
        }

        /// <summary>
        /// ShortCutManager returns a 0-based config index, while the UI numbers config slots from 1
        /// (UI index 0 is slot 2; see OnSkillSlotUpdate), so config index 0 becomes UI slot 1. Only
        /// the mask is updated here, not the cooldown value.
        /// </summary>
        public void OnActiveConfigSkillCDEnd(SkillInstEx skillInst)
        {
            int idx = WorldSingleton<ShortCutManager>.Instance().GetConfigSkillIndex(skillInst.id);
            if (idx != -1)
            {
                idx++;
                MainUILogic.Instance().SetSkillCDMask(idx, (int)skillInst.remainCD, skillInst.maxCD);
            }
        }

        /// <summary>
        /// God-weapon skills return early and never touch the config slots. Other configured skills
        /// get both the cooldown and the mask; a skill not in a config slot (-1) is ignored.
        /// </summary>
        public void OnNotifySkillCD(SkillInstEx skillInst)
        {
            if (MainUILogic.Instance().IsGodWeaponSkill(skillInst.id) == true)
            {
                MainUILogic.Instance().UpdateGodWeaponSkillInfo();
                return;

            }
            int idx = WorldSingleton<ShortCutManager>.Instance().GetConfigSkillIndex(skillInst.id);
            if (idx != -1)
            {
                idx++;
                MainUILogic.Instance().SetSkillCD(idx, (int)skillInst.remainCD, skillInst.maxCD);
                MainUILogic.Instance().SetSkillCDMask(idx, (int)skillInst.remainCD, skillInst.maxCD);
            }
        }

        /// <summary>
        /// Only learned skills are processed. They pick up any cooldown already running in the
        /// CDManager: group 3 is keyed by skill id, and group 4 is keyed by the template's CDGroup
        /// (0 means no shared group).
        /// </summary>
        public void OnSkillAdd(SkillInstEx skillInst)
        {
            if (skillInst.is_learned)
            {
                UnitCD unitCD = null;
                UnitCDGroup group = WorldSingleton<CDManager>.Instance().GetUnitCDGroup(3); 
                if(null != group)
                {
                    unitCD = group.GetUnitCD(skillInst.id);
                    if(null != unitCD)
                    {
                        WorldSingleton<SkillInstManager>.Instance().UpdateSKillCD((ushort)unitCD.id, (int)unitCD.remain_cd, (int)unitCD.max_cd);
                    }
                }

                SkillTemplate skillTemplate = skillInst.skillTemplate;

                if (null != skillTemplate && skillTemplate.CDGroup != 0)
                {
                    UnitCDGroup groupUnit = WorldSingleton<CDManager>.Instance().GetUnitCDGroup(4);
                    if(null != groupUnit)
                    {
                        UnitCD groupSkillCD = groupUnit.GetUnitCD(skillTemplate.CDGroup);
                        if(null != groupSkillCD)
                        {
                            // The shared-group cooldown replaces the skill's own only when the
                            // skill has none or the group's remaining time is longer. With 2
                            // remaining on the skill and 5 on the group, 5 is applied.
                            if (null == unitCD || unitCD.remain_cd < groupSkillCD.remain_cd)
                            {
                                WorldSingleton<SkillInstManager>.Instance().UpdateSKillCD(skillInst.id, (int)groupSkillCD.remain_cd, (int)groupSkillCD.max_cd);

                            }

                        }                
                    }
                }
                // Runs for every learned skill added, whether or not it is a god-weapon skill.
                MainUILogic.Instance().UpdateGodWeaponSkillInfo();
            }
        }

        public void OnSkillUpdate(SkillInstEx skillInst)
        {

        }

        public void OnSkillRemove(ushort id)
        {
        }

        public void OnSkillUnderstandCountChange(ushort id, uint count)
        {

        }

        /// <summary>
        /// Passes newly created spells straight to SpellLogic.
        /// </summary>
        public void OnCreateSpellAdd(SkillInstEx instEx)
        {
            SpellLogic.Instance().OnCreateSpellAdd(instEx);
        }

        #endregion

        #region learnskill inst

        /// <summary>
        /// Active or special skills go into the first empty skill slot, if ShortCutManager reports
        /// one (-1 means none). SpellLogic is notified either way.
        /// </summary>
        public void OnLearnSkillInstAdd(SkillInstEx skillInst)
        {
            SkillTemplate template = skillInst.skillTemplate;
            if (template.IsActive() || template.IsSpecial())
            {
                int index = WorldSingleton<ShortCutManager>.Instance().GetEmptySkillSlotIndex();
                if (-1 != index)
                {
                    ChangeSkillConfig((ushort)index, skillInst.id);
                }
            }
            SpellLogic.Instance().OnLearnSkillInstAdd(skillInst);
        }

        /// <summary>
        /// Every slot holding the old id is switched to the new skill before SpellLogic hears of
        /// the update.
        /// </summary>
        public void OnLearnSkillInstUpdate(SkillInstEx skillInst, ushort oldSkillID)
        {
            OnLearnSkillInstUpdate(skillInst.id, oldSkillID);
            SpellLogic.Instance().OnLearnSkillInstUpdate(skillInst);
        }

        /// <summary>
        /// Removal is handled as an update to id 0, which clears the slots that held the removed
        /// skill.
        /// </summary>
        public void OnLearnSkillInstRemove(ushort skillID, ushort newSkillID)
        {
            OnLearnSkillInstUpdate((ushort)0, skillID);
            SpellLogic.Instance().OnLearnSkillInstRemove(skillID, newSkillID);
        }

        

        /// <summary>
        /// Aid indices are turned into slot indices by adding 7, so aid index 1 is slot 8. A match
        /// from GetSkillSlotIndex is applied only within slots 0 to 10, the same range
        /// ChangeSkillConfig accepts.
        /// </summary>
        private void OnLearnSkillInstUpdate(ushort newSkillID, ushort oldSkillID)
        {
            int index = WorldSingleton<ShortCutManager>.Instance().GetAidSkillIndex(oldSkillID, false);
            if (-1 != index)
            {
                ChangeSkillConfig((ushort)(index + 7), newSkillID);
            }

            int index2 = WorldSingleton<ShortCutManager>.Instance().GetSkillSlotIndex(oldSkillID, true);
            if (index2 >= 0 && index2 <= 10)
            {
                ChangeSkillConfig((ushort)(index2), newSkillID);
            }
        }

        /// <summary>
        /// Scans learned skills and skips nulls and skills that are neither active nor special.
        /// Among those not in a main (or aid) slot, it returns the one with the highest
        /// SkillFighting, or null if there are none. The strict comparison keeps the first one
        /// found on ties, so which tied skill wins depends on the dictionary's enumeration order.
        /// </summary>
        public SkillInstEx GetNoConfigHightCombatSkill(bool isMainSkill)
        {
            int index = -1;
            SkillInstEx skill = null;
            Dictionary<ushort, SkillInstEx> learnDic = WorldSingleton<SkillInstManager>.Instance().GetLearnData();
            foreach (var pair in learnDic)
            {
                SkillInstEx currSkillInst = pair.Value;
                if (null == currSkillInst)
                {
                    continue;
                }
                if (currSkillInst.skillTemplate.IsActive() == false && currSkillInst.skillTemplate.IsSpecial() == false)
                {
                    continue;
                }
                if (isMainSkill)
                {
                    index = WorldSingleton<ShortCutManager>.Instance().GetMainSkillIndex(currSkillInst.id);
                }
                else
                {
                    index = WorldSingleton<ShortCutManager>.Instance().GetAidSkillIndex(currSkillInst.id, false);
                }

                if (-1 == index)
                {
                    if (null == skill || skill.skillTemplate.SkillFighting < currSkillInst.skillTemplate.SkillFighting)
                    {
                        skill = currSkillInst;
                    }
                }
            }

            return skill;
        }

        /// <summary>
        /// index is unsigned, so only the upper bound of 10 can reject it. A normal-skill slot
        /// accepts only an upgrade that passes CheckIsNormalSkill, which means such a slot can
        /// never be set to 0 here.
        /// </summary>
        public void ChangeSkillConfig(ushort index, ushort newID)
        {
            if (index < 0 || index > 10)
            {
                return;
            }
            if (WorldSingleton<ShortCutManager>.Instance().IsNormalSkill(index))
            {
                if (CheckIsNormalSkill(index, newID) == false)
                {
                    return;
                }
            }
            // Before the new id is placed, any other slot already holding it is cleared by a
            // recursive call with id 0. Because that call passes 0, it does not recurse again. For
            // aid slots only aid positions are searched (offset 7); otherwise a found slot is
            // cleared only if it is a normal or main slot.
            if (newID != 0)
            {
                if (WorldSingleton<ShortCutManager>.Instance().IsAidSkill(index))
                {
                    int newIndex = WorldSingleton<ShortCutManager>.Instance().GetAidSkillIndex((ushort)newID, true);
                    if (-1 != newIndex)
                    {
                        ChangeSkillConfig((ushort)(newIndex + 7), 0);
                    }
                }
                else
                {
                    int newIndex = WorldSingleton<ShortCutManager>.Instance().GetSkillSlotIndex((ushort)newID, false);
                    if (-1 != newIndex)
                    {
                        if(WorldSingleton<ShortCutManager>.Instance().IsNormalSkill((ushort)newIndex) || WorldSingleton<ShortCutManager>.Instance().IsMainSkill((ushort)newIndex))
                        {
                            ChangeSkillConfig((ushort)newIndex, 0);
                        }
                    }
                }
            }
            // Every skill slot written by this class uses slot_type 2. obj_id 0 empties the slot.
            SlotInfoData slotInfo = SlotInfoData.FromPool();
            slotInfo.slot_idx = (ushort)index;
            slotInfo.slot_type = 2;
            slotInfo.obj_id = (ushort)newID;
            ShortCutLogic.Instance().UpdateSlotInfo(slotInfo);
        }

        /// <summary>
        /// Returns true only if the normal slot (0 to 2) already holds a skill, the new id is
        /// nonzero, both templates exist, they share SkillTemplateBase and the new SkillLevel is
        /// higher. A level 3 skill on the same base as a level 2 skill passes; an equal level
        /// fails.
        /// </summary>
        private bool CheckIsNormalSkill(ushort clickSlotID, ushort newSkillID)
        {
            if (clickSlotID < 0 || clickSlotID > 2)
            {
                return false;
            }

            int normalIndex = clickSlotID;

            ushort curSkillID = WorldSingleton<ShortCutManager>.Instance().GetNormalSkillID(normalIndex); 
            if(curSkillID == 0)
            {
                return false;
            }

            if (newSkillID == 0)
            {
                return false;
            }

            SkillTemplate newTemp = SkillTemplateData.Instance().GetSkillTemplate(newSkillID);
            SkillTemplate curTemp = SkillTemplateData.Instance().GetSkillTemplate(curSkillID);

            if(newTemp != null && curTemp != null && newTemp.SkillTemplateBase == curTemp.SkillTemplateBase && newTemp.SkillLevel > curTemp.SkillLevel)
            {
                return true;
            }
            
            return false;
        }

        #endregion
        #region skill slot

        /// <summary>
        /// Slot 2 drives UI index 0. The four config slots starting at startIndex drive UI indices
        /// 1 to 4 and recompute the active attack: with startIndex 3, slot 5 is UI index 3. Main
        /// and aid slots also notify SpellLogic, and the static skill effects are always
        /// re-applied.
        /// </summary>
        public void OnSkillSlotUpdate(SlotInfoData data, ushort oldSkillID)
        {
            SkillInstEx skill = WorldSingleton<SkillInstManager>.Instance().GetLearnSkillInstByID((ushort)data.obj_id);
            if (data.slot_idx == 2)
            {
                MainUILogic.Instance().UpdateOneSkillInfo(0, skill);
            }

            ushort startIndex = WorldSingleton<ShortCutManager>.Instance().GetConfigSkillStartSlotIndex();
            ushort endIndex = (ushort)(startIndex + 4 - 1);
            if (data.slot_idx >= startIndex && data.slot_idx <= endIndex)
            {
                WorldSingleton<SkillInstManager>.Instance().UpdateActiveAttack();
                MainUILogic.Instance().UpdateOneSkillInfo(data.slot_idx - startIndex  + 1, skill);
            }

            if(WorldSingleton<ShortCutManager>.Instance().IsMainSkill(data.slot_idx) 
                || WorldSingleton<ShortCutManager>.Instance().IsAidSkill(data.slot_idx))
            {
                SpellLogic.Instance().OnSkillSlotInfoChange(data.slot_idx, skill);
            }
            ShortCutLogic.Instance().AppendStaticSkillFX();
        }

        /// <summary>
        /// Switching recomputes the active attack before the function dialog and switch cooldown
        /// are redrawn.
        /// </summary>
        public void OnMartialSwitch()
        {
            WorldSingleton<SkillInstManager>.Instance().UpdateActiveAttack();
            MainUILogic.Instance().UpdateFunctionDialog();
            MainUILogic.Instance().UpdateMartialSwitchCD();
        }

        /// <summary>
        /// Only the switch cooldown display needs refreshing when it ends.
        /// </summary>
        public void OnMartialSwitchCDEnd()
        {
            MainUILogic.Instance().UpdateMartialSwitchCD();
        }
        #endregion
    }
}
