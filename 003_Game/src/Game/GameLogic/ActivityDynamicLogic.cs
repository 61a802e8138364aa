/*
 * Runs timed in-game activities and the panels that go with them. A shared base keeps a compact
 * "profile" score panel and an expanded "detail" score panel filled from PKManager. It also sends
 * rank requests on countdowns inside Update. The PK activity registers as PKManager's listener so
 * its change callbacks feed those panels, and it fills the result dialog with reward tiers.
 * ActivityRewardLogic owns three reward logics, loads the reward panel on demand and lets only the
 * currently selected logic fill it. AntiAddictionLogic counts online seconds from a
 * server-supplied start value and shows a notice when the count crosses into a new phase; the
 * count is reset when a day passes.
 */
using Data;
using Engine.Utility;
using Engine;
using Game.UI;
using Module;
using System.Collections.Generic;
using Engine.Pool;
using TELNERIO.Proto.MultiPlayer;
using World.BattleField;
using World.Reward;
using UnityEngine;
using World;
using World.FunctionOpen;
using TELNERIO.Proto;
using TELNERIO.Proto;
using Ark;
using TELNERIO.Proto.C2SS_Common;
using VFS;
using World.AoI;
using AoI = World.AoI;

namespace Game.GameLogic
{
    /// <summary>
    /// Abstract activity that drives two score dialogs, a compact profile one and an expanded
    /// detail one. Its update helpers write to the profile dialog when it is showing, otherwise to
    /// the detail dialog. Update polls the server for the player's rank and, while the detail
    /// dialog is open, for the top ranks.
    /// </summary>
    public abstract class ActivityGameLevelDetailScore : ActivityGameLevelCore
    {
        /// <summary>
        /// Seconds between top-rank requests; this is the reset value of _refreshPlayerScoreCD.
        /// </summary>
        private const float PKPLAYER_REFRESH_CD = 3f;
        /// <summary>
        /// Seconds between own-rank requests; this is the reset value of _refreshMyRankCD.
        /// </summary>
        private const float PKRANK_REFRESH_CD = 3f;
        /// <summary>
        /// Set through SetProfileScoreDialog. While it is null, every profile write is skipped.
        /// </summary>
        private ActivityBaseScoreDialog _profileScoreDialog;
        /// <summary>
        /// Set through SetDetailScoreDialog. While it is null, detail writes and list rebuilds are
        /// skipped.
        /// </summary>
        private ActivityDetailScoreDialog _detailScoreDialog;
        /// <summary>
        /// Countdown that ticks only while it is &gt;= 0. It starts at 0, so the first Update with
        /// a positive elapsed time sends a request at once. UpdateDetailScoreDialog sets it back to
        /// 0 for the same effect.
        /// </summary>
        protected float _refreshPlayerScoreCD;
        protected float _refreshMyRankCD;
        /// <summary>
        /// Dirty flag raised when a player score is added. It is consumed in Update only while the
        /// detail dialog is shown, so several additions cause a single rebuild.
        /// </summary>
        protected bool _refreshPlayerScore;

        public ActivityGameLevelDetailScore(int type) : base(type)
        {
        }

        public void SetProfileScoreDialog(ActivityBaseScoreDialog obj)
        {
            _profileScoreDialog = obj;
        }

        public void SetDetailScoreDialog(ActivityDetailScoreDialog obj)
        {
            _detailScoreDialog = obj;
        }

        /// <summary>
        /// The own-rank countdown runs whether or not any dialog is open. The top-rank countdown
        /// and the list rebuild run only while ActivityGameLevelLogic reports the detail dialog as
        /// shown.
        /// </summary>
        public override void Update(float timeElapsed)
        {
            base.Update(timeElapsed);

            // Example: with the countdown at 0.5 and 0.6 s elapsed, it falls to -0.1 and is reset
            // to 3. The 0.1 s overshoot is dropped and one request goes out.
            if (_refreshMyRankCD >= 0)
            {
                _refreshMyRankCD -= timeElapsed;
                if (_refreshMyRankCD < 0)
                {
                    _refreshMyRankCD = PKRANK_REFRESH_CD;
                    ActivityGameLevelLogic.Instance().RequestPKKingMyRank();
                }
            }

            if (ActivityGameLevelLogic.Instance().IsShowActivityDetailScoreDialog())
            {
                if (_refreshPlayerScoreCD >= 0)
                {
                    _refreshPlayerScoreCD -= timeElapsed;
                    if (_refreshPlayerScoreCD < 0)
                    {
                        _refreshPlayerScoreCD = PKPLAYER_REFRESH_CD;
                        ActivityGameLevelLogic.Instance().RequestPKKingTopRank();
                    }
                }

                // Rebuilds the list at most once per Update, however many scores were added since
                // the last call.
                if (_refreshPlayerScore)
                {
                    UpdatePKPlayerScore();
                }
            }
        }

        /// <summary>
        /// Each entry starts in the compact state: profile open, detail closed.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();

            ActivityGameLevelLogic.Instance().OpenActivityProfileScoreDialog();
            ActivityGameLevelLogic.Instance().CloseActivityDetailScoreDialog();
        }

        /// <summary>
        /// Closes both panels, so neither stays on screen after the activity ends.
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();

