/*
 * Client-side controller for team challenge levels. Its constructor registers handlers for server
 * replies and notifications, which pass instance data to TeamGameLevelManager, pass the team
 * target to TeamDataManager, and turn error codes into system info messages. It is also the
 * manager's listener, so it refreshes the team dialog while that dialog is shown. Button handlers
 * run client pre-checks when DebugLogic's pre-check flag is on, then send requests through
 * CommManager. Two pieces of pending state link asynchronous steps: a level template kept while a
 * team is being created, and the map, instance and transfer type of an invitation kept until the
 * player accepts it.
 */
using TELNERIO.Proto;
using TELNERIO.Common.TeamDef;
using TELNERIO.Common.GameLevelDef;
using UnityEngine;
using PKit;
using Data;
using GameLevelTemplate = Data.GameLevelTemplate;
using World;
using Game.UI;

// 组队挑战逻辑
namespace Game.GameLogic
{
    /// <summary>
    /// Singleton reached through Instance(); handlers and the listener are bound in the
    /// constructor, so they are registered when Instance() first creates the object.
    /// </summary>
    public class TeamGameLevelLogic : GameLevelDetailCore, ITeamGameLevelListener
    {
        /// <summary>
        /// Created lazily by the first Instance() call and kept for the rest of the run.
        /// </summary>
        static TeamGameLevelLogic instance_ = null;
        /// <summary>
        /// Template the dialog currently shows; set by OpenTeamGameLevelDialog and read by the
        /// refresh methods and the match and enter buttons.
        /// </summary>
        GameLevelTemplate teamCountLevelTemplate_;

        /// <summary>
        /// Null until the dialog is first opened, and null again once its dispose handler runs;
        /// IsActive depends on this.
        /// </summary>
        TeamGameLevelDialog dialog_;

        /// <summary>
        /// Level the player tried to enter while not in a team; OnCreateTeamSuccess consumes it and
        /// Clear discards it.
        /// </summary>
        GameLevelTemplate tempLevelTemplate_;

        /// <summary>
        /// Invitation values saved by OnNetNotifyInvite2EnterInstNormal and sent back by
        /// OnTransferDbgClick; a newer invitation overwrites them before the player answers an
        /// older prompt.
        /// </summary>
        ushort tempTransferMapID_;
        uint tempTransferInstID_;
        ushort tempTransferType_;

        public TeamGameLevelLogic()
        {
            MessageCenter.Instance().Register<SS2C_Common.ReplyEnterTeamInstNormal>(OnNetReplyEnterTeamInstNormal);
            MessageCenter.Instance().Register<SS2C_Common.NotifyTeamInstGLDataList>(OnNetNotifyTeamInstGLDataList);
            MessageCenter.Instance().Register<SS2C_Common.NotifyTeamInstGLDataChange>(OnNetNotifyTeamInstGLDataChange);
            MessageCenter.Instance().Register<SS2C_Team.NotifyInvite2EnterInstNormal>(OnNetNotifyInvite2EnterInstNormal);
            MessageCenter.Instance().Register<SS2C_Team.ReplyAutoTeamMatch>(OnNetReplyAutoTeamMatch);
            MessageCenter.Instance().Register<SS2C_Team.ReplyAnswerTeamWorldAD>(OnNetReplyAnswerTeamWorldAD);
            MessageCenter.Instance().Register<OS2C_Team.ReplyStopTeamMatch>(OnNetReplyStopTeamMatch);
            MessageCenter.Instance().Register<OS2C_Team.NotifyTeamMatchTarMapID>(OnNetNotifyTeamMatchTarMapID);
            MessageCenter.Instance().Register<OS2C_Team.NotifyTeamMatchResult>(OnNetNotifyTeamMatchResult);
            MessageCenter.Instance().Register<OS2C_Team.ReplyPublishTeamWorldAD>(OnNetReplyPublishTeamWorldAD);
            MessageCenter.Instance().Register<OS2C_Team.NotifyTeamWorldAD>(OnNetNotifyTeamWorldAD);
            MessageCenter.Instance().Register<OS2C_Team.NotifyNextTeamWorldADTime>(OnNetNotifyNextTeamWorldADTime);
            // Lets the manager call back into OnAddTeamGameLevelInst, OnUpdateTeamGameLevelInst,
            // OnTeamTargetChange and the other listener methods below.
            WorldSingleton<TeamGameLevelManager>.Instance().SetListener(this);
        }

