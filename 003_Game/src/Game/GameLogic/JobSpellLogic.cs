/*
 * Drives the job skill page: it picks which view to show, fills it from skill, job skill and
 * combat templates, and checks whether the player can learn or upgrade the job skill. Before the
 * player has the job skill flag, the page shows the leaves of the level-1 job template and offers
 * learning once those leaves are set. After the flag is set, it shows the next level's costs and
 * per-property gains. UpdateJobSkillItem is the refresh entry point and needs SetCurPage to have
 * supplied a page. CanLearnJobSkill and the auto-buy listener route back into SpellLogic, and
 * IsShowRedPoint repeats the same checks without showing any messages.
 */
using UnityEngine;
using World;
using Data;
using AoI = World.AoI;

namespace Game.GameLogic
{
    public class JobSpellLogic : SpellCore
    {
        /// <summary>
        /// Number of leaves that CheckMaxLevel requires. It is also the stride per job into
        /// GlobalStringData.SKILL_LEAVES_LABEL.
        /// </summary>
        const ushort MAX_JOB_SPELL_LEVEL = 5;
        const ushort JOB_SKILL_BEGIN_LEVEL = 1;

        private UI.JobSkillPage _curJobSkillPage;
        /// <summary>
        /// Selects which leaves bitmask to read from SkillInstManager. Nothing in this class
        /// changes it from 0.
        /// </summary>
        private int cur_skill_leavs_index_ = 0;
        /// <summary>
        /// Set by CanLearnJobSkill once the current template has a next skill, and returned as-is
        /// by GetNextSkillID.
        /// </summary>
        private ushort cur_next_skill_id_;
        /// <summary>
        /// Filled by UpdatePropertyAttr, which replaces the reference with the combat template's
        /// data array. The loop there reads 35 entries.
        /// </summary>
        private int[] cached_job_skill_property = new int[35];
        /// <summary>
        /// Holds the next level's combat data. It keeps its previous contents when the current
        /// skill has no next level, but the delta is blanked in that case anyway.
        /// </summary>
        private int[] next_job_skill_property = new int[35];
        private JobSkillLevelUpAutoBuy level_auto_buy_ = new JobSkillLevelUpAutoBuy();

        /// <summary>
        /// After an auto-buy completes, re-runs the action that started it. It calls upgrade if the
        /// player already has the job skill flag, and learn otherwise.
        /// </summary>
        private class JobSkillLevelUpAutoBuy : IAutoBuyListener
        {
            public void OnBuyFinish()
            {
                if (AoI.MainPlayer.Instance().hasJobSkillFlag())
                {
                    SpellLogic.Instance().OnTriggerUpgradeBtn();
                }
                else
                {
                    SpellLogic.Instance().OnTriggerLearnBtn();
                }
            }

        }

        public JobSpellLogic()
        {
        }

        public void SetCurPage(UI.JobSkillPage jobSkillPage)
        {
            _curJobSkillPage = jobSkillPage;
        }

        //学习成功
        public void OnSucceedLearnJobSkill()
        {
            if (_curJobSkillPage != null)
            {
                _curJobSkillPage.ShowSuccessFX();
                UpdateJobSkillItem();
            }
        }

        public void UpdateJobSkillItem()
        {
            if (_curJobSkillPage == null)
            {
                return;
            }
            bool hasJobSkillFlag = AoI.MainPlayer.Instance().hasJobSkillFlag();

            // The leaves block is shown only while the job skill has not been learned.
            _curJobSkillPage.SetSkillLeavesVisible(!hasJobSkillFlag);

            // The level-1 job template for the player's job supplies the picture in both views. If
            // it is missing, nothing else on the page is refreshed.
            JobSkillTemplate beginTemplate = JobSkillData.Instance().GetJobSpellTemplate(AoI.MainPlayer.Instance().GetJob(), 1);
            if (beginTemplate == null)
            {
                return;
            }
            _curJobSkillPage.SetJobSkillImagePath(beginTemplate.Picture);

            if (!hasJobSkillFlag)
            {
                // Must run before UpdateSkillLeaves, which reads the current job skill ID back to
                // show the skill name.
                WorldSingleton<SkillInstManager>.Instance().SetCurJobSkillID(beginTemplate.SkillID);
                UpdateSkillLeaves();
            }
            else
            {
                UpdateJobSkillInfo();
            }

            // Runs after the null check above. UpdatePropertyAttr does not check the page itself.
            UpdatePropertyAttr();
        }

