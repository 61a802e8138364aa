/*
 * Keeps the client's per-role limit counters in step with the server and passes their changes on
 * to the feature logics. The constructor registers the init and update message handlers and sets
 * this object as the RoleLimitManager listener, and since that happens only there, Instance has to
 * be called before the server sends those messages. The init message hands the whole property list
 * to the manager, while an update passes each property on one by one. OnRoleLimitPropertyChange,
 * the listener callback, picks which logics to refresh by property type, and the getters at the
 * end read counts back out of the same manager.
 */
using PKit;
using World;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class RoleLimitLogic : LogicBase, IRoleLimitListener
    {
        /// <summary>
        /// Lazily created by Instance, whose first call runs the constructor's registrations.
        /// </summary>
        private static RoleLimitLogic _instance;

        public RoleLimitLogic()
            : base()
        {
            MessageCenter.Instance().Register<SS2C_Common.NotifyInitRoleLimitProperty>(OnNetNotifyInitRoleLimitProperty);
            MessageCenter.Instance().Register<SS2C_Common.NotifyUpdateRoleLimitProperty>(OnNetNotifyUpdateRoleLimitProperty);
            WorldSingleton<RoleLimitManager>.Instance().SetListener(this);
        }

        /// <summary>
        /// Lazy accessor that hides the base Instance, so callers must name RoleLimitLogic to get
        /// this object.
        /// </summary>
        public static new RoleLimitLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleLimitLogic();
            }
            return _instance;
        }

        #region 玩家限制属性数据

        private void OnNetNotifyInitRoleLimitProperty(SS2C_Common.NotifyInitRoleLimitProperty msg)
        {
            // Passes the full property list to the manager as the role's starting limit data.
            WorldSingleton<RoleLimitManager>.Instance().SetRoleLimitData(msg.pros);
        }

        private void OnNetNotifyUpdateRoleLimitProperty(SS2C_Common.NotifyUpdateRoleLimitProperty msg)
        {
            // Properties are applied in message order, each value cast to int before it is stored.
            foreach (TELNERIO.Common.RoleDef.LimitProperty limitProperty in msg.pros)
            {
                WorldSingleton<RoleLimitManager>.Instance().UpdateRoleLimit(limitProperty.pro_type, (int)limitProperty.pro_value);
            }
        }

        /// <summary>
        /// Only oldValue is read, to tell when a count leaves zero; newValue is not used here.
        /// </summary>
        public void OnRoleLimitPropertyChange(int type, int oldValue, int newValue)
        {
            //门派
            if (type >= (int)RolePropertyMsgType.PROPERTY_FACTION_FINISH_COUNT1
                && type <= (int)RolePropertyMsgType.PROPERTY_FACTION_FINISH_COUNT15)
            {
                // The range test and the subtraction need COUNT1 to COUNT15 to be consecutive
                // values: COUNT3 minus COUNT1 plus 1 gives domain 3. The early return skips every
                // check below.
                ushort domainID = (ushort)(type - (int)RolePropertyMsgType.PROPERTY_FACTION_FINISH_COUNT1 + 1);
                //门派守卫任务
                GuildDomainLogic.Instance().OnDomainTakeRewardCountChange(domainID);
                return;
            }

            //材料副本
            if (Data.GameLevelTemplateData.Instance().IsMaterialLimitProperty((ushort)type))
            {
                GameLevelLogic.Instance().OnMaterialEnterCountChange();
            }
            //每日副本
            else if (Data.GameLevelTemplateData.Instance().IsDailyLimitProperty((ushort)type))
            {
                GameLevelLogic.Instance().OnDailyEnterCountChange();
            }

            switch (type)
            {
                // Secret land enter and reset counts refresh the activity red point and the secret
                // land info together.
                case (int)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_ENTER_COUNT1:
                case (int)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_ENTER_COUNT2:
                case (int)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_RESET_COUNT1:
                case (int)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_RESET_COUNT2:
                    ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                    ActivityLogic.Instance().UpdateSecretLandInfo();
                    break;
                // Super challenge counts follow the same pattern with the challenge info.
                case (int)RolePropertyMsgType.PROPERTY_SUPER_CHALLENGE_COUNT1:
                case (int)RolePropertyMsgType.PROPERTY_SUPER_CHALLENGE_COUNT2:
                case (int)RolePropertyMsgType.PROPERTY_SUPER_RESET_COUNT1:
                case (int)RolePropertyMsgType.PROPERTY_SUPER_RESET_COUNT2:
                    ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                    ActivityLogic.Instance().UpdateChallengeInfo();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_JUSTICE_FINISH_COUNT:
                case (int)RolePropertyMsgType.PROPERTY_EVIL_FINISH_COUNT:
                    // Justice and evil finish counts both refresh the weak faction quest kind;
                    // only when the old count was zero are the accept list, auto-accept and
                    // faction tab refreshed.
                    LoopQuestLogic.Instance().OnQuestCountChange((byte)LoopQuestLogic.QUEST_WEAK_FACTION);
                    if (oldValue == 0) //恢复了接取次数，重新刷新接取列表
                    {
                        QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                        LoopQuestLogic.Instance().AutoAcceptLoopQuest();
                        FactionLogic.Instance().UpdateWeakFactionTab();
                    }
                    break;
                case (int)RolePropertyMsgType.PROPERTY_JUSTICE_FINISH_MEDICINE_COUNT:
                case (int)RolePropertyMsgType.PROPERTY_EVIL_FINISH_MEDICINE_COUNT:
                    // The medicine counts map to QUEST_FACTION and, unlike the case above, leave
                    // the faction tab alone when leaving zero.
                    LoopQuestLogic.Instance().OnQuestCountChange((byte)LoopQuestLogic.QUEST_FACTION); //仇人任务
                    if (oldValue == 0)
                    {
                        QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                        LoopQuestLogic.Instance().AutoAcceptLoopQuest();
                    }
                    break;
                // Daily, career and brotherhood counts each refresh their own quest kind and rerun
                // auto-accept only when the old count was zero.
                case (int)RolePropertyMsgType.PROPERTY_NORMAL_FINISH_COUNT:
                    LoopQuestLogic.Instance().OnQuestCountChange((byte)LoopQuestLogic.QUEST_DAILY);
                    if (oldValue == 0)
                    {
                        QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                        LoopQuestLogic.Instance().AutoAcceptLoopQuest();
                    }
                    break;
                case (int)RolePropertyMsgType.PROPERTY_CAREER_FINISH_COUNT:
                    LoopQuestLogic.Instance().OnQuestCountChange((byte)LoopQuestLogic.QUEST_JOB);
                    if (oldValue == 0)
                    {
                        QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                        LoopQuestLogic.Instance().AutoAcceptLoopQuest();
                    }
                    break;
                case (int)RolePropertyMsgType.PROPERTY_SYNDICATE_FINISH_COUNT:
                    LoopQuestLogic.Instance().OnQuestCountChange((byte)LoopQuestLogic.QUEST_BROTHERHOOD);
                    if (oldValue == 0)
                    {
                        QuestDataManager.Instance().SetNeedRefreshAcceptData(true);
                        LoopQuestLogic.Instance().AutoAcceptLoopQuest();
                    }
                    break;
                case (int)RolePropertyMsgType.PROPERTY_SYNDICATE_PRAY_COUNT:
                    GuildLogic.Instance().OnPrayCountChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_DESTINY_FREE_HUNT_COUNT:
                    FateLogic.Instance().OnRemainFreeHuntCountChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT1:
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT2:
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT3:
                    // The offset from COUNT1 is the exchange index, so COUNT1, COUNT2 and COUNT3
                    // give 0, 1 and 2; this needs the three values to be consecutive.
                    ExchangeLogic.Instance().OnExchangeUseCountChange(type - (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT1);
                    break;
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT11:
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT12:
                case (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT13:
                    // The COUNT11 group maps to the same indexes 0 to 2 as the COUNT1 group.
                    ExchangeLogic.Instance().OnExchangeUseCountChange(type - (int)RolePropertyMsgType.PROPERTY_EXCHANGE_ITEM_COUNT11);
                    break;
                case (int)RolePropertyMsgType.PROPERTY_ARENA_CHALLENGE_COUNT:
                    LadderLogic.Instance().UpdateChallengeCount();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_ARENA_BUY_CHALLENGE_COUNT:
                    LadderLogic.Instance().UpdateAddChallengecount();
                    break;
                // Both dig counters refresh the same remaining-dig display.
                case (int)RolePropertyMsgType.PRPPERTY_ROLE_DIG_COUNT:
                case (int)RolePropertyMsgType.PRPPERTY_ROLE_RESET_DIG_COUNT:
                    TreasureHuntLogic.Instance().OnDigRemainCountChange();
                    break;
                // Each of these two activity counts refreshes the shared red point, the activity's
                // own UI red point by sequence ID, and that activity's count.
                case (int)RolePropertyMsgType.PROPERTY_INJURED_ENTER_COUNT:
                    ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                    ActivityLogic.Instance().RefreshActivityUIRedBySeqID((ushort)ActivitySeqIDEnum.WULING, true);
                    ActivityGameLevelLogic.Instance().OnWuLingActivityCountChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_MECHANISM_ENTER_COUNT:
                    ActivityNoticeLogic.Instance().RefreshActivityRedPoint();
                    ActivityLogic.Instance().RefreshActivityUIRedBySeqID((ushort)ActivitySeqIDEnum.MOHISTS, true);
                    ActivityGameLevelLogic.Instance().OnMohistsActivityCountChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_VITALITY_UPDATE:
                    WelfareLogic.Instance().OnLivenessValueChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_BUY_MALL_GOOD:
                    RandomShopLogic.Instance().OnBuyCountChange();
                    break;
                // Research changes refresh the research result and then recheck the practice red
                // point.
                case (int)RolePropertyMsgType.PROPERTY_RESEARCH_ID:
                case (int)RolePropertyMsgType.PROPERTY_RESEARCH_FINISH_COUNT:
                    SpellLogic.Instance().UpdateReasearchResult();
                    SpellLogic.Instance().CheckRedPointStatusChange((int)(SpellLogic.SpellChangeType.Change_Practice));
                    break;
                case (int)RolePropertyMsgType.PROPERTY_INCREASE_SPELL_EXP_ITEM_COUNT:
                case (int)RolePropertyMsgType.PROPERTY_INCREASE_SPELL_EXP_ITEM_GOLD_COUNT:
                    SpellLogic.Instance().OnBuySpellExpSuccess();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_SYNDICATE_WARRIORS_PASS_FINISH_COUNT:
                    GuildActivityLogic.Instance().UpdateWeekRemainCount();
                    break;
                // Month card days and reward state are pushed to both the web activity and the
                // welfare logics.
                case (int)RolePropertyMsgType.PROPERTY_GOLD_MONTH_CARD_VALID_DAYS:
                case (int)RolePropertyMsgType.PROPERTY_DIAMOND_MONTH_CARD_VALID_DAYS:
                case (int)RolePropertyMsgType.PROPERTY_MONTH_CARD_REWARD_STAT:
                    WebActivityLogic.Instance().RoleLimityCountChange();
                    WelfareLogic.Instance().OnMonthCardDataChange(); ;
                    break;
                case (int)RolePropertyMsgType.PROPERTY_COUPLE_DOMAIN_REWARD_STATUS:
                    CoupleLogic.Instance().OnRewardGetStatusChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_COMRADE_REWARD_STATUS:
                    BrotherhoodLogic.Instance().OnRewardGetStatusChange();
                    break;
                case (int)RolePropertyMsgType.PROPERTY_YUANBAO_GIFT_FINISH_COUNT:
                    WelfareLogic.Instance().OnBuyOneYuanGift();
                    break;
            }
        }
        #endregion

        #region 数据获取

        /// <summary>
        /// 奇境之地是否可以进入
        /// </summary>
        public int GetSecretLandCount(out int residue, out int enterCount, out int resetCount)
        {
            // Queries the reserve property together with the two enter-count properties and
            // returns the manager's own result. residue is resetCount minus the total used, e.g. 3
            // minus 1 gives 2; the other totals stay local.
            int totalCount;
            int totalUseCount;
            int totalResetCount;
            int count = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(
                (ushort)RolePropertyMsgType.PROPERTY_RESERVE_SECRET_LAND_ENTER_COUNT,
                (ushort)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_ENTER_COUNT1,
                (ushort)RolePropertyMsgType.PROPERTY_LIMIT_SECRET_LAND_ENTER_COUNT2,
                out totalCount, out totalUseCount, out totalResetCount, out enterCount, out resetCount);
            residue = resetCount - totalUseCount;
            return count;
        }

        public void GetSecretLandCount(out int enterCount, out int resetCount)
        {
            // Reads only the reserve property; the manager's first out fills resetCount and its
            // second enterCount, the reverse of this method's parameter order.
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(
                (ushort)RolePropertyMsgType.PROPERTY_RESERVE_SECRET_LAND_ENTER_COUNT,
                out resetCount, out enterCount);
        }

        /// <summary>
        /// 武林至尊挑战
        /// </summary>
        public int GetChallengeCount(out int residue, out int using_count, out int remain_count)
        {
            int totalCount;
            int totalUseCount;
            int totalResetCount;
            // Same layout as the secret land query for the super challenge properties: residue is
            // remain_count minus the total used, e.g. 5 minus 2 gives 3.
            int count = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(
                (ushort)RolePropertyMsgType.PROPERTY_RESERVE_SUPER_CHALLENGE_COUNT,
                (ushort)RolePropertyMsgType.PROPERTY_SUPER_CHALLENGE_COUNT1,
                (ushort)RolePropertyMsgType.PROPERTY_SUPER_CHALLENGE_COUNT2,
                out totalCount, out totalUseCount, out totalResetCount, out using_count, out remain_count);
            residue = remain_count - totalUseCount;
            return count;
        }

        public void GetChallengeCount(out int using_count, out int remain_count)
        {
            // The manager's first out goes to remain_count and the second to using_count.
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(
                (ushort)RolePropertyMsgType.PROPERTY_RESERVE_SUPER_CHALLENGE_COUNT,
                out remain_count, out using_count);
        }

        /// <summary>
        /// 获取日常任务正义的完成数量
        /// </summary>
        public void GetJusticeLoopQuestCount(out int finishCount, out int remainCount)
        {
            // Reads the justice medicine-count property, which the switch above maps to
            // QUEST_FACTION.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_JUSTICE_FINISH_MEDICINE_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取日常任务邪恶的完成数量
        /// </summary>
        public void GetEvilLoopQuestCount(out int finishCount, out int remainCount)
        {
            // Reads the evil medicine-count property, the counterpart of the justice one above.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_EVIL_FINISH_MEDICINE_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取日常任务常规的完成数量
        /// </summary>
        public void GetDailyLoopQuestCount(out int finishCount, out int remainCount)
        {
            // Reads PROPERTY_NORMAL_FINISH_COUNT, which the switch maps to QUEST_DAILY.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_NORMAL_FINISH_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取日常任务职业的完成数量
        /// </summary>
        public void GetJobLoopQuestCount(out int finishCount, out int remainCount)
        {
            // Reads PROPERTY_CAREER_FINISH_COUNT, which the switch maps to QUEST_JOB.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_CAREER_FINISH_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取帮派任务的完成数量
        /// </summary>
        public void GetBrotherhoodQuestCount(out int finishCount, out int remainCount)
        {
            // Reads PROPERTY_SYNDICATE_FINISH_COUNT, which the switch maps to QUEST_BROTHERHOOD.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_SYNDICATE_FINISH_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取势力任务援助的完成数量
        /// </summary>
        public void GetJusticeWeakFactionQuestCount(out int finishCount, out int remainCount)
        {
            // Reads PROPERTY_JUSTICE_FINISH_COUNT, which the switch maps to QUEST_WEAK_FACTION,
            // not the medicine count used by GetJusticeLoopQuestCount.
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_JUSTICE_FINISH_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 获取势力任务仇人的完成数量
        /// </summary>
        public void GetEvilWeakFactionQuestCount(out int finishCount, out int remainCount)
        {
            finishCount = remainCount = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount((ushort)RolePropertyMsgType.PROPERTY_EVIL_FINISH_COUNT,
                out finishCount, out remainCount);
        }

        /// <summary>
        /// 仙剑重塑副本复活次数
        /// </summary>
        public void GetLightMountainReliveCount(out int resetTotal, out int resetLeft)
        {
            // Fills resetTotal and then resetLeft from the cross-stone dungeon revive property, in
            // the manager's out order.
            resetTotal = resetLeft = 0;
            WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitCount(
                (ushort)RolePropertyMsgType.PROPERTY_CROSS_STONE_DUNGEON_REVIVE_COUNT, out resetTotal, out resetLeft);
        }

        #endregion
    }
}