        public static TeamGameLevelLogic Instance()
        {
            if (instance_ == null)
                instance_ = new TeamGameLevelLogic();

            return instance_;
        }

        /// <summary>
        /// Dropping the pending template stops a later OnCreateTeamSuccess from starting a level
        /// the player chose before the reset.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            tempLevelTemplate_ = null;
        }

        /// <summary>
        /// Shows one general message when any member failed, then one named message per non-null
        /// member, using the non-leader texts because isLeader is left false.
        /// </summary>
        void OnNetReplyEnterTeamInstNormal(SS2C_Common.ReplyEnterTeamInstNormal rsp)
        {
            if (rsp.unmatch_members.Count > 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2055);
            }

            foreach (var unMatchMember in rsp.unmatch_members)
            {
                if (unMatchMember == null)
                    continue;

                DealWithTeamPlayerErrorCode(unMatchMember.err_code, unMatchMember.member_id);
            }
        }

        /// <summary>
        /// Each non-null entry is handed to the manager one by one; the manager's listener
        /// callbacks then update the red point and dialog.
        /// </summary>
        void OnNetNotifyTeamInstGLDataList(SS2C_Common.NotifyTeamInstGLDataList ret)
        {
            foreach (TeamInstGLData teamInstGLData in ret.datum)
            {
                if (teamInstGLData == null)
                    continue;

                WorldSingleton<TeamGameLevelManager>.Instance().UpdateTeamGameLevelInst(teamInstGLData);
            }
        }

        /// <summary>
        /// Unlike the list handler, ret.data is passed on without a null check.
        /// </summary>
        void OnNetNotifyTeamInstGLDataChange(SS2C_Common.NotifyTeamInstGLDataChange ret)
        {
            WorldSingleton<TeamGameLevelManager>.Instance().UpdateTeamGameLevelInst(ret.data);
        }

        /// <summary>
        /// Saves the invitation first so the prompt's callback can send it later; the map name
        /// falls back to an empty string when no display entry exists.
        /// </summary>
        void OnNetNotifyInvite2EnterInstNormal(SS2C_Team.NotifyInvite2EnterInstNormal rsp)
        {
            tempTransferMapID_ = rsp.map_id;
            tempTransferInstID_ = rsp.map_inst_id;
            tempTransferType_ = rsp.transfer_type;

            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(tempTransferMapID_);
            string mapName = mapDisplay == null ? string.Empty : mapDisplay.LogicMapName;
            SystemInfoArgs tempSystemArgs1 = new SystemInfoArgs(1);
            tempSystemArgs1.SetValue(0, mapName);
            SystemInfoManager.Instance().ShowSystemInfo(2025, tempSystemArgs1, new Callback(OnTransferDbgClick));
        }

        /// <summary>
        /// Code 1 only logs; every other code is mapped with the leader texts.
        /// </summary>
        void OnNetReplyAutoTeamMatch(SS2C_Team.ReplyAutoTeamMatch rsp)
        {
            if (rsp.result_code == 1)
            {
                Module.Log.Info("你开启了组队匹配");
                return;
            }

            ProcessTeamMatchErrorCode(rsp.result_code, true);
        }

        /// <summary>
        /// Code 1 logs the cancel, code 2 shows a message, and any other code is logged as an
        /// error.
        /// </summary>
        void OnNetReplyStopTeamMatch(OS2C_Team.ReplyStopTeamMatch rsp)
        {
            if (rsp.err_code == 1)
            {
                Module.Log.Info("你取消了组队匹配");
            }
            else if (rsp.err_code == 2)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2024);
            }
            else
            {
                Module.Log.Error("GameLevelLogic.OnNetReplyStopTeamMatch() error code" + rsp.err_code);
            }
        }

        /// <summary>
        /// Code 1 is silent; other codes reuse the match error mapping with the leader texts.
        /// </summary>
        void OnNetReplyAnswerTeamWorldAD(SS2C_Team.ReplyAnswerTeamWorldAD rsp)
        {
            if (rsp.err_code == 1)
            {
                return;
            }
            else
            {
                ProcessTeamMatchErrorCode(rsp.err_code, true);
            }
        }

        void OnNetNotifyTeamMatchTarMapID(OS2C_Team.NotifyTeamMatchTarMapID ntf)
        {
            WorldSingleton<TeamDataManager>.Instance().SetTeamTarget(ntf.tar_map_id);
        }

        /// <summary>
        /// Full success stores the matched map as the team target; any unmatched member clears the
        /// target to 0 and shows a general message. Example: two unmatched members give the general
        /// message plus up to two named messages with leader texts.
        /// </summary>
        void OnNetNotifyTeamMatchResult(OS2C_Team.NotifyTeamMatchResult ntf)
        {
            if (ntf.unmatch_members.Count == 0)
            {
                WorldSingleton<TeamDataManager>.Instance().SetTeamTarget(ntf.tar_map_id);
            }
            else
            {
                WorldSingleton<TeamDataManager>.Instance().SetTeamTarget(0);
                SystemInfoManager.Instance().ShowSystemInfo(2054);
            }

            foreach (UnmatchTeamMember unMatchMember in ntf.unmatch_members)
            {
                if (unMatchMember == null)
                    continue;

                DealWithTeamPlayerErrorCode(unMatchMember.err_code, unMatchMember.member_id, true);
            }
        }

        /// <summary>
        /// Only code 15 reaches the player, and it uses the same message as the cooldown pre-check
        /// in OnClickTeamWorldADButton; every other code is logged.
        /// </summary>
        void OnNetReplyPublishTeamWorldAD(OS2C_Team.ReplyPublishTeamWorldAD rsp)
        {
            if (rsp.err_code == 15)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2052);
            }
            else
            {
                Module.Log.Error("GameLevelLogic.OnNetReplyPublishTeamWorldAD() error code" + rsp.err_code);
            }
        }

        /// <summary>
        /// Ads from role names the player has shielded never reach chat.
        /// </summary>
        void OnNetNotifyTeamWorldAD(OS2C_Team.NotifyTeamWorldAD ntf)
        {
            if (WorldSingleton<FriendDataManager>.Instance().IsShieldByRoleName(ntf.role_name))
                return;

            ChatLogic.Instance().AddChatInstOfTeamWorldAD(
                ntf.map_id,
                ntf.team_id,
                ntf.vip_level,
                ntf.role_name);
        }

        void OnNetNotifyNextTeamWorldADTime(OS2C_Team.NotifyNextTeamWorldADTime ntf)
        {
            // Stored value is what OnClickTeamWorldADButton compares against 0 before allowing
            // another publish.
            WorldSingleton<TeamGameLevelManager>.Instance().SetTeamWorldADCDTime(ntf.next_ad_time);
        }

        /// <summary>
        /// Each known code picks a leader or non-leader message. Code 6 has only a leader message,
        /// so non-leaders see nothing, and unknown codes are only logged at Info level.
        /// </summary>
        void ProcessTeamMatchErrorCode(ushort errorCode, bool isLeader = false)
        {
            switch (errorCode)
            {
                case 2:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2032);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2021);
                    break;
                case 11:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2030);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2027);
                    break;
                case 12:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2029);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2026);
                    break;
                case 13:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2031);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2002);
                    break;
                case 6:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2056);
                    break;
                default:
                    Module.Log.Info("GameLevelLogic.DealWithTeamErrorCode() error code" + errorCode);
                    break;
            }
        }

        /// <summary>
        /// The member's role name is the message argument, so an ID missing from team data is
        /// logged and shows nothing. Example: code 12 with isLeader false shows message 2022 naming
        /// that member.
        /// </summary>
        void DealWithTeamPlayerErrorCode(ushort errorCode, ulong roleID, bool isLeader = false)
        {
            TeamMember teamMember = WorldSingleton<TeamDataManager>.Instance().GetTeamMember(roleID);

            if (teamMember == null)
            {
                Module.Log.Error("GameLevelLogic.DealWithTeamPlayerErrorCode() can't find teamMember" + roleID);
                return;
            }

            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, teamMember.roleName);
            switch (errorCode)
            {
                case 11:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2034, args);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2023, args);
                    break;
                case 12:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2033, args);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2022, args);
                    break;
                case 13:
                    if (isLeader)
                        SystemInfoManager.Instance().ShowSystemInfo(2035, args);
                    else
                        SystemInfoManager.Instance().ShowSystemInfo(2024, args);
                    break;
                default:
                    Module.Log.Error("GameLevelLogic.DealWithTeamPlayerErrorCode() error code" + errorCode + "roleID" + roleID);
                    break;
            }
        }

        /// <summary>
        /// Reply arrives in OnNetReplyAutoTeamMatch.
        /// </summary>
        void RequestStartTeamMatch(ushort tarMapID)
        {
            TELNERIO.Proto.C2SS_Team.RequestAutoTeamMatch req = new TELNERIO.Proto.C2SS_Team.RequestAutoTeamMatch();
            req.map_id = tarMapID;

            CommManager.Instance().Send(req);
        }

        void SendPublishTeamWorldAD()
        {
            TELNERIO.Proto.C2OS_Team.RequestPublishTeamWorldAD req = new TELNERIO.Proto.C2OS_Team.RequestPublishTeamWorldAD();
            // VIP level is narrowed to a byte to fit the request field.
            req.vip_level = (byte)WorldSingleton<VIPDataManager>.Instance().GetVIPLevel();

            CommManager.Instance().Send(req);
        }

        void SendStopTeamMatch()
        {
            CommManager.Instance().Send(new TELNERIO.Proto.C2OS_Team.RequestStopTeamMatch());
        }

        private void RequestAnswerTeamWorldAD(ushort mapID, ushort teamID)
        {
            TELNERIO.Proto.C2SS_Team.RequestAnswerTeamWorldAD req = new TELNERIO.Proto.C2SS_Team.RequestAnswerTeamWorldAD();
            req.map_id = mapID;
            req.team_id = teamID;

            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Called only from OnTransferDbgClick with the stored invitation values.
        /// </summary>
        private void RequestEnterInstNormal(ushort mapID, uint instID, ushort transferType)
        {
            TELNERIO.Proto.C2SS_Common.RequestEnterInstNormal req = new TELNERIO.Proto.C2SS_Common.RequestEnterInstNormal();
            req.map_id = mapID;
            req.map_inst_id = instID;
            req.transfer_type = transferType;

            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Reply arrives in OnNetReplyEnterTeamInstNormal.
        /// </summary>
        public void RequestEnterTeamInstNormal(ushort mapID)
        {
            TELNERIO.Proto.C2WS_Common.RequestEnterTeamInstNormal req = new TELNERIO.Proto.C2WS_Common.RequestEnterTeamInstNormal();
            req.map_id = mapID;

            CommManager.Instance().Send(req);
        }

        /// <summary>
        /// Listener callback; the tab red point is always updated, but the remaining count is
        /// refreshed only while the dialog is shown.
        /// </summary>
        public void OnAddTeamGameLevelInst(TeamGameLevelInst inst)
        {
            GameLevelLogic.Instance().UpdateTabRedPoint(1);

            if (IsActive())
            {
                OnChangeJoinableCount();
            }
        }

        public void OnUpdateTeamGameLevelInst(TeamGameLevelInst inst)
        {
            GameLevelLogic.Instance().UpdateTabRedPoint(1);

            if (IsActive())
            {
                OnChangeJoinableCount();
            }
        }

        /// <summary>
        /// Cooldown listener callbacks have no behaviour in this class.
        /// </summary>
        public void OnCDTimeChange()
        {
        }

        public void OnCDTimeEnd()
        {
        }

        /// <summary>
        /// Only non-leaders are told. A zero old target names the new map with message 2038,
        /// otherwise the old map is named with 2057. Example: 0 to 5 shows 2038 for map 5, and 5 to
        /// 0 shows 2057 for map 5.
        /// </summary>
        public void OnTeamTargetChange(ushort oldTarget, ushort newTarget)
        {
            if (!WorldSingleton<TeamDataManager>.Instance().IsLeader())
            {
                ushort mapID = oldTarget == 0 ? newTarget : oldTarget;
                int systemInfoID = oldTarget == 0 ? 2038 : 2057;
                MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay(mapID);
                string mapName = mapDisplay == null ? string.Empty : mapDisplay.LogicMapName;
                SystemInfoArgs tempSystemArgs1 = new SystemInfoArgs(1);
                tempSystemArgs1.SetValue(0, mapName);
                SystemInfoManager.Instance().ShowSystemInfo(systemInfoID, tempSystemArgs1);
            }

            if (IsActive())
            {
                OnChangeTeamMatchState();
            }
        }

        /// <summary>
        /// Only a leader whose team has a target is prompted; accepting runs OnEnterTeamInstNormal.
        /// </summary>
        public void OnTeamFull()
        {
            if (WorldSingleton<TeamDataManager>.Instance().HasTeamTarget() && WorldSingleton<TeamDataManager>.Instance().IsLeader())
            {
                SystemInfoManager.Instance().ShowSystemInfo(2036, new Callback(OnEnterTeamInstNormal));
            }
        }

        public void OnRoleLevelChange()
        {
            if (IsActive())
            {
                OnChangeOpenCondition();
            }
        }

        /// <summary>
        /// Uses the team target as the map and looks up a type 2 template for it; a zero target or
        /// a missing template ends quietly.
        /// </summary>
        void OnEnterTeamInstNormal()
        {
            ushort mapID = WorldSingleton<TeamDataManager>.Instance().GetTeamTarget();

            if (mapID == 0)
                return;

            GameLevelTemplate levelTemplate = GameLevelTemplateData.Instance().GetGameLevelTemplate(2, mapID);

            if (levelTemplate == null)
                return;

            DirectStartTeamGameLevel(levelTemplate);
        }

        /// <summary>
        /// The template is stored before the dialog exists so the open handler can render it. The
        /// dialog is created once and reused, so its handlers are subscribed only once.
        /// </summary>
        public void OpenTeamGameLevelDialog(GameLevelTemplate levelTemplate)
        {
            teamCountLevelTemplate_ = levelTemplate;

            if (dialog_ == null)
            {
                dialog_ = UIAssets.CreateDialog<TeamGameLevelDialog>("GameLevelPanel.dat", "TeamGameLevelDialog");
                if (dialog_ == null)
                    return;

                AddDialog(dialog_);
                SetBaseDialog(dialog_);
                dialog_.openDialogHandle += OnTeamGameLevelDialogOpened;
                dialog_.disposeHandle += OnTeamGameLevelDialogClosed;
            }
            dialog_.Show();
        }

        void OnTeamGameLevelDialogOpened()
        {
            GUIDialogManager.Instance().AddDialog(dialog_);

            OnActiveTeamTab();
        }

        /// <summary>
        /// Clearing the reference makes the next open create a new dialog and subscribe again.
        /// </summary>
        void OnTeamGameLevelDialogClosed()
        {
            dialog_ = null;
        }

        bool IsActive()
        {
            if (dialog_ != null && dialog_.IsShow())
                return true;

            return false;
        }

        /// <summary>
        /// Full redraw: clear the dialog, fill base info and player count, then the open condition,
        /// remaining count and match state.
        /// </summary>
        void OnActiveTeamTab()
        {
            if (!IsActive())
                return;

            dialog_.Clear();

            UpdateBaseInfo(teamCountLevelTemplate_);

            dialog_.SetPlayerCount(string.Format(GlobalStringData.TEAM_PLAYER_COUNT, GlobalValueData.MAX_TEAM_MEMBER_COUNT));

            OnChangeOpenCondition();

            OnChangeJoinableCount();

            OnChangeTeamMatchState();
        }

        /// <summary>
        /// Example: ReqLevel 30 with the main player at level 25 colours the condition text red; at
        /// 30 or above it stays plain.
        /// </summary>
        void OnChangeOpenCondition()
        {
            if (IsActive() && teamCountLevelTemplate_ != null)
            {
                string conditionLabelForLevel = string.Format(GlobalStringData.OPEN_CONDITION_OF_LEVEL, RoleDataLogic.GetLevelText(teamCountLevelTemplate_.ReqLevel));

                if (World.AoI.MainPlayer.Instance().GetLevel() < teamCountLevelTemplate_.ReqLevel)
                    conditionLabelForLevel = GlobalStringData.FormatColorText(conditionLabelForLevel, GlobalStringData.COLOR_RED);

                dialog_.SetOpenCondition(conditionLabelForLevel);
            }
        }

        void OnChangeJoinableCount()
        {
            if (teamCountLevelTemplate_ == null)
                return;

            // Remaining count is looked up by the template's MapID.
            int remainCount = WorldSingleton<TeamGameLevelManager>.Instance().GetRemainCount(teamCountLevelTemplate_.MapID);

            dialog_.SetRemainCount(string.Format("{0}", remainCount));
        }
        /// <summary>
        /// 显示自动匹配开关信息
        /// </summary>
        void OnChangeTeamMatchState()
        {
            // Having a team target is treated as being in matching.
            bool isMatching = WorldSingleton<TeamDataManager>.Instance().HasTeamTarget();
            dialog_.SetMatchingVisible(isMatching);
            dialog_.SetMatchLabel(isMatching ? GlobalStringData.TEAM_STOP_MATCH : GlobalStringData.TEAM_MATCH);
        }
        /// <summary>
        /// 点击匹配按钮
        /// </summary>
        public void OnClickedTeamMatchButton()
        {
            // Acts as a toggle: an existing target stops matching, otherwise matching starts.
            if (teamCountLevelTemplate_ == null)
                return;

            if (WorldSingleton<TeamDataManager>.Instance().HasTeamTarget())
                OnClickedTeamStopMatchButton();
            else
                OnClickedTeamStartMatchButton();
        }
        /// <summary>
        /// 战斗-队伍-挑战-匹配
        /// </summary>
        void OnClickedTeamStartMatchButton()
        {
            // Checks apply only inside a team. A non-leader gets 2032 and a full team gets 2056,
            // the same messages as leader codes 2 and 6 in ProcessTeamMatchErrorCode. Without a
            // team the request goes straight out.
            if (DebugLogic.Instance().GetClientPreCheck() && WorldSingleton<TeamDataManager>.Instance().HasTeam())
            {
                if (WorldSingleton<TeamDataManager>.Instance().IsLeader() == false)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2032);

                    return;
                }

                if (WorldSingleton<TeamDataManager>.Instance().IsTeamFull())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2056);

                    return;
                }
            }

            RequestStartTeamMatch(teamCountLevelTemplate_.MapID);
        }
        /// <summary>
        /// 战斗-队伍-挑战-停止匹配
        /// </summary>
        void OnClickedTeamStopMatchButton()
        {
            // Only a non-leader inside a team is blocked; the stop request is sent in every other
            // case.
            if (DebugLogic.Instance().GetClientPreCheck() && WorldSingleton<TeamDataManager>.Instance().HasTeam() && WorldSingleton<TeamDataManager>.Instance().IsLeader() == false)
            {
                SystemInfoManager.Instance().ShowSystemInfo(2032);

                return;
            }

            SendStopTeamMatch();
        }
        /// <summary>
        /// 点击进入组队副本
        /// </summary>
        public void OnClickedTeamEnterButton()
        {
            // A null template is handled by DirectStartTeamGameLevel, which returns.
            DirectStartTeamGameLevel(teamCountLevelTemplate_);
        }
        /// <summary>
        /// 创建队伍成功回调
        /// </summary>
        public void OnCreateTeamSuccess()
        {
            // Resumes an entry that DirectStartTeamGameLevel deferred while the team was being
            // created, then clears it so another success does not enter again.
            if (tempLevelTemplate_ != null)
            {
                DirectStartTeamGameLevel(tempLevelTemplate_);
                tempLevelTemplate_ = null;
            }
        }

        /// <summary>
        /// With pre-checks on: if the minimum is above 1, the team must reach it (example: minimum
        /// 3 with 2 members shows 2063 and stops). Otherwise a player with no team has the template
        /// saved and a team requested, and OnCreateTeamSuccess resumes later. Open conditions come
        /// last, and only then are the request and statistics (type 1, MapID) sent.
        /// </summary>
        void DirectStartTeamGameLevel(GameLevelTemplate levelTemplate)
        {
            if (levelTemplate == null)
                return;

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (GlobalValueData.GAMELEVEL_TEAM_MIN_MEMBER > 1)
                {
                    if (WorldSingleton<TeamDataManager>.Instance().GetTeamMemberCount() < GlobalValueData.GAMELEVEL_TEAM_MIN_MEMBER)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(2063);
                        return;
                    }
                }
                else
                {
                    if (!WorldSingleton<TeamDataManager>.Instance().HasTeam())
                    {
                        tempLevelTemplate_ = levelTemplate;
                        TeamLogic.Instance().RequestCreateTeam();
                        return;
                    }
                }

                if (!CheckOpenCondition(levelTemplate))
                    return;
            }

            RequestEnterTeamInstNormal(levelTemplate.MapID);

            AoILogic.Instance().GetStatisticsLevelData().StartLevel(1, levelTemplate.MapID);
        }

        public void OnClickTeamWorldADButton()
        {
            // Pre-check order: a running publish cooldown blocks first, then a full team.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (WorldSingleton<TeamGameLevelManager>.Instance().GetTeamWorldADCDTime() > 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2052);
                    return;
                }
                if (WorldSingleton<TeamDataManager>.Instance().IsTeamFull())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(2053);
                    return;
                }
            }

            SendPublishTeamWorldAD();
        }

        public void OnClickTeamWorldADLink(ushort mapID, ushort teamID)
        {
            // Link from a chat ad; with pre-checks on, a missing type 2 template or failed open
            // condition stops the answer.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                GameLevelTemplate gameLevelTemplate = GameLevelTemplateData.Instance().GetGameLevelTemplate(2, mapID);
                if (gameLevelTemplate == null)
                    return;

                if (!CheckOpenCondition(gameLevelTemplate))
                    return;
            }

            RequestAnswerTeamWorldAD(mapID, teamID);
        }

        /// <summary>
        /// Callback of the invitation prompt, sending the values saved when the invitation arrived.
        /// </summary>
        void OnTransferDbgClick()
        {
            RequestEnterInstNormal(tempTransferMapID_, tempTransferInstID_, tempTransferType_);
        }

        /// <summary>
        /// Checks level, required quest, then transfer condition type 2, and returns false at the
        /// first failure. showSystemInfo silences the first two messages and is passed to the
        /// transfer check; every caller here uses the default true.
        /// </summary>
        bool CheckOpenCondition(GameLevelTemplate tempGLTemplate, bool showSystemInfo = true)
        {
            if (tempGLTemplate == null)
                return false;

            if (World.AoI.MainPlayer.Instance().GetLevel() < tempGLTemplate.ReqLevel)
            {
                if (showSystemInfo)
                    SystemInfoManager.Instance().ShowSystemInfo(2027);

                return false;
            }

            if (!GameLevelLogic.Instance().IsFinishReqQuest(tempGLTemplate))
            {
                if (showSystemInfo)
                    SystemInfoManager.Instance().ShowSystemInfo(2026);

                return false;
            }

            if (!MapLogic.Instance().CheckTransferCondition(2, showSystemInfo))
                return false;

            return true;
        }
    }
}