        /// <summary>
        /// Silent version of the checks in CanLearnJobSkill: same order, but it shows no messages,
        /// starts no auto-buy and stores no next skill ID. It fails on a missing template, too
        /// little money, the last level, a missing next template, too low a player level, or too
        /// little EF when EF cost is enabled.
        /// </summary>
        bool CanLevelUpJobSkill()
        {
            SkillTemplate curTemplate = SkillTemplateData.Instance().GetSkillTemplate(GetSkillTemplateID());
            if (curTemplate == null)
            {
                return false;
            }

            // The money compared here is the current level's UnderstandMoney. The level and EF
            // checks below use the next template.
            if (curTemplate.UnderstandMoney > AoI.MainPlayer.Instance().GetMoney())
            {
                return false;
            }
            if (curTemplate.NextSkillID == 0)
            {
                return false;
            }

            SkillTemplate nextTemplate = SkillTemplateData.Instance().GetSkillTemplate(curTemplate.NextSkillID, false);
            if (nextTemplate == null)
            {
                return false;
            }

            if (AoI.MainPlayer.Instance().GetLevel() < nextTemplate.RequiredLevel)
            {
                return false;
            }

            // EF is enforced only when SystemParamLogic enables EF cost display.
            if (SystemParamLogic.Instance().IsShowConuseEF() && nextTemplate.UnderstandPublicSpellExp > WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp())
            {
                return false;
            }
            return true;
        }

        public void UpdateJobSkillInfo()
        {
            SkillTemplate curProperty = SkillTemplateData.Instance().GetSkillTemplate(WorldSingleton<SkillInstManager>.Instance().GetCurJobSkillID());
            if (curProperty == null)
            {
                return;
            }

            if (_curJobSkillPage == null)
            {
                return;
            }

            _curJobSkillPage.SetIndrotance(string.Empty);
            _curJobSkillPage.SetSkillName(GlobalStringData.SKILL_JOB_CUR_PROPERTY);

            bool show_consume = SystemParamLogic.Instance().IsShowConuseEF();

            // Resets the max-level state first, so a page reused after a previous max-level skill
            // shows the cost fields again.
            _curJobSkillPage.SetMaxLevel(show_consume, false);

            // With no next skill the page switches to its max-level state and the cost fields are
            // not refreshed.
            if (curProperty.NextSkillID == 0)
            {
                _curJobSkillPage.SetMaxLevel(show_consume, true);
                return;
            }

            SkillTemplate nextProperty = SkillTemplateData.Instance().GetSkillTemplate(curProperty.NextSkillID, false);
            if (nextProperty != null)
            {
                string level =  TextParser.GetLevelText(nextProperty.RequiredLevel);
                // Each requirement the player does not meet is wrapped in CONSUME_LESS_COLOR. For
                // example, a required level of 40 at player level 35 shows the level text in that
                // color.
                if (AoI.MainPlayer.Instance().GetLevel() < nextProperty.RequiredLevel)
                {
                    level = GlobalStringData.FormatColorText(level, GlobalStringData.CONSUME_LESS_COLOR);
                }
                _curJobSkillPage.SetLevel(level);


                string consume = string.Format("{0}", nextProperty.UnderstandMoney);
                if (AoI.MainPlayer.Instance().GetMoney() < nextProperty.UnderstandMoney)
                {
                    consume = GlobalStringData.FormatColorText(consume, GlobalStringData.CONSUME_LESS_COLOR);
                }
                _curJobSkillPage.SetConsumeMoney(consume);


                level = string.Format("{0}", nextProperty.UnderstandPublicSpellExp);
                uint currEF = WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp();
                if (currEF < nextProperty.UnderstandPublicSpellExp)
                {
                    level = GlobalStringData.FormatColorText(level, GlobalStringData.CONSUME_LESS_COLOR);
                }
                _curJobSkillPage.SetConsumeEF(level);
            }
        }

