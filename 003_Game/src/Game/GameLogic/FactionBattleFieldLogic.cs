/*
 * Implements the faction battlefield mode on top of BattleFieldCoreBase, and registers itself with
 * FactionBattleFieldManager so the manager's member, score and AoI callbacks arrive here. Most
 * member and score callbacks only mark the rank list dirty. UpdateCore then sorts through
 * BattleFieldLogic and rebuilds the list at most once per frame, and while the big map is open it
 * also requests positions on a timer. Team 0 is shown as the justice/blue side and team 1 as the
 * evil/red side in the score, profile and result dialogs. Result rewards choose a gift by score,
 * level, outcome and job, and three consecutive commercial action IDs back the paid reward options
 * that CanReward checks.
 */
using System.Collections.Generic;
using Engine.Pool;
using Game.UI;
using World;
using World.AoI;
using World.BattleField;
using Data;
using Module;


namespace Game.GameLogic
{
    public class FactionBattleFieldLogic : BattleFieldCoreBase, IBattleFieldListener
    {
        private const int BATTLEFIELD_SHOW_COUNT = 5;
        private const float REFRESH_CD = 2;
        private const int MAX_TEAM_COUNT = 2;
        private const int FIRST_VIP_ACTION_ID = 28;
        private const int VIP_ACTION_COUNT = 3;

        /// <summary>
        /// Team whose rank list the score dialog shows; reset to 0 on enter and changed through
        /// SetScoreTeam when the player's team changes.
        /// </summary>
        protected int _scoreTeam;
        /// <summary>
        /// Set by the listener callbacks and consumed in UpdateCore, so several changes in one
        /// frame cause a single sort and rebuild.
        /// </summary>
        private bool _isSortingListDirty = false;
        /// <summary>
        /// Counts down every frame, even while the big map is closed.
        /// </summary>
        private float _scorePosCD;

        public FactionBattleFieldLogic(int type) : base(type)
        {
            // Registers this object so the manager's IBattleFieldListener callbacks below are
            // delivered here.
            FactionBattleFieldManager.Instance().SetListener(this);
        }

        public override void OnEnter()
        {
            base.OnEnter();

            _scoreTeam = 0;
        }

        public override void OnLeave()
        {
            base.OnLeave();
            
            FactionBattleFieldManager.Instance().Clear();
        }

        //共用
        public override bool IsInBattleField()
        {
            // The mode counts as active only when the current map's template exists and marks a
            // faction battlefield; an unknown map counts as outside.
            MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
            if(mapTemplate == null)
            {
                return false;
            }
            else
            {
                return mapTemplate.IsFactionBattleField();
            }
        }

        public void SetScoreTeam(int teamID)
        {
            // An unchanged team is skipped to avoid clearing and rebuilding the list.
            if (_scoreTeam == teamID)
                return;

            _scoreTeam = teamID;

            UpdateScoreList();
        }

        protected override void UpdateScoreList()
        {
            if (_scoreDialog == null)
                return;

            BattleFieldTeamInst team = FactionBattleFieldManager.Instance().GetTeam(_scoreTeam);
            if (team == null)
                return;

            // The list is rebuilt from scratch: it is cleared, then the first
            // BATTLEFIELD_SHOW_COUNT entries of allRank are added in list order as pooled items.
            // Example: 3 ranked players give 3 rows, and 12 give 5.
            _scoreDialog.RemoveAllScore();
            List<BattleFieldScore> list = team.allRank;
            int max = list.Count;
            for (int i = 0; i < BATTLEFIELD_SHOW_COUNT && i < max; ++i)
            {
                BattleFieldScoreListItemData itemData = SimplePool<BattleFieldScoreListItemData>.FromPool();
                UpdateScoreItemData(itemData, list[i]);
                _scoreDialog.AddScore(itemData);
            }
        }

        public override void OnPlayerLeaveAoI(ulong roleId)
        {
            base.OnPlayerLeaveAoI(roleId);

            FactionBattleFieldManager.Instance().LeaveAoI(roleId);
        }

