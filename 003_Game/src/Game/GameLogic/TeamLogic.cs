/*
 * Keeps the client's team state and team screens in step with the server, acting as a lazily
 * created singleton. Its constructor attaches it to TeamDataManager as the data listener and
 * registers handlers for team and loot messages. Most handlers write into TeamDataManager, which
 * then calls back into the ITeamDataListener methods here to refresh the member widget, map
 * points, head-up names and the open team dialog. Outgoing requests either go straight to
 * CommManager or go through a confirmation dialog first. A field keeps the target role between a
 * request and its confirm callback.
 */
using System.Collections.Generic;
using UnityEngine;
using TELNERIO.Proto;
using World;
using World.AoI;
using AoI = World.AoI;
using Game.UI;
using PKit;
using Module;
using VFS;
using Data;
using Engine;

namespace Game.GameLogic
{
public class TeamLogic : LogicBase, ITeamDataListener
{
    /// <summary>
    /// Seconds between member position pushes in Update; with 60 frames a second of 0.016 each, a
    /// push happens about every 13 frames.
    /// </summary>
    private const float INFO_REFRESH_INTERVAL = 0.2f;
	// 同步类型
	private const int TEAM_SYNC_PLAYER = 0;		// 同步所有玩家
	private const int TEAM_SYNC_MAP = 1;		// 同步地图
	private const int TEAM_SYNC_POSITION = 2;	// 同步位置
	private const int TEAM_SYNC_NONE = 3;		// 不同步

    private static TeamLogic instance = null;
    private bool bNeedSyncPos;
	/// <summary>
	/// Countdown for the position push; starting at 0 makes the first Update after construction
	/// push at once.
	/// </summary>
	private float mSyncCounter = 0;
    /// <summary>
    /// Role picked by RequestSetLeader or RequestKickMember and read back by the matching confirm
    /// callback; both share it, so it holds whichever request ran last.
    /// </summary>
    private ulong modifyRoleID;          // 要修改的队员
    private QuestTraceDialog scheduleDialog;
    private TeamMemberPage memberWidget;
    private TeamDialog mTeamDialog;      // 队伍面板对话框

    /// <summary>
    /// Array order is the tab order used by OnTriggerTeamPage: index 0 team info, 1 nearby players,
    /// 2 nearby teams.
    /// </summary>
    private TeamCoreBase[] allCore = new TeamCoreBase[3];
    private TeamInfoLogic teamLogic;
    private TeamAoIPlayerLogic aoiPlayerLogic;
    private TeamNearbyTeamLogic nearbyTeamLogic;
    /// <summary>
    /// Core whose page is shown in the team dialog; it stays set after the dialog closes, so
    /// reopening returns to the same page.
    /// </summary>
    private TeamCoreBase mCurTeamCore;   // 当前显示的核心部分

    /// <summary>
    /// Registers the listener before any handler, so manager callbacks made while handling the
    /// first message already reach this object.
    /// </summary>
    public TeamLogic()
    {
        TeamDataManager.Instance().SetListener(this);

        allCore[0] = teamLogic = new TeamInfoLogic();
        allCore[1] = aoiPlayerLogic = new TeamAoIPlayerLogic();
        allCore[2] = nearbyTeamLogic = new TeamNearbyTeamLogic();

        // 获取队伍信息
        MessageCenter.Instance().Register<OS2C_Team.NotifyTeamInfo>(OnNetNotifyTeamInfo);
        // 队员信息变更
        MessageCenter.Instance().Register<OS2C_Team.NotifyTeamMateDataChange>(OnNetTeamMemberDataChange_OS2C);
        // 解散队伍
        MessageCenter.Instance().Register<OS2C_Team.NotifyTeamDismiss>(OnNetNotifyTeamDismiss);
        // 操作错误
        MessageCenter.Instance().Register<OS2C_Team.ReplyTeamOperationFailure>(OnNetReplyTeamOperationFailure);
        // 离开队伍
        MessageCenter.Instance().Register<OS2C_Team.NotifyTeamQuit>(OnNetNotifyTeamQuit);
        // 转让队长
        MessageCenter.Instance().Register<OS2C_Team.NotifyTeamTransferLeader>(OnNetNotifyTeamTransferLeader);
        // 通知场景队员信息
        MessageCenter.Instance().Register<SS2C_Team.NotifySceneTeamMatesInfo>(OnNetNotifySceneTeamMatesInfo);
        // 队员属性变更
        MessageCenter.Instance().Register<SS2C_Team.NotifyTeamMateDataChange>(OnNetTeamMemberDataChange_SS2C);
        // 反馈aoi范围的队伍列表
        MessageCenter.Instance().Register<SS2C_Team.ReplyAOITeamList>(OnNetReplyAOITeamList);
        // 通知新队员信息
        MessageCenter.Instance().Register<SS2C_Team.NotifyTeamMate>(OnNetNotifyTeamMate);
        // 反馈aoi范围的玩家信息
        MessageCenter.Instance().Register<SS2C_Team.ReplyAOIPlayerDataList>(OnNetReplyAOIPlayerDataList);
        // 反馈投骰子结果
        MessageCenter.Instance().Register<SS2C_Loot.NotifyRollResult>(OnNetNotifyRollResult);
    }