        //更新属性
        void UpdatePropertyAttr()
        {
            // Clears the list before any early return, so a failed lookup leaves an empty list
            // rather than stale rows.
            _curJobSkillPage.RemoveAllProperty();

            if (!AoI.MainPlayer.Instance().hasJobSkillFlag())
            {
                return;
            }

            SkillTemplate curTemplate = SkillTemplateData.Instance().GetSkillTemplate(GetSkillTemplateID());
            if (curTemplate == null)
            {
                return;
            }

            SkillTemplate nextTemplate = null;

            CombatTemplate theProperty = null;
            CombatTemplate nextProperty = null;

            // The next level's data is fetched first. If the next skill exists but its template or
            // combat data is missing, no rows are added at all.
            if (curTemplate.NextSkillID != 0)
            {
                nextTemplate = SkillTemplateData.Instance().GetSkillTemplate(curTemplate.NextSkillID);
                if (nextTemplate == null)
                {
                    return;
                }

                // Combat stats are looked up by table JOBSKILL and the skill's ChantID, with 0 as
                // the third key.
                nextProperty = CombatTemplateData.Instance().GetCombatTemplate((ushort)CombatStatsTabel.JOBSKILL, nextTemplate.ChantID, 0);
                if (nextProperty == null)
                {
                    return;
                }
                next_job_skill_property = nextProperty.data;
            }
            theProperty = CombatTemplateData.Instance().GetCombatTemplate((ushort)CombatStatsTabel.JOBSKILL, curTemplate.ChantID, 0);
            if (theProperty == null)
            {
                return;
            }
            cached_job_skill_property = theProperty.data;

            CombatPropertyNameTemplate nameTemplate;
            int curValue = 0;
            int nextValue = 0;

            // Rows are skipped when the property is ignored for the player's job, when the current
            // value is 0, or when no display name exists.
            for (ushort propertyIndex = 0; propertyIndex < 35; propertyIndex++)
            {
                if (CombatTemplate.IsIgnoreProperty(AoI.MainPlayer.Instance().GetJob(), propertyIndex))
                {
                    continue;
                }

                curValue = cached_job_skill_property[(int)propertyIndex];
                nextValue = next_job_skill_property[(int)propertyIndex];
                if (curValue == 0)
                {
                    continue;
                }

                nameTemplate = CombatPropertyNameData.Instance().GetCombatPropertyName(propertyIndex);
                if (nameTemplate == null)
                {
                    continue;
                }

                // The delta is next minus current. For example, current 120 and next 150 gives
                // "30", and current 150 and next 120 gives "-30".
                string delta = string.Format("{0}", nextValue - curValue);
                bool isShowUp = true;
                // At the last level there is no gain to show, so the delta is empty and the up
                // marker is hidden.
                if (curTemplate.NextSkillID == 0)
                {
                    delta = string.Empty;
                    isShowUp = false;
                }

                // Row data comes from SimplePool and is handed to the page through AddProperty.
                UI.WingPropertyListItemData item = Engine.Pool.SimplePool<UI.WingPropertyListItemData>.FromPool();
                item.propertyIndex = propertyIndex;
                item.propertyName = nameTemplate.FixedName;
                item.curProperty = string.Format("{0}", curValue);
                item.deltalProperty = delta;
                item.isShowUp = isShowUp;
                _curJobSkillPage.AddProperty(item);
            }
        }


