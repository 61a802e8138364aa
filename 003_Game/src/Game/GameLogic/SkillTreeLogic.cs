/*
 * Runs the skill tree page for the main player's job. It fills up to four base-skill slots and the
 * positioned tree items, shows details for the selected skill and for its next level (or its first
 * level when unlearned), and sends activate, level-up and auto level-up requests. Whether a skill
 * can be raised comes from a fail bit mask returned by MartialArtRemakeHelper, which CanRaise
 * turns into a yes or no and, when a button was pressed, an on-screen message. State is kept in
 * the attached page, the selected skill ID and two cached ID lists. Page writers do nothing until
 * SetCurPage attaches a page. A bag change only sets a flag, and the next Update call rebuilds the
 * page once and refreshes the red point.
 */
using UnityEngine;
using Game.UI;
using System.Collections.Generic;
using World;
using World.AoI;
using Data;
using Engine.Pool;
using Common;
using Engine;
using Module;

namespace Game.GameLogic
{
    public class SkillTreeLogic : SpellCore
    {
        /// <summary>
        /// Level cap used only by the public SetSkillTreeItem overload; other level texts use the
        /// chain length from GetMaxLevelForStep.
        /// </summary>
        public const int MAX_LEVEL = 20;
        public const ushort SKILL_CLASS_BASE = 2;
        public const ushort SKILL_CLASS_TREE = 3;
        public const ushort SKILL_CLASS_GODWEAPON = 4;

        /// <summary>
        /// Selected skill template ID; 0 means nothing is selected, which the selection,
        /// consume-refresh and trigger paths test for.
        /// </summary>
        ushort m_selectedSkillID;
        SkillTreePage m_page;
        /// <summary>
        /// Set by OnBagChange and cleared by Update, so several bag changes between two Update
        /// calls lead to a single rebuild.
        /// </summary>
        bool isWaitingUpdate = false;
        /// <summary>
        /// Skill IDs for the base slots; GetBaseSkill fills it only when it is empty, so it acts as
        /// a cache that a caller must clear to force a reload.
        /// </summary>
        List<ushort> baseSkillLearned = new List<ushort>();
        /// <summary>
        /// Base template IDs of the current job's tree entries, learned or not, which
        /// IsShowRedPoint checks for activation or level-up.
        /// </summary>
        List<ushort> treeSkillLearned = new List<ushort>();

        public SkillTreeLogic()
        {
        }

        public void SetCurPage(SkillTreePage cur)
        {
            m_page = cur;

            // Rebuilds at once because every page writer skips while m_page is null, so nothing
            // shown before this call reaches the page.
            UpdateSkillTree();
        }

        public void UpdateSkillTree()
        {
            // Base slots are filled first, together with the selection that fills the info panel,
            // then the tree items, then the two class names.
            UpdateBaseSkills(true);
            UpdateSkillTreeData();

            UpdateSkillClassName();
        }

        public void OnBagChange()
        {
            isWaitingUpdate = true;
        }

        public void UpdateBaseSkills(bool updateSelect = false)
        {
            // Clearing first defeats the early return in GetBaseSkill, so the slots are reread
            // from the current learned data.
            baseSkillLearned.Clear();
            
            GetBaseSkill();

            List<SkillInstEx> skillInsts = new List<SkillInstEx>();
            for (int id = 0; id < baseSkillLearned.Count; id++)
            {
                SkillInstEx skillInst = SkillInstManager.Instance().GetSkillInst(baseSkillLearned[id]);
                if (skillInst != null)
                {
                    skillInsts.Add(skillInst);
                }
            }           

            // Four fixed slots: slot i gets the i-th learned base skill, e.g. with two learned
            // skills slots 0 and 1 are filled and slots 2 and 3 are hidden.
            for (int i = 0; i < 4; i++)
            {
                if (i < skillInsts.Count)
                {
                    SkillInstEx skillInfo = skillInsts[i];
                    baseSkillLearned.Add(skillInfo.id);

                    // The slot's red point shows when the skill can be either activated or
                    // levelled up; both checks run without messages.
                    bool canLevelUpOrActivateRedPointVisible = CanActivate(skillInfo.id) || CanLevelUp(skillInfo.id);
                    // Level text pairs the current level with the length of the template chain for
                    // that base, e.g. level 3 of a five-step chain.
                    string levelValue = GetLevelValueString(skillInfo.skillTemplate.SkillLevel, GetMaxLevelForStep(skillInfo.skillTemplate.SkillTemplateBase));
                    SetBaseSkillItem(i, skillInsts[i].skillTemplate.SkillTemplateID, skillInsts[i].skillTemplate.Icon
                        , levelValue
                        , canLevelUpOrActivateRedPointVisible);

                    EnableBaseSkill(i, true);

                    SetBaseSkillVisible(i, true);
                }
                else
                {
                    SetBaseSkillVisible(i, false);
                }
            }

            // Selection keeps the earlier skill when one is set, otherwise picks the first slot,
            // and hides the info panel when no base skill is learned.
            if (updateSelect)
            {
                if (m_selectedSkillID != 0)
                {
                    SetSelectSkillItem(m_selectedSkillID);
                    SetSkillInfoVisible(true);
                }
                else if (skillInsts.Count > 0)
                {
                    SetSelectSkillItem(skillInsts[0].id);
                    SetSkillInfoVisible(true);
                }
                else
                {
                    SetSkillInfoVisible(false);
                }
            }
        }