        private void UpdateScoreItemData(BattleFieldScoreListItemData itemData, BattleFieldScore score)
        {
            itemData.roleID = score.roleID;
            itemData.rank = string.Format("{0}", score.rank);
            itemData.roleName = score.roleName;
            itemData.roleScore = string.Format("{0}", score.score);
        }

        public void OnMemberAdd(int teamID, BattleFieldMember member)
        {
            _isSortingListDirty = true;
        }

        public void OnMemberUpdate(int teamID, BattleFieldMember member)
        {
            _isSortingListDirty = true;
        }

        public void OnMemberRemove(int teamID, ulong roleID, string roleName)
        {
            _isSortingListDirty = true;
        }

        public void OnScoreUpdate(int teamID, BattleFieldScore score)
        {
            // Appends one row for the shown team without clearing the list, unlike
            // UpdateScoreList; scores for the other team are ignored here.
            if(teamID == _scoreTeam)
            {
                BattleFieldScoreListItemData itemData = SimplePool<BattleFieldScoreListItemData>.FromPool();
                UpdateScoreItemData(itemData, score);
                if (_scoreDialog != null)
                    _scoreDialog.AddScore(itemData);
            }
        }

        public void OnMyTeamChange(int teamID)
        {
            SetScoreTeam(teamID);
        }

        public void OnMemberPosChange(int teamID, BattleFieldMember member)
        {

        }

        protected override void UpdateAoIMemberPosImpl(AoIObject obj)
        {
            // Called by the base class every LEAVE_TIME seconds for each AoI object; only players
            // are passed on, with their x and z coordinates as the map position.
            if (!obj.IsPlayer())
                return;

            Player player = obj as Player;
            if (player == null)
                return;

            LocationEx locEx = player.GetLocationEx();

            FactionBattleFieldManager.Instance().UpdateMemberPosition(player.GetRoleID(), locEx.pos.x, locEx.pos.z);
        }

        //刷新计分板&积分数据
        protected override void UpdateCore(float elapsedTime)
        {
            base.UpdateCore(elapsedTime);

            //刷新大地图其他人位置
            _scorePosCD -= elapsedTime;
            // Because _scorePosCD keeps falling while the big map is hidden, opening the map
            // usually triggers a request on the next frame, and then one every REFRESH_CD seconds
            // while the map stays open.
            if (BigMapLogic.Instance().IsShowBigMapDialog() && _scorePosCD < 0)
            {
                _scorePosCD = REFRESH_CD;
                BattleFieldLogic.Instance().RequestBattleFieldPos();
            }


            if (_isSortingListDirty)
            {
                // Sorting and the rebuild run only when a callback reported a change since the
                // last frame, and the sort comes before the rows are rebuilt.
                _isSortingListDirty = false;
                BattleFieldLogic.Instance().SortBattleFieldScore();
                UpdateScoreList();
            }
        }

        public override int GetBattleFieldResult()
        {
            return FactionBattleFieldManager.Instance().GetResult();
        }

        public void OnMemberEnterAoI(int teamID, BattleFieldMember member)
        {
            // teamID indexes the small-map sprite table, and the unit is keyed by role ID so
            // OnMemberRemoveAoI can remove it; the marker is 28 by 28.
            SmallMapLogic.Instance().AddMapUnit(MapPoint.CONTAINER_FACTION, member.roleID, GlobalStringData.PVP_SMALLMAP_SPRITE[teamID], MapPoint.TYPE_FACTION, 28.0f, 28.0f);
        }

        public void OnMemberRemoveAoI(int teamID, BattleFieldMember member)
        {
            SmallMapLogic.Instance().RemoveMapUnit(MapPoint.CONTAINER_FACTION, member.roleID);
        }

        public void OnMyRankChange(int myRank)
        {
            UpdateMyScore();
        }

        public void OnMyScoreChange(int myScore)
        {
            UpdateMyScore();
        }