            ActivityGameLevelLogic.Instance().CloseActivityProfileScoreDialog();
            ActivityGameLevelLogic.Instance().CloseActivityDetailScoreDialog();
        }

        protected override void OnActivityPhaseToAttack()
        {
            // Hides the activity countdown when the phase switches to attack.
            ShowActivityCountDown(false);
        }

        // profile dialog
        public void UpdateProfileScoreDialog()
        {
            // The helpers prefer the profile dialog when it is showing. This method therefore only
            // reaches the profile dialog if it is actually visible.
            if (_profileScoreDialog == null)
            {
                return;
            }

            UpdatePKRank();
            UpdatePkScore();
            UpdatePKComboCount();
        }

        // detail dialog
        public void UpdateDetailScoreDialog()
        {
            if (_detailScoreDialog == null)
            {
                return;
            }

            // Zeroing the countdown makes the next Update, while the detail dialog is shown,
            // request top ranks right away instead of waiting up to 3 seconds.
            _refreshPlayerScoreCD = 0;

            UpdatePKRank();
            UpdatePkScore();
            UpdatePKComboCount();
            // Only the detail dialog has the per-player list, so this step is missing from the
            // profile refresh.
            UpdatePKPlayerScore();
        }

        //profile dialog / detail dialog
        protected void UpdatePkScore()
        {
            string scoreStr = string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_MY_SCORE, World.WorldSingleton<World.PKManager>.Instance().GetMyScore());
            // If both dialogs are showing, only the profile one is updated, because of the
            // else-if.
            if (_profileScoreDialog != null && _profileScoreDialog.IsShow())
            {
                _profileScoreDialog.SetMyScore(scoreStr);
            }
            else if (_detailScoreDialog != null && _detailScoreDialog.IsShow())
            {
                _detailScoreDialog.SetMyScore(scoreStr);
            }
        }

        //profile dialog / detail dialog
        protected void UpdatePKRank()
        {
            string rankStr;
            // A rank of 0 means no rank and is shown as the NO_GEM text. Otherwise the number is
            // used; for example, rank 5 becomes "5" before being placed into BILLBOARD_MY_RANK.
            if (World.WorldSingleton<World.PKManager>.Instance().GetMyRank() == 0)
            {
                rankStr = GlobalStringData.NO_GEM;
            }
            else
            {
                rankStr = string.Format("{0}", World.WorldSingleton<World.PKManager>.Instance().GetMyRank());
            }
            rankStr = string.Format(GlobalStringData.BILLBOARD_MY_RANK, rankStr);
            // The rank text is routed with the same profile-first rule as the score.
            if (_profileScoreDialog != null && _profileScoreDialog.IsShow())
            {
                _profileScoreDialog.SetMyRank(rankStr);
            }
            else if (_detailScoreDialog != null && _detailScoreDialog.IsShow())
            {
                _detailScoreDialog.SetMyRank(rankStr);
            }
        }

        //profile dialog / detail dialog
        protected void UpdatePKComboCount()
        {
            string comboStr = string.Format(GlobalStringData.ACTIVITY_COMBO_COUNT, World.WorldSingleton<World.PKManager>.Instance().GetMyComboCount());
            // The combo text is routed with the same profile-first rule as the score.
            if (_profileScoreDialog != null && _profileScoreDialog.IsShow())
            {
                _profileScoreDialog.SetComboCount(comboStr);
            }
            else if (_detailScoreDialog != null && _detailScoreDialog.IsShow())
            {
                _detailScoreDialog.SetComboCount(comboStr);
            }
        }

        //detail dialog
        protected void UpdatePKPlayerScore()
        {
            // Returning before the flag is cleared leaves _refreshPlayerScore set, so a later
            // Update tries the rebuild again.
            if (_detailScoreDialog == null)
            {
                return;
            }

            // The flag is cleared up front, so a score added during the rebuild marks the list
            // dirty again for the next Update.
            _refreshPlayerScore = false;

            // Full rebuild: every row is removed and the list is refilled from PKManager's current
            // scores.
            _detailScoreDialog.RemoveAllScore();

            PKPlayerScoreInst playerScore;
            List<PKPlayerScoreInst> lstAllPlayerScore = World.WorldSingleton<World.PKManager>.Instance().GetAllPlayerScore();
            for (int i = 0; i < lstAllPlayerScore.Count; ++i)
            {
                playerScore = lstAllPlayerScore[i];
                // Entry i must hold rank i + 1. A null or out-of-place entry is logged and skipped
                // without stopping the loop. For example, if the second entry reports rank 3 it is
                // dropped, and the third is still checked against rank 3.
                if (playerScore == null || playerScore.GetRank() != (i + 1))
                {
                    Log.Error("ActivityGameLevelPK.UpdatePKPlayerScore() find error data" + (i + 1));
                    continue;
                }

                // Row data comes from SimplePool. Its roleID field is filled with the rank value,
                // not with a role identifier.
                BattleFieldScoreListItemData scoreData = SimplePool<BattleFieldScoreListItemData>.FromPool();
                scoreData.roleID = (ulong)playerScore.GetRank();
                scoreData.rank = string.Format("{0}", playerScore.GetRank());
                scoreData.roleName = playerScore.GetName();
                scoreData.roleScore = string.Format("{0}", playerScore.GetScore());

                _detailScoreDialog.AddScore(scoreData);
            }
        }

        /// <summary>
        /// Passing true expands into the detail dialog; false collapses back to the profile dialog.
        /// </summary>
        public void OnClickExpandButton(bool value)
        {
            OpenActivityDetailScoreDialog(value);
        }

        private void OpenActivityDetailScoreDialog(bool value)
        {
            // Each branch closes one dialog before opening the other, so the two panels are never
            // both requested open.
            if (!value)
            {
                ActivityGameLevelLogic.Instance().CloseActivityDetailScoreDialog();
                ActivityGameLevelLogic.Instance().OpenActivityProfileScoreDialog();
            }
            else
            {
                ActivityGameLevelLogic.Instance().CloseActivityProfileScoreDialog();
                ActivityGameLevelLogic.Instance().OpenActivityDetailScoreDialog();
            }
        }
    }

    /// <summary>
    /// PK-king activity. It registers with PKManager so the OnMy*Change and OnPKPLayerScoreAdd
    /// callbacks drive the base class's dialog updates. It also fills the result dialog with rank,
    /// score and three reward tiers.
    /// </summary>
    public class ActivityGameLevelPK : ActivityGameLevelDetailScore, IPKListener
    {
        public ActivityGameLevelPK(int type) : base(type)
        {
            World.WorldSingleton<World.PKManager>.Instance().SetListener(this);
        }

        public override ushort GetActivityType()
        {
            return (ushort)ACTIVITY_TYPE.ACTIVITY_PK_KING;
        }

        public override ushort GetWorldActivityType()
        {
            return (ushort)NetworkActivityType.GCT_PK;
        }

        public override ushort GetUIActivityInfoID()
        {
            return 9;
        }

        public override void OnLeave()
        {
            base.OnLeave();

            // PK data is cleared after base.OnLeave has closed both score dialogs.
            World.WorldSingleton<World.PKManager>.Instance().Clear();
        }

        public override bool IsInActivityScene()
        {
            // The current map's logic template decides whether the player is in the PK scene. An
            // unknown map counts as outside it.
            MapLogicTemplate mapTpl = MapLogicData.Instance().GetMapTemplate(World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
            if (mapTpl == null)
            {
                return false;
            }
            return mapTpl.IsPKBattleField();
        }

        protected override void UpdateResultScore()
        {
            if (_resultDialog == null)
            {
                return;
            }

            // The generic score field is blanked and the PK section shown. Rank and score text are
            // built in the same way as in UpdatePKRank and UpdatePkScore.
            _resultDialog.SetScore(string.Empty);
            _resultDialog.SetPKInfoVisible(true);

            string rankStr;
            // As in UpdatePKRank, a rank of 0 is shown as the NO_GEM text.
            if (World.WorldSingleton<World.PKManager>.Instance().GetMyRank() == 0)
            {
                rankStr = GlobalStringData.NO_GEM;
            }
            else
            {
                rankStr = string.Format("{0}", World.WorldSingleton<World.PKManager>.Instance().GetMyRank());
            }
            rankStr = string.Format(GlobalStringData.BILLBOARD_MY_RANK, rankStr);
            string scoreStr = string.Format(GlobalStringData.ACTIVITY_GAMELEVEL_MY_SCORE, World.WorldSingleton<World.PKManager>.Instance().GetMyScore());

            _resultDialog.SetPkRank(rankStr);
            _resultDialog.SetPkScore(scoreStr);
        }

        protected override void UpdateRewardConsume()
        {
            if (_resultDialog == null)
            {
                return;
            }

            int value;
            ushort item;
            // Costs depend on hero level, which is read once for all three tiers.
            ushort heroLevel = AoI.MainPlayer.Instance().GetLevel();
            for (int index = 0; index < 3; ++index)
            {
                // Tier index 0..2 maps to consecutive action types starting at
                // ACTION_PK_BATTLEFIELD_OPEN_REWARD_0. For example, index 2 uses REWARD_0 + 2.
                ushort actionType = (ushort)(ActionType.ACTION_PK_BATTLEFIELD_OPEN_REWARD_0 + index);
                value = CommercialLogic.Instance().GetActionConsumeValue(actionType, out item, heroLevel);
                _resultDialog.SetConsume(index, item, value);
            }
            // The activity template ID is attached only when a template is known.
            if (_activityInfoTemplate != null)
            {
                _resultDialog.SetUserData(_activityInfoTemplate.ID);
            }
        }

        protected override BattleFieldRewardTemplate GetRewardTemplate()
        {
            // The reward template is looked up with GCT_KING, the player's role level cast to
            // ushort, and the player's own PK score.
            BattleFieldRewardTemplate tpl = BattleFieldRewardData.Instance().GetRewardTemplate(
                (byte)NetworkActivityType.GCT_KING
                , (ushort)AoI.MainPlayer.Instance().GetRoleData().level
                , World.WorldSingleton<World.PKManager>.Instance().GetMyScore());
            return tpl;
        }

        public override void OnClickRewardRateButton(int rewardIndex)
        {
            // Local checks of the action cost and bag space run only when the client pre-check is
            // on. When it is off, the claim request is sent without them.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                ushort actionType = (ushort)(ActionType.ACTION_PK_BATTLEFIELD_OPEN_REWARD_0 + rewardIndex);
                ushort playerLevel = (ushort)AoI.MainPlayer.Instance().GetRoleData().level;
                if (!CommercialLogic.Instance().CheckActionConsume(actionType, playerLevel, true))
                {
                    return;
                }

                if (!CheckBagSpace())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.ITEM_BAG_FULL);
                    return;
                }

                // Index 0 logs no action event; indexes 1 and 2 log PK_REWARD2 and PK_REWARD3.
                switch (rewardIndex)
                {
                    case 1:
                        CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.PK_REWARD2, actionType, playerLevel);
                        break;
                    case 2:
                        CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.PK_REWARD3, actionType, playerLevel);
                        break;
                }
            }

            // The request takes a 1-based tier, so rewardIndex 0 is sent as 1.
            ActivityGameLevelLogic.Instance().RequestTakePKKingReward((ushort)(rewardIndex + 1));
        }

        public void OnMyRankChange(int rank)
        {
            // PKManager reports a new rank; the rank text is redrawn in whichever dialog is
            // showing.
            UpdatePKRank();
        }

        public void OnMyScoreChange(int score)
        {
            UpdatePkScore();
        }

        public void OnMyComboCountChange(int combo)
        {
            UpdatePKComboCount();
        }

        public void OnPKPLayerScoreAdd(PKPlayerScoreInst playerScore)
        {
            // Only raises the dirty flag. The rebuild happens in a later Update while the detail
            // dialog is shown.
            _refreshPlayerScore = true;
        }

        public override bool OnClickedActivityCDDialog()
        {
            // Returns true only when the entrance dialog was opened. That requires a time instance
            // that is currently in the entrance or attack phase.
            if (_timeInst == null)
            {
                return false;
            }

            if (_timeInst.IsEntrancePhase() == false && _timeInst.IsAttackPhase() == false)//无匹配时间段
            {
                return false;
            }

            ActivityLogic.Instance().OpenActivityEntranceDialog(_activityInfoTemplate.ID, true);
            return true;
        }
    }

    /// <summary>
    /// Gold boss activity. Its constructor stores the newest instance in a static field, so
    /// Instance() returns null until one has been built.
    /// </summary>
    public class ActivityGoldBoss : ActivityGameLevelCore
    {
        private static ActivityGoldBoss _instance;

        public ActivityGoldBoss(int type) : base(type)
        {
            _instance = this;
        }

        public static ActivityGoldBoss Instance()
        {
            return _instance;
        }

        public override ushort GetActivityType()
        {
            return (ushort)ACTIVITY_TYPE.ACTIVITY_GOLD_BOSS;
        }

        public override ushort GetWorldActivityType()
        {
            return (ushort)NetworkActivityType.GCT_BOSS;
        }

        public override ushort GetUIActivityInfoID()
        {
            return 11;
        }

        public override bool IsInActivityScene()
        {
            // Uses the map's display data, not its logic template, to recognise the gold boss
            // scene; an unknown map counts as outside it.
            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
            if (mapDisplay == null)
            {
                return false;
            }
            return mapDisplay.IsGoldBoss();
        }

        protected override void OnActivityPhaseToAttack()
        {
            ShowActivityCountDown(false);
        }
    }

    /// <summary>
    /// Money pick-up activity, exposed through the same last-constructed static instance pattern as
    /// ActivityGoldBoss.
    /// </summary>
    public class ActivityPickUpMoney : ActivityGameLevelCore
    {
        private static ActivityPickUpMoney _instance;

        public ActivityPickUpMoney(int type) : base(type)
        {
            _instance = this;
        }

        public static ActivityPickUpMoney Instance()
        {
            return _instance;
        }

        public override ushort GetActivityType()
        {
            return (ushort)ACTIVITY_TYPE.ACTIVITY_PICKUP_MONEY;
        }

        public override ushort GetWorldActivityType()
        {
            return (ushort)NetworkActivityType.GCT_PICKUP_MONEY;
        }

        public override ushort GetUIActivityInfoID()
        {
            return 10;
        }

        public override bool IsInActivityScene()
        {
            // Recognises the scene from the current map's logic template; a missing template
            // counts as outside it.
            MapLogicTemplate mapTpl = MapLogicData.Instance().GetMapTemplate(World.WorldSingleton<World.MapManager>.Instance().GetCurrentMap());
            if (mapTpl == null)
            {
                return false;
            }
            return mapTpl.IsPickUpMoney();
        }

        protected override void OnActivityPhaseToAttack()
        {
            ShowActivityCountDown(false);
        }
    }

    /// <summary>
    /// Base for activity reward views. It builds up to three rows (damage, rank, kill) in the
    /// reward dialog by merging gift IDs through GiftLogic. Subclasses pick the gift IDs and the
    /// claim request.
    /// </summary>
    public abstract class ActivityRewardCore
    {
        /// <summary>
        /// These indexes are stored as each row's rewardIndex and also select the row name from
        /// ACTIVITY_REWARD_NAME.
        /// </summary>
        protected const int REWARD_DAMAGE = 0;
        protected const int REWARD_RANK = 1;
        protected const int REWARD_KILL = 2;

        /// <summary>
        /// Receives the per-item callbacks of GiftLogic.MergeGift. It copies the template ID and
        /// count text into the matching slot of the row currently held in itemData and ignores the
        /// icon arguments.
        /// </summary>
        private class RewardMergeHelper : IItemGiftIconListener
        {
            public ActivityRewardListItemData itemData;
            public void SetItemGiftContent(int index, UIAtlas atlas, string spriteName, string frame, string iconCountStr,
                string lowerLabelContent, string upperLabelContent, uint itemTemplateID, uint iconCount)
            {
                if (itemData == null)
                {
                    return;
                }

                // The callback index selects the slot in allReward; a null slot is left untouched.
                ActivityRewardListItemData.RewardItemInfo item = itemData.allReward[index];
                if (item == null)
                {
                    return;
                }

                item.itemTemplateID = (ushort)itemTemplateID;
                item.itemCount = iconCountStr;
            }
        }

        /// <summary>
        /// One helper serves all rows. itemData is pointed at each row just before its merge, so
        /// the merges must run one after another.
        /// </summary>
        private RewardMergeHelper _rewardHelper = new RewardMergeHelper();
        protected ushort _activityType;
        /// <summary>
        /// Set by SetRank; it selects the rank reward template.
        /// </summary>
        protected int _rank;
        /// <summary>
        /// Set by SetScore; it selects the damage reward tier.
        /// </summary>
        protected int _score;
        private ActivityRewardDialog _activityRewardDialog;
        /// <summary>
        /// Reused lists, cleared before every lookup.
        /// </summary>
        private List<uint> _damageRewardID = new List<uint>();
        private List<uint> _rankRewardID = new List<uint>();
        private List<uint> _killRewardID = new List<uint>();

        protected ActivityRewardCore()
        { }

        public void SetRewardDialog(ActivityRewardDialog obj)
        {
            _activityRewardDialog = obj;
        }

        /// <summary>
        /// Only the logic that ActivityRewardLogic has selected, and only while its dialog is
        /// showing, rebuilds the rows. Rows are cleared first and then added in the order damage,
        /// rank, kill.
        /// </summary>
        public virtual void UpdateActivityReward()
        {
            if (!IsCurLogic())
            {
                return;
            }
            if (_activityRewardDialog == null)
            {
                return;
            }

            _activityRewardDialog.RemoveAllReward();
            UpdateDamageReward();
            UpdateRankReward();
            UpdateKillReward();
        }

        protected bool IsCurLogic()
        {
            return ActivityRewardLogic.Instance().IsCurLogic(this);
        }

        /// <summary>
        /// Subclasses override these hooks to hide a row; by default all three rows are shown.
        /// </summary>
        protected virtual bool IsShowDamageReward()
        {
            return true;
        }

        protected virtual bool IsShowRankReward()
        {
            return true;
        }

        protected virtual bool IsShowKillReward()
        {
            return true;
        }

        public void SetRank(int rank)
        {
            _rank = rank;
        }

        public void SetScore(int score)
        {
            _score = score;
        }

        /// <summary>
        /// The result of GetDamageReward is not checked, so the row is added even when no template
        /// was found.
        /// </summary>
        protected virtual void UpdateDamageReward()
        {
            if (!IsShowDamageReward())
            {
                return;
            }

            ActivityRewardListItemData damageData = SimplePool<ActivityRewardListItemData>.FromPool();
            damageData.rewardIndex = REWARD_DAMAGE;
            damageData.rewardName = GlobalStringData.ACTIVITY_REWARD_NAME[REWARD_DAMAGE];
            _damageRewardID.Clear();
            GetDamageReward(_damageRewardID);
            _rewardHelper.itemData = damageData;
            // MergeGift calls back into _rewardHelper, which fills damageData's slots before the
            // row is added.
            GiftLogic.Instance().MergeGift(_damageRewardID, _rewardHelper);

            _activityRewardDialog.AddReward(damageData);
        }

        protected virtual void UpdateRankReward()
        {
            if (!IsShowRankReward())
            {
                return;
            }

            ActivityRewardListItemData rankData = SimplePool<ActivityRewardListItemData>.FromPool();
            rankData.rewardIndex = REWARD_RANK;
            rankData.rewardName = GlobalStringData.ACTIVITY_REWARD_NAME[REWARD_RANK];
            _rankRewardID.Clear();
            GetRankReward(_rankRewardID);
            _rewardHelper.itemData = rankData;
            // Merges through the shared helper, which is pointed at rankData just before this
            // call.
            GiftLogic.Instance().MergeGift(_rankRewardID, _rewardHelper);

            _activityRewardDialog.AddReward(rankData);
        }

        protected virtual void UpdateKillReward()
        {
            if (!IsShowKillReward())
            {
                return;
            }

            ActivityRewardListItemData killData = SimplePool<ActivityRewardListItemData>.FromPool();
            killData.rewardIndex = REWARD_KILL;
            killData.rewardName = GlobalStringData.ACTIVITY_REWARD_NAME[REWARD_KILL];
            _killRewardID.Clear();
            GetKillReward(_killRewardID);
            _rewardHelper.itemData = killData;
            // Merges through the shared helper, which is pointed at killData just before this
            // call.
            GiftLogic.Instance().MergeGift(_killRewardID, _rewardHelper);

            _activityRewardDialog.AddReward(killData);
        }

        protected virtual bool GetRankReward(List<uint> rewardID)
        {
            rewardID.Clear();
            // The rank template is looked up by activity type, player level and _rank. If nothing
            // matches, the list stays empty and false is returned.
            ActivityRankRewardTemplate rankTpl = ActivityRankRewardData.Instance().GetRewardTemplate((ushort)_activityType,
                AoI.MainPlayer.Instance().GetLevel(), _rank);
            if (rankTpl == null)
            {
                return false;
            }
            rewardID.Add(rankTpl.GiftID);
            return true;
        }

        protected abstract uint GetDamageRewardID(BattleFieldRewardTemplate tpl);

        protected virtual bool GetDamageReward(List<uint> rewardID)
        {
            rewardID.Clear();
            // The damage tier is looked up by activity type, player level and _score. The subclass
            // then picks which gift of that tier applies.
            BattleFieldRewardTemplate damageTpl = BattleFieldRewardData.Instance().GetRewardTemplate(_activityType,
                AoI.MainPlayer.Instance().GetLevel(), _score);
            if (damageTpl == null)
            {
                return false;
            }

            rewardID.Add(GetDamageRewardID(damageTpl));
            return true;
        }

        protected virtual bool GetKillReward(List<uint> rewardID)
        {
            // By default nothing is added, yet true is returned; only the gold boss adds kill
            // rewards.
            return true;
        }

        public void OnTriggerGetReward()
        {
            DoGetRewardImpl();
        }

        protected abstract void DoGetRewardImpl();
    }

    /// <summary>
    /// Gold boss rewards. The damage row uses the tier's draw gift, and the kill row lists a gift
    /// for each killed NPC ID set by SetKillBoss.
    /// </summary>
    public class ActivityReward_GoldBoss : ActivityRewardCore
    {
        private static ActivityReward_GoldBoss _instance;

        public ActivityReward_GoldBoss()
        {
            _instance = this;
            _activityType = 7;
        }

        public static ActivityReward_GoldBoss Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Holds a copy, so later changes to the caller's list do not alter the kill rewards.
        /// </summary>
        List<ushort> _npcKillIDList = new List<ushort>();
        public void SetKillBoss(List<ushort> npcKillIDList)
        {
            _npcKillIDList.Clear();
            _npcKillIDList.AddRange(npcKillIDList);
        }

        protected override uint GetDamageRewardID(BattleFieldRewardTemplate tpl)
        {
            if (tpl == null)
            {
                return 0;
            }
            return tpl.DrawGiftID;
        }

        /// <summary>
        /// Each killed NPC ID maps to the KillReward of its template. Unknown IDs are skipped, and
        /// a repeated ID adds its gift again.
        /// </summary>
        protected override bool GetKillReward(List<uint> rewardID)
        {
            rewardID.Clear();
            foreach (ushort npcKillID in _npcKillIDList)
            {
                NPCKillInfoTemplate killInfoTpl = NPCKillInfoData.Instance().GetKillInfoTemplate(npcKillID);
                if (killInfoTpl != null)
                {
                    rewardID.Add((uint)killInfoTpl.KillReward);
                }
            }
            return true;
        }

        protected override void DoGetRewardImpl()
        {
            // The claim request is sent with no fields set.
            TELNERIO.Proto.C2SS_BattleField.RequestTakeGoldBossReward req = new TELNERIO.Proto.C2SS_BattleField.RequestTakeGoldBossReward();
            CommManager.Instance().Send(req);
        }
    }

    /// <summary>
    /// Battleground rewards. The kill row is hidden, and the damage gift depends on the match
    /// result.
    /// </summary>
    public class ActivityReward_BattleField : ActivityRewardCore
    {
        private static ActivityReward_BattleField _instance;

        public ActivityReward_BattleField()
        {
            _instance = this;
            _activityType = (ushort)NetworkActivityType.GCT_BATTLEGROUND;
        }

        public static ActivityReward_BattleField Instance()
        {
            return _instance;
        }

        protected override bool IsShowKillReward()
        {
            return false;
        }

        protected override uint GetDamageRewardID(BattleFieldRewardTemplate tpl)
        {
            uint rewardID = 0;

            // Result 0 picks the win gift, 1 the draw gift and 2 the fail gift. Any other value is
            // logged and yields gift ID 0.
            int result = FactionBattleFieldManager.Instance().GetResult();
            switch (result)
            {
                case 0:
                    rewardID = tpl.WinGiftID;
                    break;
                case 1:
                    rewardID = tpl.DrawGiftID;
                    break;
                case 2:
                    rewardID = tpl.FailGiftID;
                    break;
                default:
                    Log.Error("ActivityReward_BattleField.GetDamageRewardID unhandle:" + result);
                    break;
            }
            return rewardID;
        }

        protected override void DoGetRewardImpl()
        {
            RequestTakeFightReward req = new RequestTakeFightReward();
            // The claim is sent with a reward multiplier of 1.
            req.reward_multi = 1;
            CommManager.Instance().Send(req);
        }
    }

    /// <summary>
    /// PK-king rewards. The kill row is hidden, and the damage row uses the tier's draw gift.
    /// </summary>
    public class ActivityReward_King : ActivityRewardCore
    {
        private static ActivityReward_King _instance;

        public ActivityReward_King()
        {
            _instance = this;
            _activityType = (ushort)NetworkActivityType.GCT_KING;
        }

        public static ActivityReward_King Instance()
        {
            return _instance;
        }

        protected override bool IsShowKillReward()
        {
            return false;
        }

        protected override uint GetDamageRewardID(BattleFieldRewardTemplate tpl)
        {
            if (tpl == null)
            {
                return 0;
            }
            return tpl.DrawGiftID;
        }

        protected override void DoGetRewardImpl()
        {
            // Claims tier 1, the same value ActivityGameLevelPK sends for reward index 0.
            ActivityGameLevelLogic.Instance().RequestTakePKKingReward(1);
        }
    }

    /// <summary>
    /// Singleton that owns one reward logic per TYPE_* constant. It loads the reward panel on first
    /// use and directs the open dialog to the logic chosen by the last OpenActivityReward call.
    /// </summary>
    public class ActivityRewardLogic : LogicBase
    {
        public const int TYPE_GOLD_BOSS = 0;
        public const int TYPE_BATTLEFIELD = 1;
        public const int TYPE_PK_KING = 2;
        public const int TYPE_COUNT = 3;

        private static ActivityRewardLogic _instance;

        private ActivityReward_GoldBoss _goldBoss;
        private ActivityReward_BattleField _battleField;
        private ActivityReward_King _pkKing;

        /// <summary>
        /// The array is indexed by the TYPE_* constants; the foreach loops go over all three
        /// entries.
        /// </summary>
        private ActivityRewardCore[] _rewardLogic = new ActivityRewardCore[TYPE_COUNT];
        private ActivityRewardDialog _activityRewardDialog;
        private int _type;
        private ActivityRewardCore _curRewardLogic;

        public ActivityRewardLogic()
        {
            _rewardLogic[TYPE_GOLD_BOSS] = _goldBoss = new ActivityReward_GoldBoss();
            _rewardLogic[TYPE_BATTLEFIELD] = _battleField = new ActivityReward_BattleField();
            _rewardLogic[TYPE_PK_KING] = _pkKing = new ActivityReward_King();
        }

        public static ActivityRewardLogic Instance()
        {
            return _instance ?? (_instance = new ActivityRewardLogic());
        }

        /// <summary>
        /// The type is selected before loading, so the callbacks fill the dialog for the right
        /// logic. The first call loads the panel asynchronously; later calls show the existing
        /// dialog.
        /// </summary>
        public void OpenActivityReward(int type)
        {
            SetRewardType(type);
            if (_activityRewardDialog == null)
            {
                UIAssets.LoadUIPanel("ActivityRewardPanel.dat", LoadResCallback);
            }
            else
            {
                UpdateDialog();
            }
        }

        private void SetRewardType(int type)
        {
            _type = type;
            // An out-of-range type is stored in _type but leaves the previously selected logic in
            // place.
            if (_type >= 0 && _type < TYPE_COUNT)
            {
                _curRewardLogic = _rewardLogic[_type];
            }
        }

        private void LoadResCallback(float progress)
        {
            // The progress callback may fire before loading ends; the dialog is created only once
            // progress reaches 1.
            if (progress >= 1)
            {
                UpdateDialog();
            }
        }

        private void UpdateDialog()
        {
            if (_activityRewardDialog == null)
            {
                // The dialog is created once, and the open and dispose handlers are attached only
                // at that time.
                _activityRewardDialog = UIAssets.CreateDialog<ActivityRewardDialog>(
                    "ActivityRewardPanel.dat"
                    , "ActivityRewardDialog");
                if (_activityRewardDialog == null)
                {
                    return;
                }
                AddDialog(_activityRewardDialog);
                _activityRewardDialog.openDialogHandle += OpenDialogCallback;
                _activityRewardDialog.disposeHandle += DisposeDialogCallback;
            }
            _activityRewardDialog.Show();
        }

        public bool IsCurLogic(ActivityRewardCore logic)
        {
            // While the dialog is hidden, no logic counts as current, so UpdateActivityReward does
            // nothing.
            if (!IsDialogShow())
            {
                return false;
            }
            return _curRewardLogic == logic;
        }

        private bool IsDialogShow()
        {
            return _activityRewardDialog != null && _activityRewardDialog.IsShow();
        }

        private void OpenDialogCallback()
        {
            GUIDialogManager.Instance().AddDialog(_activityRewardDialog, true);

            // The dialog reference is handed to all three logics only on its first open.
            // DisposeDialogCallback takes it back from them.
            if (_activityRewardDialog.IsFirstOpen)
            {
                foreach (var rewardLogic in _rewardLogic)
                {
                    rewardLogic.SetRewardDialog(_activityRewardDialog);
                }
            }

            // Fills the rows for the selected logic each time the dialog opens.
            if (_curRewardLogic != null)
            {
                _curRewardLogic.UpdateActivityReward();
            }
        }

        public void OnTriggerGetReward()
        {
            // The claim goes to whichever logic was selected last; without a selection nothing is
            // sent.
            if (_curRewardLogic != null)
            {
                _curRewardLogic.OnTriggerGetReward();
            }
        }

        private void DisposeDialogCallback()
        {
            // All three logics drop the dialog, so later updates skip it.
            foreach (var rewardLogic in _rewardLogic)
            {
                rewardLogic.SetRewardDialog(null);
            }
        }
    }

    /// <summary>
    /// Tracks online time for anti-addiction notices. Once SetAddictionData enables review, Update
    /// adds one second for each accumulated second of elapsed time while the feature is on. Each
    /// added second re-derives the phase from ANTIADDICTION_PHASE_TIME.
    /// </summary>
    public class AntiAddictionLogic : LogicBase, IGameTimeListener
    {
        private static AntiAddictionLogic _instance;

        /// <summary>
        /// Set by SetAddictionData; counting happens only while this is true.
        /// </summary>
        private bool _bNeedReview;
        private int _serverOnlineTime;
        private int _curAddictPhaseID;
        /// <summary>
        /// Accumulates fractional elapsed time until a whole second can be added.
        /// </summary>
        private float _totalTimeElapsed;

        private Dialog _antiAddictionTipsDialog1;
        private Dialog _antiAddictionTipsDialog2;

        public AntiAddictionLogic()
        {
            World.WorldSingleton<World.ServerTime>.Instance().PluginListener(this);
        }

        /// <summary>
        /// Phases run from 0 to 3, so ANTIADDICTION_PHASE_TIME needs at least four entries.
        /// </summary>
        public static int ADDICT_PHASE_COUNT = 4;
        public static int ADDICT_PHASE_LAST = ADDICT_PHASE_COUNT - 1;

        public static AntiAddictionLogic Instance()
        {
            return _instance ?? (_instance = new AntiAddictionLogic());
        }

        public override void Init()
        {
            base.Init();

            // On init, tips dialog 2 is shown, which also closes dialog 1.
            OpenAntiAddictionTipsDialog2();
        }

        public override void Clear()
        {
            base.Clear();

            _bNeedReview = false;
            _serverOnlineTime = 0;
            _curAddictPhaseID = 0;
        }

        public override void Update(float timeElapsed)
        {
            base.Update(timeElapsed);

            if (_bNeedReview && SystemParamLogic.Instance().IsAntiAddictionOpen())
            {
                _totalTimeElapsed += timeElapsed;
                // Subtracting 1 keeps the remainder; for example, 0.7 + 0.5 gives one second with
                // 0.2 carried. One call adds at most one second, so 2.5 s elapsed leaves 1.5 s for
                // the next call.
                if (_totalTimeElapsed >= 1f)
                {
                    _totalTimeElapsed -= 1f;
                    ++_serverOnlineTime;
                    OnUpdateServerOnlineTime();
                }
            }
        }

        public void SetAddictionData(bool scoreNeeded, int serverOnlineTime)
        {
            _bNeedReview = scoreNeeded;
            _serverOnlineTime = serverOnlineTime;
            // Phase 0 is restored, so the next computed phase above 0 triggers a notice.
            _curAddictPhaseID = 0;
            _totalTimeElapsed = 0;
        }

        private void OnUpdateServerOnlineTime()
        {
            // Scans from the highest phase down; the first threshold not above the online time
            // wins. For thresholds 0, 3600, 7200 and 10800, a time of 8000 stops at index 2.
            int newPhaseID = ADDICT_PHASE_LAST;
            for (; newPhaseID >= 0; --newPhaseID)
            {
                if (_serverOnlineTime >= GlobalValueData.ANTIADDICTION_PHASE_TIME[newPhaseID])
                {
                    break;
                }
            }
            // When no threshold matched, the loop exits at -1, which is clamped to phase 0.
            if (newPhaseID < 0)
            {
                newPhaseID = 0;
            }

            if (_curAddictPhaseID != newPhaseID)
            {
                _curAddictPhaseID = newPhaseID;
                // A notice is shown only on a phase change and only when the new phase's threshold
                // is positive.
                if (GlobalValueData.ANTIADDICTION_PHASE_TIME[newPhaseID] > 0)
                {
                    ShowAntiAddictionNotice();
                }
            }
        }

        public void ShowAntiAddictionNotice()
        {
            // Integer division by 3600, so 7199 gives 1. The value is passed as the first argument of
            // the notice text.
            int onlineHour = _serverOnlineTime / 3600;
            SystemInfoArgs args = new SystemInfoArgs(SystemInfoArgs.ARG_COMMON_SIZE);
            args.SetValue(SystemInfoArgs.ARG_COMMON_INDEX0, onlineHour);

            SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.ANTI_ADDICTION, args, null, null);
        }

        public void OpenAntiAddictionTipsDialog1()
        {
            // Both tip dialogs need the review icon to be enabled. Opening one closes the other,
            // so at most one is meant to be visible.
            if (!SystemParamLogic.Instance().IsShowReviewIcon())
            {
                return;
            }

            if (_antiAddictionTipsDialog1 == null)
            {
                // The dialog is created once and reused. If creation fails, nothing is shown and
                // the other dialog stays open.
                _antiAddictionTipsDialog1 = UIAssets.CreateDialog<Dialog>("ConfirmPanel.dat", "AntiAddictionTipsDialog1");
                if (_antiAddictionTipsDialog1 == null)
                {
                    return;
                }
            }
            _antiAddictionTipsDialog1.Show();

            CloseAntiAddictionTipsDialog2();
        }

        private void CloseAntiAddictionTipsDialog1()
        {
            if (_antiAddictionTipsDialog1 != null)
            {
                _antiAddictionTipsDialog1.Close();
            }
        }

        public void OpenAntiAddictionTipsDialog2()
        {
            if (!SystemParamLogic.Instance().IsShowReviewIcon())
            {
                return;
            }

            if (_antiAddictionTipsDialog2 == null)
            {
                // Reused after first creation. Returning on failure leaves tips dialog 1
                // untouched.
                _antiAddictionTipsDialog2 = UIAssets.CreateDialog<Dialog>("ConfirmPanel.dat", "AntiAddictionTipsDialog2");
                if (_antiAddictionTipsDialog2 == null)
                {
                    return;
                }
            }
            _antiAddictionTipsDialog2.Show();

            CloseAntiAddictionTipsDialog1();
        }

        private void CloseAntiAddictionTipsDialog2()
        {
            if (_antiAddictionTipsDialog2 != null)
            {
                _antiAddictionTipsDialog2.Close();
            }
        }

        //IGameTimeListener
        public void OnDayPass()
        {
            // At the start of a day, the count, phase and accumulator restart from zero, while
            // _bNeedReview is kept.
            _serverOnlineTime = 0;
            _curAddictPhaseID = 0;
            _totalTimeElapsed = 0;
        }

        public void OnMonthPass()
        {
        }

        public void OnMinutePass()
        {
        }
    }
}