        public void UpdateSkillTreeData()
        {
            // Old items are removed first because each call adds one item per display entry.
            RemoveAllSkillTreeItem();
            treeSkillLearned.Clear();

            GetSkillTreeData();

            ushort curJob = MainPlayer.Instance().GetJob();
            List<SkillTreeDisplay> displayDatas = SkillTreeDisplayData.Instance().GetSkillTreeDisplay(curJob);

            if (displayDatas == null)
            {
                return;
            }

            for (int i = 0; i < displayDatas.Count; i++)
            {
                // A learned entry is found by base ID and shown at its current level, enabled,
                // with a red point only when it can be levelled up.
                SkillInstEx skillInfo = GetSkillInst(displayDatas[i].SkillTemplateBase);
                treeSkillLearned.Add(displayDatas[i].SkillTemplateBase);
                if (skillInfo != null)
                {
                    bool canLevelUp = CanLevelUp(skillInfo.id);
                    SkillTemplate st = skillInfo.skillTemplate;

                    string levelValue = GetLevelValueString(skillInfo.skillTemplate.SkillLevel, GetMaxLevelForStep(st.SkillTemplateBase));
                    SetSkillTreeItem(displayDatas[i].SkillTemplateBase, skillInfo.id
                        , st.Icon
                        , levelValue
                        , st.Name
                        , displayDatas[i].PosX
                        , displayDatas[i].PosY
                        , canLevelUp);

                    EnableSkillItem(displayDatas[i].SkillTemplateBase, true);
                }
                else
                {
                    // An unlearned entry is shown from its level-1 template at level 0, disabled,
                    // with a red point when it can be activated; an entry with no level-1 template
                    // is skipped.
                    SkillTemplate st = SkillTemplateData.Instance().GetSkillTemplate(displayDatas[i].SkillTemplateBase, 1);
                    if(st == null)
                    {
                        continue;
                    }
                    
                    bool canActivate = CanActivate(st.SkillTemplateID);
                    string levelValue = GetLevelValueString(0, GetMaxLevelForStep(st.SkillTemplateBase));
                    SetSkillTreeItem(displayDatas[i].SkillTemplateBase, st.SkillTemplateID
                        , st.Icon
                        , levelValue
                        , st.Name, displayDatas[i].PosX, displayDatas[i].PosY
                        , canActivate);

                    EnableSkillItem(displayDatas[i].SkillTemplateBase, false);
                }
            }
        }

        public void GetBaseSkill()
        {
            // Cached result: the list is rebuilt only after a caller clears it, so IsShowRedPoint
            // reuses what the last base-slot refresh found.
            if (baseSkillLearned.Count > 0)
            {
                return;
            }

            ushort curJob = MainPlayer.Instance().GetJob();
            List<SpellTemplate> baseSpells = SpellTemplateData.Instance().GetSpellTemplateByJob(curJob);
            // A job with no spell templates leaves the list empty, which hides all four slots.
            if (baseSpells.Count <= 0)
            {
                return;
            }

            Dictionary<ushort, bool> skillBaseTemp = new Dictionary<ushort, bool>();

            List<SkillInstEx> skillInfos = new List<SkillInstEx>();
            // Only base-class skill templates of the job's first spell template are considered.
            List<SkillTemplate> skillTemplates = SkillTemplateData.Instance().GetSkillTemplateBySpellIDAndSkillClass(baseSpells[0].SpellTemplateID, SKILL_CLASS_BASE);
            if (skillTemplates != null)
            {
                Dictionary<ushort, SkillInstEx> skillInfoDic = SkillInstManager.Instance().GetLearnData();

                for (int i = 0; i < skillTemplates.Count; i++)
                {
                    SkillInstEx skillInfo = null;
                    SkillTemplate skillTemplate = skillTemplates[i];
                    // The dictionary keeps one entry per base ID, so several levels of one skill
                    // count once, and templates whose base has no learned data are ignored.
                    if (!skillBaseTemp.ContainsKey(skillTemplate.SkillTemplateBase) && skillInfoDic.TryGetValue(skillTemplate.SkillTemplateBase, out skillInfo))
                    {
                        skillBaseTemp[skillTemplate.SkillTemplateBase] = true;
                        skillInfos.Add(skillInfo);
                    }
                }
            }

            baseSkillLearned.Clear();
            // Keeps at most the first four learned base skills, one per slot.
            for (int i = 0; i < 4; i++)
            {
                if (i < skillInfos.Count)
                {
                    SkillInstEx skillInfo = skillInfos[i];
                    baseSkillLearned.Add(skillInfo.id);
                }
            }
        }