    /// <summary>
    /// Created on first call; the constructor's registrations make every handler live from that
    /// point, so nothing is received before the first Instance call.
    /// </summary>
    public static TeamLogic Instance()
    {
        if (instance == null)
        {
            instance = new TeamLogic();
        }

        return instance;
    }

    /// <summary>
    /// Clears the team data and nearby-team managers along with the base state; the cores and the
    /// cached dialog reference are left as they are.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        TeamDataManager.Instance().Clear();
        NearbyTeamManager.Instance().Clear();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        // Counts down by frame time and, once below zero, resets to the interval rather than
        // adding it, so a long frame does not cause catch-up pushes.
        mSyncCounter -= deltaTime;
        if (mSyncCounter < 0)
        {
			mSyncCounter = INFO_REFRESH_INTERVAL;

            // Positions are pushed only while in a team, and only for AoI objects that both report
            // IsCostar and cast to Costar.
            if (TeamDataManager.Instance().HasTeam())
            {
                Dictionary<ulong, AoI.AoIObject> objects = AoIObjectManager.Instance().AoIObjects;
                foreach (KeyValuePair<ulong, AoI.AoIObject> kvp in objects)
                {
                    AoI.AoIObject obj = kvp.Value;
                    if (obj == null)
                        continue;

                    if (!obj.IsCostar())
                        continue;

                    AoI.Costar costar = obj as AoI.Costar;
                    if (costar == null)
                        continue;

                    // World x and z are cast to int, which truncates toward zero: 12.7 becomes 12
                    // and -3.6 becomes -3. Height (y) is not sent.
                    TeamDataManager.Instance().UpdateTeamMemberPos(costar.GetRoleID(), (int)costar.GetLocationEx().pos.x, (int)costar.GetLocationEx().pos.z);
                }
            }
        }
    }

    #region 网络消息处理

    /// 反馈aoi范围的玩家信息
    private void OnNetReplyAOIPlayerDataList(SS2C_Team.ReplyAOIPlayerDataList msg)
    {
        // Each entry is looked up by its aoi_id, and only a player that is a Costar receives the
        // combat value; entries for players no longer in view are skipped without any log.
        foreach (TELNERIO.Common.TeamDef.AOIPlayerData data in msg.players)
        {
            Player player = AoIObjectManager.Instance().GetPlayerObject(data.aoi_id);
            if (player == null)
                continue;

            if (!player.IsCostar())
                continue;

            AoI.Costar costar = player as AoI.Costar;
            if (costar == null)
                continue;

            costar.SetCombatValue(data.combat_value);
        }
    }

    /// 反馈aoi范围的队伍列表
    private void OnNetReplyAOITeamList(SS2C_Team.ReplyAOITeamList msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifyTeamInfo no mainplayer!!!");
            return;
        }

