/*
 * Runs the ancient-battlefield activity level by holding the countdown dialog and detail dialog it
 * is given and refreshing both from the main player's remaining ancient time. Entering the
 * activity opens the countdown dialog through ActivityGameLevelLogic, and leaving closes it. The
 * detail panel needs SetGameLevelTemplate and SetGameLevelDialog to be called before
 * UpdateGameLevelDialog will fill it. The enter button can first check level and remaining time,
 * and then it requests the transfer and starts level statistics.
 */
using System.Collections.Generic;

using World;
using World.AoI;
using Data;
using Game.UI;

namespace Game.GameLogic
{
    public class ActivityGameLevelAncient : ActivityGameLevelCore
    {
        /// <summary>
        /// Each constructor call sets this, so Instance() returns the most recently built object,
        /// or null before any has been built.
        /// </summary>
        static ActivityGameLevelAncient m_Instance = null;
        /// <summary>
        /// Used only to push countdown values, and UpdateAncientCDDialog skips it while it is null
        /// or hidden.
        /// </summary>
        AncientCDDialog m_AncientCountDownDialog = null;

        /// <summary>
        /// The detail panel and the enter button read this level data, and both return early until
        /// SetGameLevelTemplate supplies it.
        /// </summary>
        GameLevelTemplate m_AncientTemplate = null;
        protected AncientGameLevelDialog _ancientDialog = null;

        public ActivityGameLevelAncient(int i_id)
            : base(i_id)
        {
            m_Instance = this;
        }

        public static ActivityGameLevelAncient Instance()
        {
            return m_Instance;
        }

        #region 虚函数实现

        public override ushort GetActivityType()
        {
            return (ushort)ACTIVITY_TYPE.AncientTest;
        }

        public override ushort GetWorldActivityType()
        {
            return (ushort)TELNERIO.Common.WorldActivityDef.WorldActivityType.NONE;
        }

        public override ushort GetUIActivityInfoID()
        {
            return 0;   // 不在活动界面中
        }

        #endregion
        #region 虚函数实现

        public void SetAncientCDDialog(AncientCDDialog i_dialog)
        {
            m_AncientCountDownDialog = i_dialog;
        }

        public void UpdateAncientCDDialog()
        {
            if (null == m_AncientCountDownDialog || !m_AncientCountDownDialog.IsShow())
                return;

            // This reads the same remaining-time source as UpdateAncientRemainTime, so the
            // countdown and the detail panel show the same value.
            m_AncientCountDownDialog.SetCountDown(MainPlayer.Instance().GetAncientRemainTime());
        }

        public override void OnEnter()
        {
            ActivityGameLevelLogic.Instance().OpenAncientCDDialog();
        }

        public override void OnLeave()
        {
            ActivityGameLevelLogic.Instance().CloseAncientCDDialog();
        }

        public override bool IsInActivityScene()
        {
            // A map counts as part of the activity when its logic template marks it as an ancient
            // battlefield, and a map with no template counts as outside.
            MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
            if (null == mapTemplate)
                return false;

            return mapTemplate.IsAncientBattleField();
        }

        #endregion
        #region 活动关卡详细面板

        public void SetGameLevelTemplate(GameLevelTemplate gameLevelTemplate)
        {
            m_AncientTemplate = gameLevelTemplate;
        }

        public void SetGameLevelDialog(AncientGameLevelDialog dialog)
        {
            // The dialog goes to the base class too, and the typed reference is kept for the
            // ancient-only setters below.
            SetGameLevelBaseDialog(dialog);

            _ancientDialog = dialog;
        }