        public void GetSkillTreeData()
        {
            // Every display entry's base ID is recorded, whether or not the skill is learned.
            treeSkillLearned.Clear();

            ushort curJob = MainPlayer.Instance().GetJob();
            List<SkillTreeDisplay> displayDatas = SkillTreeDisplayData.Instance().GetSkillTreeDisplay(curJob);

            if (displayDatas == null)
            {
                return;
            }

            for (int i = 0; i < displayDatas.Count; i++)
            {
                SkillInstEx skillInfo = GetSkillInst(displayDatas[i].SkillTemplateBase);
                treeSkillLearned.Add(displayDatas[i].SkillTemplateBase);
            }
        }

        public void SetSelectSkillItem(ushort skillID)
        {
            if (null != m_page)
            {
                m_page.SetSelectSkill(skillID);

                // Only takes effect with a page attached; the ID is stored, and the info panel is
                // refilled when its template is found.
                m_selectedSkillID = skillID;
                SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(m_selectedSkillID, true);
                if(skillTemplate != null)
                {
                    UpdateSkillInfo(skillTemplate);
                }
            }
        }

        public void SetSkillInfoVisible(bool isVisible)
        {
            if (null != m_page)
            {
                m_page.SetSkillInfoVisible(isVisible);
            }
        }

        public ushort GetSelectSkillID()
        {
            return m_selectedSkillID;
        }