        // The list is added on top of what NearbyTeamManager already holds; RequestNearbyTeamList
        // empties it before sending, so a reply normally fills a fresh list.
        foreach (TELNERIO.Common.TeamDef.AOITeamData team in msg.aoi_team_list)
        {
            // 跳过自己所在的队伍
            if (TeamDataManager.Instance().HasTeam() && TeamDataManager.Instance().GetTeamID() == team.team_id)
                continue;

            NearbyTeamManager.Instance().AddNearbyTeam(team);
        }
    }

    /// 获取队伍信息
    private void OnNetNotifyTeamInfo(OS2C_Team.NotifyTeamInfo msg)
    {
        // When the incoming team ID differs from the stored one, LeaveTeam runs before the new ID
        // is written, so it acts on the old team. A matching ID skips it, and the members are then
        // added over the current data.
        if (msg.team_id != TeamDataManager.Instance().GetTeamID())
        {
            TeamDataManager.Instance().LeaveTeam();
        }

        TeamDataManager.Instance().SetTeamID(msg.team_id);
        TeamDataManager.Instance().SetLeaderID(msg.leader_role_id);
        // Order matters here: the team ID and leader are set before self and the members are
        // added, so the add callbacks can compare against the new leader.
        TeamDataManager.Instance().AddSelfToTeam();

        foreach (TELNERIO.Common.TeamDef.TeamMemberProfile profile in msg.team_members)
        {
            TeamDataManager.Instance().AddTeamMember(profile);
        }

        // Only status 4 shows a notice and switches the quest trace dialog to its team page, and
        // it does so only outside a gold boss scene. Status 6 is only logged. Any other value is
        // logged as an error, but the team data above is kept.
        switch (msg.member_status)
        {
            case 4:
                if (TeamDataManager.Instance().IsLeader())
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8102);
                }
                else
                {
                    SystemInfoManager.Instance().ShowSystemInfo(8108);
                }

                if (!GoldBossLogic.Instance().IsCurSceneGoldBoss())
                {
                    ShowTeamSchedulePage();
                    if (IsShowTeamInfo())
                    {
                        teamLogic.UpdateRefreshButtonText();
                    }
                }
                break;
            case 6:
                Log.Info("TeamLogic.OnNetNotifyTeamInfo online");
                break;
            default:
                Log.Error("TeamLogic.OnNetNotifyTeamInfo unknown status:" + msg.member_status);
                break;
        }
    }

    /// 反馈投骰子结果
    private void OnNetNotifyRollResult(SS2C_Loot.NotifyRollResult msg)
    {
        // Returns quietly when the item template is missing. When the winner is not a known
        // member, it logs and shows nothing.
        ItemTemplate itemTempl = ItemTemplateData.Instance().GetItemTemplate(msg.item_template_id, true);
        if (itemTempl == null)
            return;

        TeamMember member = TeamDataManager.Instance().GetTeamMember(msg.winner_roll_result.role_id, true);
        if (member == null)
        {
            Log.Error("TeamLogic.OnNetNotifyRollResult can't find the member:" + msg.winner_roll_result.role_id);
            return;
        }

        // The item name is coloured by using its Quality as an index into ITEM_QUALITY_COLOR, and
        // the three arguments fill notice 8113 in order: winner name, roll value, item name.
        string itemName = GlobalStringData.FormatColorText(itemTempl.Name, GlobalStringData.ITEM_QUALITY_COLOR[(int)itemTempl.Quality]);
        SystemInfoArgs info = new SystemInfoArgs(3);
        info.SetValue(0, member.roleName);
        info.SetValue(1, msg.winner_roll_result.roll_value);
        info.SetValue(2, itemName);
        SystemInfoManager.Instance().ShowSystemInfo(8113, info);
    }

    /// 任务追踪界面切换到队伍页
    private void ShowTeamSchedulePage()
    {
        if (scheduleDialog != null)
        {
            // Page index 1 of the quest trace dialog is the team page; nothing happens if no
            // dialog was set through SetQuestTraceDialog.
            scheduleDialog.SetCurSelPage(1);
        }
    }

    private void OnNetTeamMemberDataChange_SS2C(SS2C_Team.NotifyTeamMateDataChange msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetTeamMemberDataChange_SS2C no mainplayer!!!");
            return;
        }

        HandleTeamMemberDataChange(msg.role_id, msg.change_datum);
    }

    private void OnNetTeamMemberDataChange_OS2C(OS2C_Team.NotifyTeamMateDataChange msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetTeamMemberDataChange_OS2C no mainplayer!!!");
            return;
        }

        HandleTeamMemberDataChange(msg.role_id, msg.change_datum);
    }

    /// 处理队员数值变更，队员在AoI内时大部分数值由场景同步
    private void HandleTeamMemberDataChange(ulong roleID, List<TELNERIO.Common.TeamDef.TeamMemberDataChange> changes)
    {
        // When the role is not in the team, the whole change list is dropped and logged.
        TeamMember member = TeamDataManager.Instance().GetTeamMember(roleID, true);
        if (member == null)
        {
            Log.Error("TeamLogic.HandleTeamMemberDataChange can't find the member:" + roleID);
            return;
        }

        // The member counts as in AoI when AoIObjectManager holds a player with that role ID.
        bool inAoI = AoIObjectManager.Instance().GetPlayerByRoleID(roleID) != null;

        foreach (TELNERIO.Common.TeamDef.TeamMemberDataChange change in changes)
        {
            // For a member in AoI, only change types 11 and 16 are applied and the rest are
            // skipped, because the scene syncs them. For example, changes [2, 11] apply only 11
            // while in AoI and both when out of AoI.
            if (change.change_type != 11 && change.change_type != 16 && inAoI)
                continue;

            member.UpdateData(change.change_type, change.value, change.other_info);
        }

        // The invite button is shown only while more than one member is online, and the count is
        // checked again after every change batch.
        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// 解散队伍
    private void OnNetNotifyTeamDismiss(OS2C_Team.NotifyTeamDismiss msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifyTeamDismiss no mainplayer!!!");
            return;
        }

        TeamDataManager.Instance().LeaveTeam();
    }

    /// 操作错误
    private void OnNetReplyTeamOperationFailure(OS2C_Team.ReplyTeamOperationFailure msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetReplyTeamOperationFailure no mainplayer!!!");
            return;
        }

        switch (msg.err_code)
        {
            case 1:
                break;
            case 2:
                SystemInfoManager.Instance().ShowSystemInfo(8103);
                break;
            case 3:
                SystemInfoManager.Instance().ShowSystemInfo(8104);
                break;
            case 4:
                SystemInfoManager.Instance().ShowSystemInfo(8112);
                break;
            default:
                Log.Error("TeamLogic.OnNetReplyTeamOperationFailure unhandle code:" + msg.err_code);
                break;
        }
    }

    /// 离开队伍
    private void OnNetNotifyTeamQuit(OS2C_Team.NotifyTeamQuit msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifyTeamQuit no mainplayer!!!");
            return;
        }

        // The main player's own removal leaves the whole team; another member's removal removes
        // only that entry.
        if (msg.role_id == MainPlayer.Instance().GetRoleID())
        {
            switch (msg.reason)
            {
                case 2:
                    // Reason 2 names the current leader in the notice; when the leader cannot be
                    // found, no notice is shown but the team is still left.
                    TeamMember leader = TeamDataManager.Instance().GetTeamMember(TeamDataManager.Instance().GetLeaderID(), true);
                    if (leader != null)
                    {
                        SystemInfoArgs info = new SystemInfoArgs(1);
                        info.SetValue(0, leader.roleName);
                        SystemInfoManager.Instance().ShowSystemInfo(8116, info);
                    }
                    break;
                case 1:
                    SystemInfoManager.Instance().ShowSystemInfo(8118);
                    break;
            }

            TeamDataManager.Instance().LeaveTeam();
        }
        else
        {
            // The notice is built while the member is still stored, since RemoveTeamMember runs
            // afterwards; an unknown role is logged but removal is still attempted.
            TeamMember member = TeamDataManager.Instance().GetTeamMember(msg.role_id, true);
            if (member != null)
            {
                switch (msg.reason)
                {
                    case 1:
                        SystemInfoArgs quitInfo = new SystemInfoArgs(1);
                        quitInfo.SetValue(0, member.roleName);
                        SystemInfoManager.Instance().ShowSystemInfo(8117, quitInfo);
                        break;
                    case 2:
                        TeamMember leader = TeamDataManager.Instance().GetTeamMember(TeamDataManager.Instance().GetLeaderID(), true);
                        if (leader != null)
                        {
                            SystemInfoArgs kickInfo = new SystemInfoArgs(2);
                            kickInfo.SetValue(0, member.roleName);
                            kickInfo.SetValue(1, leader.roleName);
                            SystemInfoManager.Instance().ShowSystemInfo(8115, kickInfo);
                        }
                        break;
                }
            }
            else
            {
                Log.Error("TeamLogic.OnNetNotifyTeamQuit can't find the teammember:" + msg.role_id);
            }

            TeamDataManager.Instance().RemoveTeamMember(msg.role_id);
        }
    }

    /// 转让队长
    private void OnNetNotifyTeamTransferLeader(OS2C_Team.NotifyTeamTransferLeader msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifyTeamTransferLeader no mainplayer!!!");
            return;
        }

        TeamDataManager.Instance().SetLeaderID(msg.role_id);
    }

    /// 通知场景队员信息
    private void OnNetNotifySceneTeamMatesInfo(SS2C_Team.NotifySceneTeamMatesInfo msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifySceneTeamMatesInfo no mainplayer!!!");
            return;
        }

        // Roles already in the team are added or updated straight away; other roles go to the
        // manager's cache through AddTeamMemberCacheData.
        foreach (TELNERIO.Common.TeamDef.TeamMemberData data in msg.team_mates)
        {
            if (TeamDataManager.Instance().IsTeamMember(data.role_id))
            {
                TeamDataManager.Instance().AddTeamMember(data);
            }
            else
            {
                TeamDataManager.Instance().AddTeamMemberCacheData(data);
            }
        }
    }

    /// 通知新队员信息
    private void OnNetNotifyTeamMate(SS2C_Team.NotifyTeamMate msg)
    {
        if (!MainPlayer.isValid)
        {
            Log.Error("TeamLogic.OnNetNotifyTeamMate no mainplayer!!!");
            return;
        }

        // Statuses 4, 6 and 8 all add the mate, but only 4 shows the joined notice; any other
        // status ignores the message.
        switch (msg.member_status)
        {
            case 4:
                TeamDataManager.Instance().AddTeamMember(msg.team_mate);
                SystemInfoArgs info = new SystemInfoArgs(1);
                info.SetValue(0, msg.team_mate.name);
                SystemInfoManager.Instance().ShowSystemInfo(8110, info);
                break;
            case 6:
                TeamDataManager.Instance().AddTeamMember(msg.team_mate);
                break;
            case 8:
                TeamDataManager.Instance().AddTeamMember(msg.team_mate);
                break;
        }
    }

    #endregion

    /// 请求退出队伍
    public void RequestExitTeam()
    {
        // The quit request is sent only from the confirmation callback, so closing the dialog
        // sends nothing.
        SystemInfoManager.Instance().ShowSystemInfo(8119, OnExitTeamConfirm);
    }

    private void OnExitTeamConfirm()
    {
        // 发送退出队伍请求
        C2OS_Team.RequestQuitTeam request = new C2OS_Team.RequestQuitTeam();
        CommManager.Instance().Send(request);
    }

	/// 请求附近的玩家列表
	public void RequestAoIPlayerList() 
	{
		// 发送附近玩家列表请求
		C2SS_Team.RequestAOIPlayerDataList request = new C2SS_Team.RequestAOIPlayerDataList();
		CommManager.Instance().Send(request);
	}

    /// 请求附近的队伍列表
    public void RequestNearbyTeamList()
    {
        // Empties the current nearby list before the request, so OnNetReplyAOITeamList fills it
        // from scratch.
        NearbyTeamManager.Instance().RemoveAllNearbyTeam();

        // 发送附近队伍列表请求
        C2SS_Team.RequestAOITeamList request = new C2SS_Team.RequestAOITeamList();
        CommManager.Instance().Send(request);

    }

    /// 设置为队长
    public void RequestSetLeader(ulong roleID)
    {
        // 预检一下相关权限
        if (DebugLogic.Instance().GetClientPreCheck())
        {
            if (!TeamDataManager.Instance().IsLeader())
            {
                SystemInfoManager.Instance().ShowSystemInfo(8103);
                return;
            }
        }

        // A role that is not in the team is ignored without a message, and no dialog opens.
        TeamMember member = TeamDataManager.Instance().GetTeamMember(roleID, true);
        if (member == null)
            return;

        modifyRoleID = roleID;
        SystemInfoArgs info = new SystemInfoArgs(1);
        info.SetValue(0, member.roleName);
        SystemInfoManager.Instance().ShowSystemInfo(8121, info, OnSetLeaderConfirm);
    }

    private void OnSetLeaderConfirm()
    {
        C2OS_Team.RequestAppointTeamLeader request = new C2OS_Team.RequestAppointTeamLeader();
        // Sends the role stored by RequestSetLeader; a later RequestKickMember between the two
        // would change it.
        request.role_id = modifyRoleID;

        CommManager.Instance().Send(request);
    }

    /// 请求创建队伍
    public void RequestCreateTeam()
    {
        C2OS_Team.RequestBuildTeam request = new C2OS_Team.RequestBuildTeam();
        CommManager.Instance().Send(request);
    }

    /// 踢出队员 （担心以后有其他的接口调用，所以请不要直接使用C2OS_Team.RequestKickOffTeam）
    public void RequestKickMember(ulong roleID)
    {
        // 预检一下相关权限
        if (DebugLogic.Instance().GetClientPreCheck())
        {
            if (!TeamDataManager.Instance().IsLeader())
            {
                SystemInfoManager.Instance().ShowSystemInfo(8103);
                return;
            }
        }
        TeamMember member = TeamDataManager.Instance().GetTeamMember(roleID, true);
        if (member == null)
            return;

        // A member whose map has no template cannot be kicked and gets no message; a member inside
        // a team game level gets notice 8125 instead of the confirm dialog.
        MapLogicTemplate logicTempl = MapLogicData.Instance().GetMapTemplate(member.mapID);
        if (logicTempl == null)
        {
            return;
        }
        if (logicTempl.IsTeamGameLevel())
        {
            SystemInfoManager.Instance().ShowSystemInfo(8125);
            return;
        }
        this.modifyRoleID = roleID;
        SystemInfoArgs info = new SystemInfoArgs(1);
        info.SetValue(0, member.roleName);
        SystemInfoManager.Instance().ShowSystemInfo(8114, info, OnKickMemberConfirm);
    }

    private void OnKickMemberConfirm()
    {
        C2OS_Team.RequestKickOffTeam request = new C2OS_Team.RequestKickOffTeam();
        request.role_id = modifyRoleID;

        CommManager.Instance().Send(request);
    }

    public void OnPlayerLeaveAoI(ulong roleID)
    {
        // Passes AoI exits on to the team data, which keeps the member but stops scene-driven
        // updates for them.
        TeamDataManager.Instance().LeaveAoI(roleID);
    }

    public void OnLeaveScene()
    {
        TeamDataManager.Instance().LeaveScene();
    }

    public void OnRoleLevelChange(ushort level)
    {
        TeamMember self = GetSelfTeamMember();
        if (self != null)
        {
            // Change type 1 carries the level; it is applied directly to our own member entry,
            // since no server change arrives for ourselves.
            self.UpdateData(1, level, string.Empty);
        }
    }

    public void OnMapIDChange()
    {
        TeamMember self = GetSelfTeamMember();
        if (self != null)
        {
            ushort id = MapManager.Instance().GetCurrentMap();
            // Change type 11 carries the map ID, taken from MapManager after the map switch; this
            // fires OnTeamMemberDataChange, which moves our map point.
            self.UpdateData(11, id, string.Empty);
        }
    }

    private TeamMember GetSelfTeamMember()
    {
        // Returns null when not in a team, so the two self-update methods above do nothing.
        return TeamDataManager.Instance().GetTeamMember(MainPlayer.Instance().GetRoleID(), false);
    }
    #region 队伍界面主副显示区

    /// <summary>
    /// A null dialog keeps the old memberWidget reference; only a non-null dialog replaces it and
    /// rebuilds the member rows.
    /// </summary>
    public void SetQuestTraceDialog(QuestTraceDialog escheduleDialog)
    {
        scheduleDialog = escheduleDialog;
        if (scheduleDialog == null)
            return;
        memberWidget = scheduleDialog.teamMemberPage;
        ResetMemberWidget();
    }

    /// <summary>
    /// Rebuilds every row from TeamMemberList, adding each as new, and refreshes the create-team
    /// button first so it matches HasTeam.
    /// </summary>
    private void ResetMemberWidget()
    {
        if (memberWidget == null)
            return;

        ResetTraceCreateTeamButton();

        memberWidget.RemoveAllTeamMember();
        List<TeamMember> members = TeamDataManager.Instance().TeamMemberList;
        foreach (TeamMember member in members)
        {
            UpdateOneMemberWidget(member, false);
        }
    }
    /// 一个界面控件的Item
    private void UpdateOneMemberWidget(TeamMember member, bool isUpdate)
    {
        if (memberWidget == null)
            return;

        // A pooled item is filled in. For a null member, the item is passed on with whatever the
        // pool gave back.
        TeamMemberItemData itemData = Engine.Pool.SimplePool<TeamMemberItemData>.FromPool();

        if (member!=null)
        {
            itemData.roleID = member.roleID;
            itemData.roleName = member.roleName;
            // Bars are fractions of the maximum: hp 450 of hpMax 900 gives 0.5, power 30 of
            // powerMax 120 gives 0.25.
            itemData.hp = (float)member.hp / member.hpMax;
            itemData.power = (float)member.power / member.powerMax;
            itemData.jobIcon = GlobalStringData.ROLE_HEAD_ICONS[(int)member.job];
            itemData.isLeader = member.roleID == TeamDataManager.Instance().GetLeaderID();

            string icon = string.Empty;
            // An offline member gets the offline seal and empty bars, whatever hp is stored. Only
            // online members with hp at or below 0 get the death seal.
            if (!member.isOnline)
            {
                icon = GlobalStringData.TEAM_OFFLINE_SEAL;
                itemData.hp = 0.0f;
                itemData.power = 0.0f;
            }
            else if (member.hp <= 0)
            {
                icon = GlobalStringData.TEAM_DEATH_SEAL;
            }
            itemData.sealIcon = icon;
        }

        if (isUpdate)
        {
            memberWidget.UpdateTeamMember(itemData);
        }
        else
        {
            memberWidget.AddTeamMember(itemData);
        }

    }

    #endregion

    #region 一些小事发生，需要通知界面展示

    #region ITeamDataListener 回调函数

    /// 队伍中的一个成员数值发生变化
    public void OnTeamMemberDataChange(TeamMember member, ushort changeType, ulong value)
    {
        // Types 2, 3, 6, 7 and 10 refresh the member row and add or remove the map point by online
        // state. Type 1 (level) and 11 (map) refresh the team info page only when it is shown, and
        // 11 also re-adds the map point. Other types do nothing here.
        switch (changeType)
        {
            case 2:
            case 3:
            case 6:
            case 7:
            case 10:
                UpdateOneMemberWidget(member, true);
                if (member.isOnline)
                {
                    MapLogic.Instance().AddTeamMapPoint(member);
                }
                else
                {
                    MapLogic.Instance().RemoveTeamMapPoint(member.roleID);
                }
                break;
            case 1:                            // 等级
            case 11:                           // 玩家所处地图ID
                if (IsShowTeamInfo())
                {
                    teamLogic.UpdateOneTeamMember(member, true);
                }
                if (changeType == 11)
                {
                    MapLogic.Instance().AddTeamMapPoint(member);
                }
                break;
        }
    }

    /// 队伍中一个成员进入AoI
    public void OnTeamMemberEnterAoI(TeamMember member)
    {

    }

    /// 队伍中一个成员离开AoI
    public void OnTeamMemberLeaveAoI(TeamMember member)
    {

    }

    /// 队伍中加入一个成员
    public void OnTeamMemberAdd(TeamMember member)
    {
        // Runs for each member added through AddTeamMember, including members that already exist,
        // so the row is added, not updated.
        MapLogic.Instance().AddTeamMapPoint(member);
        this.UpdateOneMemberWidget(member, false);
        if (IsShowTeamInfo())
        {
            teamLogic.UpdateOneTeamMember(member, true);
        }

        // update HUD 
        Player player = AoIObjectManager.Instance().GetPlayerByRoleID(member.roleID);
        // Names and pet text over visible players are rebuilt, so their team marking updates as
        // soon as they join.
        if (player != null)
        {
            player.UpdateHudName();

            Pet pet = player.GetPlayerPet();
            if (pet != null)
            {
                pet.UpdateHudTextInfo();
            }
        }

        PlayerInfoManager.Instance().AddPlayerInfo(member.roleID, member.roleName);

        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// <summary>
    /// True only while the dialog exists, is shown, and its current page is the team info core; the
    /// other pages ignore team info refreshes.
    /// </summary>
    private bool IsShowTeamInfo()
    {
        if (mTeamDialog != null && mTeamDialog.IsShow() && mCurTeamCore == teamLogic)
        {
            return true;
        }
        return false;
    }

    private bool IsShowAoIPlayerList()
    {
        if (mTeamDialog != null && mTeamDialog.IsShow() && mCurTeamCore == aoiPlayerLogic)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 任务追踪界面创建队伍按钮

    /// <summary>
    /// The dialog opens right after the build request, without waiting for the reply.
    /// </summary>
    public void OnTriggerTraceCreateTeam()
    {
        RequestCreateTeam();
        OpenTeamDialog();
    }

    private void ResetTraceCreateTeamButton()
    {
        if (memberWidget != null)
        {
            memberWidget.ShowCreateTeam(!TeamDataManager.Instance().HasTeam());
        }
    }

    #endregion

    #region 队伍指标

    /// 我加入到了一支队伍
    public void OnMainPlayerAdd2Team(TeamMember member)
    {
        // Rebuilds all rows and updates every head-up text through UpdateHudTextInfo(0), because
        // joining changes how each visible player is marked.
        ResetMemberWidget();

        // 刷新队伍creator 头项信息
        ResetTraceCreateTeamButton();

        AoIObjectManager.Instance().UpdateHudTextInfo(0);

        if (IsShowTeamInfo())
        {
            teamLogic.UpdateOneTeamMember(member, false);
        }

        ChatLogic.Instance().UpdateOneSendChannelState(3);// 刷新聊天栏发送频道状态显示

        // Tells TeamGameLevelLogic that a team now exists; this runs on every join as well, not
        // only after RequestCreateTeam.
        TeamGameLevelLogic.Instance().OnCreateTeamSuccess();

        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// 队伍中的一个成员离开了队伍
    public void OnTeamMemberRemove(ulong roleID, string roleName)
    {
        // The map point is dropped by role ID, since no member object is passed.
        MapLogic.Instance().RemoveTeamMapPoint(roleID);

        Player player = AoIObjectManager.Instance().GetPlayerByRoleID(roleID);
        if (player != null)
        {
            player.UpdateHudName();

            Pet pet = player.GetPlayerPet();
            if (pet != null)
            {
                pet.UpdateHudTextInfo();
            }
        }

        // 更新队伍成员指标
        ResetMemberWidget();

        // The team info page removes only the one row, while the member widget above was fully
        // rebuilt.
        if (IsShowTeamInfo())
        {
            teamLogic.RemoveOneMember(roleID);
        }

        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// 队伍中的一个成员信息发生变更，需要刷新界面
    public void OnTeamMemberUpdate(TeamMember member)
    {
        MapLogic.Instance().AddTeamMapPoint(member);

        this.UpdateOneMemberWidget(member, true);

        if (IsShowTeamInfo())
        {
            teamLogic.UpdateOneTeamMember(member, true);
        }

        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// 自身离开了队伍
    public void OnLeaveTeam()
    {
        // Clears team map points, the member rows and the team info page, and refreshes head-up
        // text and chat channel 3; the invite check then sees an online count of at most one.
        MapLogic.Instance().LeaveTeam();

        // 刷新队伍creator 头项信息
        ResetTraceCreateTeamButton();

        AoIObjectManager.Instance().UpdateHudTextInfo(0);

        if (memberWidget != null)
        {
            memberWidget.RemoveAllTeamMember();
        }

        if (IsShowTeamInfo())
        {
            teamLogic.OnLeaveTeam();
        }

        ChatLogic.Instance().UpdateOneSendChannelState(3);// 刷新聊天栏发送频道状态显示

        QuestLogic.Instance().ShowInvite(TeamDataManager.Instance().GetOnlineCount() > 1);
    }

    /// 队伍领导正在发生转移
    public void OnTeamLeaderChange(ulong oldID, ulong newID)
    {
        TeamMember member = null;
        // An oldID of 0 skips both the old leader's row refresh and the change notice, so a first
        // leader assignment is silent.
        if (oldID != 0)
        {
            member = TeamDataManager.Instance().GetTeamMember(oldID, false);
            if (member != null)
            {
                this.UpdateOneMemberWidget(member, true);
            }
        }

        member = TeamDataManager.Instance().GetTeamMember(newID, false);
        if (member != null)
        {
            this.UpdateOneMemberWidget(member, true);

            if (oldID != 0)
            {
                SystemInfoArgs info = new SystemInfoArgs(1);
                info.SetValue(0, member.roleName);
                SystemInfoManager.Instance().ShowSystemInfo(8123, info);
            }
        }

        // Only the shown core hears of the change; a core shown later will rebuild itself in
        // OnEnter.
        if (mTeamDialog != null && mTeamDialog.IsShow() && mCurTeamCore != null)
        {
            mCurTeamCore.OnTeamLeaderChange(oldID, newID);
        }
    }

    public void OnTeamTargetChange(ushort typeID, ushort quest)
    {
        QuestLogic.Instance().UpdateWorldADButton();
        TeamGameLevelLogic.Instance().OnTeamTargetChange(typeID, quest);
    }

    public void OnTeamFull()
    {
        TeamGameLevelLogic.Instance().OnTeamFull();
    }
    #endregion
    #endregion
    #region 队伍信息界面，队长属性，请求列表界面，附近队伍
    /// 打开队伍信息面板
    public void OpenTeamDialog()
    {
        // The first open loads TeamPanel.dat asynchronously and opens in the load callback; later
        // opens reuse the created dialog.
        if (mTeamDialog == null)
        {
            UIAssets.LoadUIPanel("TeamPanel.dat", OnLoadPanelFinish);
        }
        else
        {
            OpenTeamDialogImpl();
        }
    }

    private void OnLoadPanelFinish(float progress)
    {
        // The callback may be called with partial progress; the dialog is built only once the
        // value reaches 1.0.
        if (progress >= 1.0f)
        {
            OpenTeamDialogImpl();
        }
    }

    private void OpenTeamDialogImpl()
    {
        if (mTeamDialog == null)
        {
            mTeamDialog = UIAssets.CreateDialog<TeamDialog>("TeamPanel.dat", "TeamDialog");
            AddDialog(mTeamDialog);
            // Closing disposes the dialog. OnCloseTeamDialog then nulls the reference and detaches
            // it from each core, so the next open loads and builds a new one.
            mTeamDialog.disposeHandle += OnCloseTeamDialog;

            foreach (TeamCoreBase core in allCore)
            {
                core.SetTeamDialog(mTeamDialog);
            }
        }

        mTeamDialog.Show();
        GUIDialogManager.Instance().AddDialog(mTeamDialog, true);
        RefreshCheckBoxWidget();

        // The first show selects the team info core and page 0; a later show only calls OnEnter
        // again on the current core, without an OnLeave before it.
        if (mCurTeamCore == null)
        {
            ChangeCurCore(teamLogic);
            mTeamDialog.SetCurSelPage(0);
        }
        else
        {
            mCurTeamCore.OnEnter();
        }
    }

    /// <summary>
    /// The cores lose their dialog reference here, but mCurTeamCore is kept for the next open.
    /// </summary>
    private void OnCloseTeamDialog()
    {
        mTeamDialog = null;

        foreach (TeamCoreBase core in allCore)
        {
            core.SetTeamDialog(null);
        }
    }

    /// 更新checkbox 控件
    private void RefreshCheckBoxWidget()
    {
        if (mTeamDialog == null)
            return;

        // The check boxes are set from RequestDataManager each time the dialog is shown.
        mTeamDialog.SelectAutoAcceptApply(RequestDataManager.Instance().GetAutoAcceptApply());
        mTeamDialog.SelectAutoAcceptInvite(RequestDataManager.Instance().GetAutoAcceptInvite());
    }

    /// AoI中玩家战力变化时刷新附近玩家列表
    public void OnAoIPlayerCombatValueChange(AoI.Costar costar)
    {
        if (costar == null)
            return;
        // Only the nearby-player page updates a row; the other pages ignore combat value changes.
        if (IsShowAoIPlayerList())
        {
            aoiPlayerLogic.UpdateOnePlayer(costar, true);
        }
    }

    /// 切换队伍界面中的页签
    public void OnTriggerTeamPage(int tabIndex)
    {
        // Indexes 0 to 2 select the cores in constructor order; 3 or above is logged and the page
        // is not changed.
        if (tabIndex >= 3)
        {
            Log.Error("TeamLogic.OnTriggerTeamPage index out of range:" + tabIndex);
            return;
        }
        ChangeCurCore(allCore[tabIndex]);
    }

    /// touch到一个队伍成员列表人员
    public void OnTriggerRole(ulong roleID)
    {
        if (mCurTeamCore != null)
        {
            mCurTeamCore.OnTriggerRole(roleID);
        }
    }

    /// 点击刷新列表按钮
    public void OnTriggerRefresh()
    {
        if (mCurTeamCore != null)
        {
            mCurTeamCore.OnTriggerRefresh();
        }
    }

    /// 更改现在显示的页签
    private void ChangeCurCore(TeamCoreBase newCore)
    {
        // The old core gets OnLeave before the new one gets OnEnter; choosing the current core
        // again runs both on that same core.
        if (mCurTeamCore != null)
        {
            mCurTeamCore.OnLeave();
            mCurTeamCore = null;
        }

        mCurTeamCore = newCore;

        if (mCurTeamCore != null)
        {
            mCurTeamCore.OnEnter();
        }
    }
    #endregion

    #region 对话框按钮

    public void onTriggerInvite()
    {
        // Team ID 0 means no team and gives notice 8133; one or fewer online members gives 8134.
        if (TeamDataManager.Instance().GetTeamID() == 0)
        {
            SystemInfoManager.Instance().ShowSystemInfo(8133);
            return;
        }

        if (1 >= TeamDataManager.Instance().GetOnlineCount())
        {
            SystemInfoManager.Instance().ShowSystemInfo(8134);
            return;
        }
        ushort mapID = MapManager.Instance().GetCurrentMap();
        MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(mapID);
        // The map type is checked only when a template exists, so a map with no template does not
        // block the call.
        if (mapTemplate != null)
        {
            if (mapTemplate.MapType != 1)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8135);
                return;
            }
        }


        // The notice shows the call cost, and the request is sent only from the onOkInvite
        // callback.
        SystemInfoArgs info = new SystemInfoArgs(1);
        info.SetValue(0, GlobalValueData.CALL_CONSUME_SMONEY);
        ConsumeNoticeLogic.Instance().ShowConsumeNotice(28, true, 8128, info, onOkInvite);
    }

    private void onOkInvite()
    {
        // Blocks only when both the bound and the unbound balance are below the cost. For a cost
        // of 100, a bound balance of 40 and an unbound balance of 150 still sends.
        if (MainPlayer.Instance().GetBindingSMoney() < GlobalValueData.CALL_CONSUME_SMONEY
            && MainPlayer.Instance().GetSMoney() < GlobalValueData.CALL_CONSUME_SMONEY)
        {
            SystemInfoManager.Instance().ShowSystemInfo(1014);
            return;
        }
       
        C2SS_Common.RequestCallTeamMember request = new C2SS_Common.RequestCallTeamMember();
        CommManager.Instance().Send(request);
    }

    #endregion
}
}