        public override void UpdateGameLevelDialog()
        {
            // Both the template and the dialog must be set, or nothing is drawn.
            if (null == m_AncientTemplate || null == _ancientDialog)
                return;

            GameLevelLogic.Instance().UpdateAvatarPos(_ancientDialog.GetAvatarContainer());
            GameLevelLogic.Instance().ShowAvatar(m_AncientTemplate.BossResource);

            // Clear runs before every setter below, so it cannot wipe the values they write.
            _ancientDialog.Clear();

            // 关卡名称
            _ancientDialog.SetTitle(m_AncientTemplate.GameLevelName);

            // 建议战力
            _ancientDialog.SetCombatValue(string.Format(GlobalStringData.SUGGEST_COMBAT_VALUE, m_AncientTemplate.AdviceCombatValue));

            // 介绍
            _ancientDialog.SetIntroduce(GlobalStringData.ACTIVITY_GAMELEVEL_ANCIENT_INTRODUCE);

            // 创建条件
            UpdateAncientCondition();

            // 活动时间
            UpdateAncientRemainTime();

            // 奖励物品
            List<ushort> itemIDList = m_AncientTemplate.GetLootItemID();
            UpdateGameLevelReward(itemIDList);
        }

        public void UpdateAncientCondition()
        {
            if (null == m_AncientTemplate)
                return;

            // The condition line is always shown, and it turns red only while the player is below
            // the level. For example, with ReqLevel 30 a level-25 player sees red text, while a
            // level-30 player sees the default colour.
            string conditionText = string.Format(GlobalStringData.OPEN_CONDITION_OF_LEVEL, RoleDataLogic.GetLevelText(m_AncientTemplate.ReqLevel));
            if (MainPlayer.Instance().GetLevel() < m_AncientTemplate.ReqLevel)
                conditionText = GlobalStringData.FormatColorText(conditionText, GlobalStringData.COLOR_RED);

            _ancientDialog.SetOpenCondition(conditionText);
        }

        public void UpdateAncientRemainTime()
        {
            // The remaining time is written only while the panel is visible.
            if (null == _ancientDialog || !_ancientDialog.IsShow())
                return;

            _ancientDialog.SetRemainTime(MainPlayer.Instance().GetAncientRemainTime());
        }

        public bool CanEnterAncient(GameLevelTemplate i_ancientTemplateArg = null, bool i_showError = true)
        {
            GameLevelTemplate ancientTemplate = i_ancientTemplateArg;
            // With no argument, this falls back to activity template 1 of the ANCIENT type, and if
            // that template is missing, entry is refused without any message.
            if (null == ancientTemplate)
                ancientTemplate = GameLevelTemplateData.Instance().GetGameLevelTemplate((ushort)GameLevelDef.GLType.ANCIENT, (ushort)GAMELEVEL_CYCLE_TYPE.ACTIVITY, 1);
            if (null == ancientTemplate)
                return false;

            // The level check comes first, so a player who is under-levelled and also out of time
            // sees only message 2006.
            if (MainPlayer.Instance().GetLevel() < ancientTemplate.ReqLevel)
            {
                if (i_showError)
                {
                    SystemInfoArgs args = new SystemInfoArgs(1);
                    args.SetValue(0, World.TextParser.GetLevelText(ancientTemplate.ReqLevel));

                    SystemInfoManager.Instance().ShowSystemInfo(2006, args);
                }

                return false;
            }

            // Entry is blocked when the remaining time is zero or negative.
            if (MainPlayer.Instance().GetAncientRemainTime() <= 0)
            {
                if (i_showError)
                    SystemInfoManager.Instance().ShowSystemInfo(2062);

                return false;
            }

            return true;
        }

        public void OnClickEnterButton()
        {
            if (null == m_AncientTemplate)
                return;

            // The client-side checks run only when this debug precheck flag is on, and otherwise
            // the transfer is requested without them.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CanEnterAncient(m_AncientTemplate))
                    return;

                if (!MapLogic.Instance().CheckTransferCondition(TELNERIO.Common.MapLogicDef.MapType.INST_ANCIENT, true))
                    return;
            }

            ActivityGameLevelLogic.Instance().RequestTransferAncient();

            // Statistics mark the level as started as soon as the request is sent, whatever the
            // transfer's outcome.
            AoILogic.Instance().GetStatisticsLevelData().StartLevel(Game.External.LevelType.ANCIENT, m_AncientTemplate.GameLevelID);
        }
        #endregion
    }
}