        public void UpdateSkillInfo(SkillTemplate skill)
        {
            m_selectedSkillID = skill.SkillTemplateID;

            SetCurSkillInfoDepend(skill);

            // A learned skill shows its next level, or nothing at the top where NextSkillID is 0.
            // An unlearned one shows its level-1 template as the skill to study.
            bool isSkillLearned = SkillInstManager.Instance().HasLearnSkill(skill);
            SkillTemplate skillTemplate = null;
            if (isSkillLearned)
            {
                if (skill.NextSkillID != 0)
                {
                    skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skill.NextSkillID, true);
                }
            }
            else
            {
                skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skill.SkillTemplateBase, 1);
            }
            // The learned flag picks the level-up layout; the unlearned case gets the study
            // layout.
            SetNextSkillInfoDepend(skillTemplate, isSkillLearned);

        }
        
        public bool CanLevelUp(ushort skillID, bool withInfo = false)
        {
            // The level-up and activation checks differ only in which helper result supplies the
            // fail bit mask.
            uint nCheck = MartialArtRemakeHelper.GetMartialArtRemakeResult_Up(skillID);
            return CanRaise(nCheck, withInfo);
        }

        public bool CanActivate(ushort skillID, bool withInfo = false)
        {
            uint nCheck = MartialArtRemakeHelper.GetMartialArtRemakeResult(skillID);
            return CanRaise(nCheck, withInfo);
        }

        public override bool IsShowRedPoint()
        {
            // Returns at the first base or tree skill that can be activated or levelled up, so the
            // red point shows when any one can.
            GetBaseSkill();
            for (int i = 0; i < baseSkillLearned.Count; i++ )
            {
                ushort skillId = baseSkillLearned[i];
                // Zero IDs are skipped.
                if (skillId != 0)
                {
                    if (CanActivate(skillId) || CanLevelUp(skillId))
                    {
                        return true;
                    }
                }
            }

            // Tree IDs are reread from display data on every call, unlike the cached base list.
            GetSkillTreeData();
            for(int i = 0; i < treeSkillLearned.Count; i++)
            {
                if(CanActivate(treeSkillLearned[i]) || CanLevelUp(treeSkillLearned[i]))
                {
                    return true;
                }
            }

            return false;
        }

        public void UpdateSkillTreeConsume()
        {
            // Nothing is selected, so there is no panel to refresh.
            if (m_selectedSkillID == 0)
            {
                return;
            }

            SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(m_selectedSkillID, true);
            if(skillTemplate != null)
            {
                // Refills both info panels so consumption colours follow the player's current
                // resources.
                UpdateSkillInfo(skillTemplate);
            }
            
        }

        #region event
        public void OnTriggerActivate()
        {
            // Passing true makes a failed check show its message.
            bool canActivate = CanActivate(m_selectedSkillID, true);
            if (canActivate)
            {
                SpellLogic.Instance().RequestUnderstandSkill(m_selectedSkillID, false);
            }
        }

        public void OnTriggerLevelUp()
        {
            bool canLevelUp = CanLevelUp(m_selectedSkillID, true);
            if (canLevelUp)
            {
                // Requests the ID one above the selected one, e.g. selected 1205 sends 1206, with
                // auto mode off.
                SpellLogic.Instance().RequestUnderstandSkill((ushort)(m_selectedSkillID + 1), false);
            }
        }

        public void OnTriggerAutoLevelUp()
        {
            // The VIP privilege is checked first; without it a message is shown and no request is
            // sent.
            if (!WorldSingleton<VIPDataManager>.Instance().HasPrivilege(TELNERIO.Common.VIPDef.VIPPrivilegeType.AUTO_SKILL_UNDERSTAND))
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_AutoIdentifyNeedVIP);
                return;
            }

            if (!CanLevelUp(m_selectedSkillID, true))
            {
                return;
            }

            // Auto mode sends the selected ID itself with the auto flag set.
            SpellLogic.Instance().RequestUnderstandSkill(m_selectedSkillID, true);
        }

        #endregion

        #region private

        /// <summary>
        /// Tests fail bits in a fixed order and stops at the first set one, so only one message
        /// shows even when several bits are set. For example, a mask with both the money and level
        /// bits reports only the money case. Returns true only when none of the tested bits is set,
        /// and shows messages only when bShowMsgTip is true.
        /// </summary>
        bool CanRaise(uint nFailFlag, bool bShowMsgTip)
        {
            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.moneyNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_BindGold);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.bindMoneyNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_HighMoney);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.goldNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_Gold);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.jiangHuExpNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_ExpNotEnough);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.itemNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.chengJiuRemakeItemNotEnough);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.levelNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_LevelNoEnough);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, 1024u) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9115);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.noSpell) != 0)
            {
                if (bShowMsgTip)
                {
                    // This case is logged as an error instead of shown to the player, and only
                    // when tips are requested.
                    Log.Error("No Spell");
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.curSpellExpNotEnough) != 0)
            {
                if (bShowMsgTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo((int)eSystemInfo.eSysInfo_PublicExpNotEnough);
                }

                return false;
            }

            if (BitHelper.CheckBit(nFailFlag, (uint)eFailFlag.noData) != 0)
            {
                if (bShowMsgTip)
                {
                    Log.Error("Can't Find Data");
                }

                return false;
            }

            return true;
        }

        void SetCurSkillInfoDepend(SkillTemplate skill)
        {
            if (null != m_page)
            {
                // SkillType counts from 1: type 1 maps to SKILL_TYPE[0], while 0 or a value past
                // the array leaves the type text unchanged.
                int skillType = skill.SkillType - 1;
                if (skillType >= 0 && skillType < GlobalStringData.SKILL_TYPE.Length)
                {
                    m_page.SetSkillType(GlobalStringData.SKILL_TYPE[skillType]);
                }
                

                m_page.SetCurrentSkillLevel(string.Format(GlobalStringData.FEW_LEVEL, skill.SkillLevel));
                // CD is divided by 1000 before it fills the seconds format, e.g. 5000 becomes 5.
                m_page.SetCurrentSkillCD(string.Format(GlobalStringData.FEW_SECOND, skill.CD / 1000));
                m_page.SetCurrentSkillInfo(skill.Introduction);
                m_page.SetCurrentTitle(skill.Name);
            }
        }

        void SetNextSkillInfoDepend(SkillTemplate skill, bool upgrade)
        {
            if (null == m_page)
            {
                return;
            }

            // A null template hides the next-level panel; this happens at the top level or when a
            // template lookup fails.
            if (null != skill)
            {
                m_page.SetNextLevelInfoVisible(true);

                if (upgrade)
                {
                    m_page.SetNextSkillDesc(skill.Introduction);
                    m_page.SetNextTitle(GlobalStringData.LEVEL_UP_TITLE);
                }
                else
                {
                    // The study layout shows the list of required skills when there is one,
                    // otherwise the skill's introduction.
                    string requireSkillInfo = GetRequireSkillMsg(skill);
                    if (string.IsNullOrEmpty(requireSkillInfo))
                    {
                        m_page.SetNextSkillDesc(skill.Introduction);
                    }
                    else
                    {
                        m_page.SetNextSkillDesc(requireSkillInfo);
                    }
                    
                    m_page.SetNextTitle(GlobalStringData.STUDY_TITLE);
                }

                // Switches the buttons between activate and the level-up pair.
                SetNextLevelInfoVisible(upgrade);

                string requireLevel = string.Format(GlobalStringData.FEW_LEVEL, skill.RequiredLevel);
                // e.g. a required level of 30 with the player at 25 shows the level in
                // CONSUME_LESS_COLOR.
                if (MainPlayer.Instance().GetLevel() < skill.RequiredLevel)
                {
                    requireLevel = GlobalStringData.FormatColorText(requireLevel, GlobalStringData.CONSUME_LESS_COLOR);
                }
                m_page.SetNextSkillLevel(requireLevel);

                uint longFineSpellExp = SpellInstManager.Instance().GetPublicSpellExp();
                // The public spell experience cost is coloured the same way when the player's pool
                // is below it.
                requireLevel = string.Empty + skill.UnderstandPublicSpellExp;
                if (longFineSpellExp < skill.UnderstandPublicSpellExp)
                {
                    requireLevel = GlobalStringData.FormatColorText(requireLevel, GlobalStringData.CONSUME_LESS_COLOR);
                }
                m_page.SetSpellExp(requireLevel);

                // Item and money consumption for the shown template is filled in by
                // CraftProductHelper.
                CraftProductHelper.UpdateRemakeConsume(m_page, skill, null);
            }
            else
            {
                m_page.SetNextLevelInfoVisible(false);
            }
        }

        string GetRequireSkillMsg(SkillTemplate template)
        {
            string resultText = GlobalStringData.NEED_REQUIRED_SKILL;
            string requireSkillName = string.Empty;
            for (int i = 0; i < template.GetRequiredSkillCount(); i++)
            {
                // Zero entries are empty requirement slots.
                if (template.GetRequiredSkill(i) == 0)
                {
                    continue;
                }
                SkillTemplate st = SkillTemplateData.Instance().GetSkillTemplate(template.GetRequiredSkill(i), true);
                if (st != null)
                {
                    string skillName = string.Format(GlobalStringData.SKILL_NAME, st.Name);
                    if (!SkillInstManager.Instance().HasLearnSkill(st.SkillTemplateID))
                    {
                        // Required skills the player has not learned are wrapped in red colour
                        // markup.
                        skillName = string.Format("[ff0000]{0}[-]", skillName);
                    }
                    requireSkillName += skillName;
                }
                
            }
            // With no names collected the format string becomes empty, so the result is empty and
            // the caller falls back to the introduction.
            if (string.IsNullOrEmpty(requireSkillName))
            {
                resultText = string.Empty;
            }

            return string.Format(resultText, requireSkillName);
        }

        void SetNextLevelInfoVisible(bool isConsume)
        {
            // true shows the level-up and auto buttons and hides activate, and false does the
            // reverse; it has no null check, so it is called only after m_page has been checked.
            m_page.SetActivateVisible(!isConsume);
            m_page.SetUpLevelButtonVisible(isConsume);
            m_page.SetAutoRemakeVisible(isConsume);

        }

        public SkillInstEx GetSkillInst(ushort baseSkillID)
        {
            Dictionary<ushort, SkillInstEx> skillInfoDic = SkillInstManager.Instance().GetLearnData();

            // Linear scan over learned data that returns the first value whose base matches, or
            // null when that base is not learned.
            foreach (var kvp in skillInfoDic)
            {
                if (baseSkillID == kvp.Value.skillTemplate.SkillTemplateBase)
                {
                    return kvp.Value;
                }
            }
            return null;
        }

        void EnableSkillItem(ushort displayID, bool valid)
        {
            if (null != m_page)
            {
                m_page.EnableSkillItem(displayID, valid);
            }
        }

        void RemoveAllSkillTreeItem()
        {
            if (null != m_page)
            {
                m_page.RemoveAllSkillTreeItem();
            }
        }

        void SetSkillTreeItem(ushort basetSkillTemplateID, ushort skillID, string icon, string level, string name, float posX, float posY, bool showRedPoint = false)
        {
            // A pooled data object is filled and handed to the page, which builds the item from
            // it.
            SkillTreeItemData skillData = SimplePool<SkillTreeItemData>.FromPool();
            skillData.skillID = skillID;
            skillData.basetSkillTemplateID = basetSkillTemplateID;
            skillData.icon = icon;
            skillData.level = level;
            skillData.name = name;
            skillData.posX = posX;
            skillData.posY = posY;
            skillData.showRedPoint = showRedPoint;

            if (null != m_page)
            {
                m_page.AddSkillTreeItem(skillData);
            }
        }

        /// <summary>
        /// Updates an existing tree item in place after a skill changes level, without rebuilding
        /// the tree.
        /// </summary>
        public void SetSkillTreeItem(ushort baseSkillItemID, ushort newSkillID)
        {
            if (null != m_page)
            {
                var item = m_page.GetSkillTreeItem(baseSkillItemID);
                SkillTemplate st = SkillTemplateData.Instance().GetSkillTemplate(newSkillID, true);
                if (null != item)
                {
                    bool canLevelUp = CanLevelUp(newSkillID);

                    item.SetSkillID(newSkillID);
                    item.SetRedPointVisible(canLevelUp);
                    item.EnableSkillItem(true);
                    if(st != null)
                    {
                        // Level is shown against MAX_LEVEL, e.g. level 3 formats with 3 and 20.
                        item.SetSkillLevel(GetLevelValueString(st.SkillLevel, MAX_LEVEL));
                    }
                    
                }
            }
        }

        void SetBaseSkillItem(int index, ushort skillID, string icon, string level, bool showRedPoint = false)
        {
            if (null != m_page)
            {
                m_page.SetBaseSkillID(index, skillID);
                m_page.SetBaseSkillIcon(index, icon);
                m_page.SetBaseSkillLevel(index, level);
                m_page.SetBaseSkillRedPointVisible(index, showRedPoint);

            }
        }

        void EnableBaseSkill(int index, bool valid)
        {
            if (null != m_page)
            {
                m_page.EnableBaseSkill(index, valid);
            }
        }

        void UpdateSkillClassName()
        {
            if (null != m_page)
            {
                ushort curJob = MainPlayer.Instance().GetJob();
                string[] jobName = null;
                // A job with no entry leaves both names unchanged; an entry holds the left name
                // first and the right name second.
                GlobalStringData.JOB_SKILL_NAME.TryGetValue(curJob, out jobName);

                if (jobName != null)
                {
                    m_page.SetLeftSkillName(jobName[0]);
                    m_page.SetRightSkillName(jobName[1]);
                }
                
            }
        }


        /// <summary>
        /// Counts templates from level 1 along NextSkillID until it is 0, e.g. levels 1, 2 and 3
        /// with level 3's NextSkillID at 0 give 3.
        /// </summary>
        int GetMaxLevelForStep(ushort templateBase)
        {
            int level = 1;
            SkillTemplate st = SkillTemplateData.Instance().GetSkillTemplate(templateBase, 1);
            while (st.NextSkillID != 0)
            {
                level++;
                st = SkillTemplateData.Instance().GetSkillTemplate(st.NextSkillID);
            }

            return level;
        }

        void SetBaseSkillVisible(int index, bool valid)
        {
            if (null != m_page)
            {
                m_page.SetBaseSkillVisible(index, valid);
                
            }
        }

        string GetLevelValueString(int cur, int max)
        {
            // Formats the current and maximum levels with TWO_VALUE_FORMAT.
            return string.Format(GlobalStringData.TWO_VALUE_FORMAT, cur, max);
        }

        public void OnTriggerConsumeItem()
        {
            // Shows the consume item detail for the selected template and does nothing when no
            // template is found.
            SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(m_selectedSkillID, true);
            if (skillTemplate == null)
            {
                return;
            }

            CraftProductHelper.ShowConsumeItemDetail(skillTemplate, 0);
        }

        #endregion

        public void Update()
        {
            // Deferred rebuild: runs the full page refresh and red-point refresh once, then clears
            // the flag.
            if (isWaitingUpdate)
            {
                UpdateSkillTree();
                SpellLogic.Instance().RefreshShowRedPoint();
                isWaitingUpdate = false;
            }

        }
    }
}