        public void UpdateSkillLeaves()
        {
            if (_curJobSkillPage == null)
            {
                return;
            }

            // Leaves only apply before the job skill is learned. Afterwards UpdateJobSkillInfo
            // fills the page instead.
            if (AoI.MainPlayer.Instance().hasJobSkillFlag())
            {
                return;
            }

            JobSkillTemplate jsTemplate = JobSkillData.Instance().GetJobSpellTemplate(AoI.MainPlayer.Instance().GetJob(), 1);
            if (jsTemplate == null)
            {
                return;
            }

            // The learn button starts visible and is hidden as soon as any leaf up to LeavesCount
            // is found unlearned.
            _curJobSkillPage.SetLearnButtonVisible(true);

            // The label index is job × 5 + leaf. For example, job 2 and leaf 3 read
            // SKILL_LEAVES_LABEL[13].
            int curJob = AoI.MainPlayer.Instance().GetJob() * MAX_JOB_SPELL_LEVEL;
            for (int i = 0; i < jsTemplate.LeavesCount; i++)
            {
                // A learned leaf is hidden and its label cleared. An unlearned leaf stays visible
                // with its label.
                _curJobSkillPage.SetSkillLeavesVisible(i, !CheckSkillLeavesLearned(i));
                _curJobSkillPage.SetSkillLeavesLabel(i, GlobalStringData.SKILL_LEAVES_LABEL[curJob + i]);
                if (CheckSkillLeavesLearned(i))
                {
                    _curJobSkillPage.SetSkillLeavesLabel(i, string.Empty);
                }

                if (!CheckSkillLeavesLearned(i))
                {
                    _curJobSkillPage.SetLearnButtonVisible(false);
                }
            }

            // Reads the ID written by UpdateJobSkillItem just before this call.
            SkillTemplate curProperty = SkillTemplateData.Instance().GetSkillTemplate(WorldSingleton<SkillInstManager>.Instance().GetCurJobSkillID());
            if (curProperty == null)
            {
                return;
            }

            _curJobSkillPage.SetIndrotance(jsTemplate.Info);
            _curJobSkillPage.SetSkillName(curProperty.Name);
            _curJobSkillPage.SetJobSkillImagePath(jsTemplate.Picture);

        }


        /// <summary>
        /// True when the CheckBitIndex result for this leaf index in the selected leaves mask is
        /// nonzero.
        /// </summary>
        bool CheckSkillLeavesLearned(int index)
        {
            ushort curSkillLeaves = WorldSingleton<SkillInstManager>.Instance().GetSkillLeavesByIndex(cur_skill_leavs_index_);
            return !(BitHelper.CheckBitIndex(curSkillLeaves, index) == 0);
        }