        protected override void UpdateTotalScore()
        {
            string str = null;
            // Team 0 fills the blue score and team 1 the red score, in both the score dialog and
            // the profile score dialog; a missing team 0 sends a null string.
            BattleFieldTeamInst team = FactionBattleFieldManager.Instance().GetTeam(0);
            if(team != null)
            {
                str = string.Format(GlobalStringData.PVP_SIDE_SCORE, GlobalStringData.FACTION_JUSTICE, team.score);
            }
            if (_scoreDialog != null)
                _scoreDialog.SetBlueScore(str);

            if (_profileScoreDialog != null)
                _profileScoreDialog.SetBlueScore(str);

            team = FactionBattleFieldManager.Instance().GetTeam(1);
            if (team != null)
            {
                str = string.Format(GlobalStringData.PVP_SIDE_SCORE, GlobalStringData.FACTION_EVIL, team.score);
            }
            if (_scoreDialog != null)
                _scoreDialog.SetRedScore(str);

            if (_profileScoreDialog != null)
                _profileScoreDialog.SetRedScore(str);
        }

        protected override void UpdateMyScore()
        {
            // Rank and score are read fresh from the manager on each call, so OnMyRankChange and
            // OnMyScoreChange both refresh the pair whatever their argument.
            string str = string.Format("{0}", FactionBattleFieldManager.Instance().GetMyRank());
            if (_scoreDialog != null)
                _scoreDialog.SetMyRank(str);

            if (_profileScoreDialog != null)
                _profileScoreDialog.SetMyRank(str);

            str = string.Format("{0}", FactionBattleFieldManager.Instance().GetMyScore());
            if (_scoreDialog != null)
                _scoreDialog.SetMyScore(str);

            if (_profileScoreDialog != null)
                _profileScoreDialog.SetMyScore(str);
        }

        /// <summary>
        /// This overload takes a member and marks the list dirty, unlike the BattleFieldScore
        /// overload, which appends a row.
        /// </summary>
        public void OnScoreUpdate(int teamID, BattleFieldMember member)
        {
            _isSortingListDirty = true;
        }

        public void OnTeamScoreUpdate(int teamID, int totalScore)
        {
            UpdateTotalScore();
        }

        public override void RefreshBigMapAllRole()
        {
            // All faction points are removed and then re-added; a null list for a team stops the
            // loop, so a missing team 0 also skips team 1.
            BigMapLogic.Instance().RemoveAllFactionMapPoint();
            for (int teamNum = 0; teamNum < MAX_TEAM_COUNT; ++teamNum)
            {
                List<BattleFieldProfilePos> list = FactionBattleFieldManager.Instance().GetProfilePos(teamNum);
                if (list == null)
                    break;

                int max = list.Count;
                for(int i = 0; i < max; ++i)
                {
                    // Point IDs are 1000 * team + index, so team 1's third entry gets 1002; the
                    // two teams' IDs stay apart while each team has fewer than 1000 entries.
                    BigMapLogic.Instance().AddFactionMapPoint((ulong)(1000 * teamNum + i), GlobalStringData.PVP_BIGMAP_SPRITE[teamNum], list[i].x, list[i].z);
                }
            }
        }

        protected override void UpdateResultScore()
        {
            base.UpdateResultScore();

            if (_resultDialog != null)
            {
                string str = null;
                // Uses the same blue/red scheme as UpdateTotalScore, applied to the result dialog.
                BattleFieldTeamInst team = FactionBattleFieldManager.Instance().GetTeam(0);
                if (team != null)
                {
                    str = string.Format(GlobalStringData.PVP_SIDE_SCORE, GlobalStringData.FACTION_JUSTICE, team.score);
                }
                _resultDialog.SetBlueScore(str);

                team = FactionBattleFieldManager.Instance().GetTeam(1);
                if (team != null)
                {
                    str = string.Format(GlobalStringData.PVP_SIDE_SCORE, GlobalStringData.FACTION_EVIL, team.score);
                }
                _resultDialog.SetRedScore(str);
            }
        }

        protected override void UpdateResultReward()
        {
            // Reached only through UpdateResultDialog, after its dialog check; without the
            // player's team and member the method returns early and the rewards already in the
            // dialog are left as they are.
            BattleFieldTeamInst team = FactionBattleFieldManager.Instance().GetMyTeam();
            if (team == null)
                return;
            BattleFieldMember member = FactionBattleFieldManager.Instance().GetMyMember();
            if (member == null)
                return;

            _resultDialog.RemoveAllReward();

            string str = string.Format(GlobalStringData.PVP_PERSONAL_SCORE, member.score);
            _resultDialog.SetScore(str);

            // The reward template depends on the battleground activity type, the player's level
            // and the personal score; the outcome then picks the win, draw or fail gift from that
            // template.
            BattleFieldRewardTemplate template = BattleFieldRewardData.Instance().GetRewardTemplate((int)NetworkActivityType.GCT_BATTLEGROUND, (ushort)World.AoI.MainPlayer.Instance().GetRoleData().level, member.score);
            if (template != null)
            {
                uint giftId = 0;
                int result = FactionBattleFieldManager.Instance().GetResult();
                switch (result)
                {
                    case (int)EFactionBattleResult.Win:
                        giftId = template.WinGiftID;
                        break;
                    case (int)EFactionBattleResult.Draw:
                        giftId = template.DrawGiftID;
                        break;
                    case (int)EFactionBattleResult.Fail:
                        giftId = template.FailGiftID;
                        break;

                    default:
                        // An unknown result is logged, giftId stays 0, and the gift lookup still
                        // runs with that value.
                        Log.Error("FactionBattleFieldLogic.UpdateResultReward unhandle:" + result);
                        break;
                }

                // Gift contents are resolved for the player's job and written into the result
                // dialog by GiftLogic.
                ItemGiftTemplate gift = ItemGiftTemplateData.Instance().GetItemGiftTemplate(giftId, World.AoI.MainPlayer.Instance().GetJob());
                if(gift != null)
                {
                    GiftLogic.GetItemGiftContent(gift, _resultDialog);
                }
            }
        }

        protected override void UpdateRewardConsume()
        {
            BattleFieldMember member = FactionBattleFieldManager.Instance().GetMyMember();
            if (member == null)
                return;

            int score = member.score;
            ushort level = (ushort)World.AoI.MainPlayer.Instance().GetLevel();
            string goldBindStr;
            string goldStr;
            // Fills the three cost slots from action IDs 28, 29 and 30; slot i shows the gold and
            // bound-gold strings for FIRST_VIP_ACTION_ID + i at the player's level.
            for (int i = 0; i < VIP_ACTION_COUNT; ++i)
            {
                ushort campactionid = (ushort)(FIRST_VIP_ACTION_ID + i);
                CommercialLogic.Instance().GetActionConsumeDetail(campactionid, level, out goldStr, out goldBindStr);
                _resultDialog.SetConsume(i, goldStr, goldBindStr);
            }
        }

        public override bool CanReward(int index)
        {
            if (!base.CanReward(index))
                return false;

            BattleFieldMember member = FactionBattleFieldManager.Instance().GetMyMember();
            if (member == null)
                return false;

            // Index i maps to action ID FIRST_VIP_ACTION_ID + i, the same mapping the cost slots
            // use. Example: index 2 checks action 30.
            ushort campactionid = (ushort)(FIRST_VIP_ACTION_ID + index);
            ushort level = (ushort)World.AoI.MainPlayer.Instance().GetRoleData().level;
            // If the consume check fails, the reward is refused before any event is logged.
            if (!CommercialLogic.Instance().CheckActionConsume(campactionid, level, true))
                return false;

            // Only the two enum values listed log a commercial event; any other index that passed
            // the check returns true without logging.
            switch(index)
            {
                case (int)EFactionBattleFieldDoubleReward.CommercialPlus3Enable:
                    CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.BATTLEFIELD_FACTION_REWARD2, campactionid, level);
                    break;

                case (int)EFactionBattleFieldDoubleReward.CommercialPlus5Enable:
                    CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.BATTLEFIELD_FACTION_REWARD3, campactionid, level);
                    break;
            }

            return true;
        }
    }
}