        //检测是否已经达到最大级别
        bool CheckMaxLevel()
        {
            // Always checks exactly five leaves, whatever LeavesCount the job template gives.
            for (int i = 0; i < MAX_JOB_SPELL_LEVEL; i++)
            {
                if (!CheckSkillLeavesLearned(i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Performs each check in order and stops at the first failure, showing a message or
        /// starting an auto-buy. True means the request can go ahead.
        /// </summary>
        public bool CanLearnJobSkill()
        {
            if (!CheckMaxLevel())
            {
                SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.JOB_SKILL_MIN_LEVEL);
                return false;
            }

            SkillTemplate curTemplate = SkillTemplateData.Instance().GetSkillTemplate(GetSkillTemplateID());
            if (curTemplate == null)
            {
                return false;
            }
            // Money shortfall starts an auto-buy for the difference. For example, a cost of 500
            // with 300 held buys 200, and level_auto_buy_ retries afterwards.
            if (curTemplate.UnderstandMoney > AoI.MainPlayer.Instance().GetMoney())
            {
                int needMoney = (int)(curTemplate.UnderstandMoney - AoI.MainPlayer.Instance().GetMoney());
                AutoBuyLogic.Instance().AutoBuyMoney(needMoney, level_auto_buy_);
                return false;
            }

            if (curTemplate.NextSkillID == 0)
            {
                return false;
            }

            // Stored before the next template is checked, so GetNextSkillID can return this ID
            // even when this method then returns false.
            cur_next_skill_id_ = curTemplate.NextSkillID;
            SkillTemplate nextTemplate = SkillTemplateData.Instance().GetSkillTemplate(curTemplate.NextSkillID, false);
            if (nextTemplate == null)
            {
                return false;
            }

            if (AoI.MainPlayer.Instance().GetLevel() < nextTemplate.RequiredLevel)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, nextTemplate.RequiredLevel);
                SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.JOB_SKILL_NO_LEVEL, args);
                return false;
            }

            if (SystemParamLogic.Instance().IsShowConuseEF() && nextTemplate.UnderstandPublicSpellExp > WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp())
            {
                // The EF shortfall is computed the same way as money and passed to
                // AutoBuySpellExp, alongside the not-enough-EF message.
                int needEF = (int)(nextTemplate.UnderstandPublicSpellExp - WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp());
                AutoBuyLogic.Instance().AutoBuySpellExp(needEF, level_auto_buy_);
                SystemInfoManager.Instance().ShowSystemInfo((int)GlobalErrorCode.SystemInfo.NO_ENOUGH_SPELL_EXP);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 until CanLearnJobSkill has reached the point where the ID is stored.
        /// </summary>
        public ushort GetNextSkillID()
        {
            return cur_next_skill_id_;
        }
        /// <summary>
        /// While no current job skill ID is set (0), falls back to the level-1 job template's
        /// skill. Returns 0 when that template is also missing.
        /// </summary>
        public ushort GetSkillTemplateID()
        {
            if (WorldSingleton<SkillInstManager>.Instance().GetCurJobSkillID() == 0)
            {
                JobSkillTemplate beginTemplate = null;
                beginTemplate = JobSkillData.Instance().GetJobSpellTemplate(AoI.MainPlayer.Instance().GetJob(), 1);

                if (beginTemplate == null)
                {
                    return 0;
                }
                return beginTemplate.SkillID;
            }
            return WorldSingleton<SkillInstManager>.Instance().GetCurJobSkillID();
        }

        /// <summary>
        /// Before learning, the dot shows once all five leaves are set. After learning, it shows
        /// when an upgrade is affordable and allowed.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            if (AoI.MainPlayer.Instance().hasJobSkillFlag())
            {
                if (CanShowLevelUpRedPoint())
                {
                    return true;
                }
            }
            else
            {

                if (CheckMaxLevel())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same conditions as CanLevelUpJobSkill, plus an extra rule that a current skill of
        /// SkillClass 2 never shows the dot.
        /// </summary>
        bool CanShowLevelUpRedPoint()
        {
            SkillTemplate curTemplate = SkillTemplateData.Instance().GetSkillTemplate(GetSkillTemplateID());
            if (curTemplate == null)
            {
                return false;
            }
            if (curTemplate.SkillClass == 2)
            {
                return false;
            }

            if (curTemplate.UnderstandMoney > AoI.MainPlayer.Instance().GetMoney())
            {
                return false;
            }
            if (curTemplate.NextSkillID == 0)
            {
                return false;
            }

            SkillTemplate nextTemplate = SkillTemplateData.Instance().GetSkillTemplate(curTemplate.NextSkillID, false);
            if (nextTemplate == null)
            {
                return false;
            }

            if (AoI.MainPlayer.Instance().GetLevel() < nextTemplate.RequiredLevel)
            {
                return false;
            }

            if (SystemParamLogic.Instance().IsShowConuseEF() && nextTemplate.UnderstandPublicSpellExp > WorldSingleton<SpellInstManager>.Instance().GetPublicSpellExp())
            {
                return false;
            }
            return true;
        }
    }
}
