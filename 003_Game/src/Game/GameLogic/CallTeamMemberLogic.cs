/*
 * Connects the server's team-member summon messages, the local summon-request store in
 * CallTeamMemberManager and the summon list dialog. Incoming summons are handed to the manager,
 * and the manager's listener callbacks keep the dialog rows and the quest panel's invite list in
 * step with it. When the player accepts or refuses a row, an answer is sent to the server and the
 * dialog closes. A refused request is dropped locally at once. An accepted one stays until the
 * server replies with Accept. The dialog is loaded lazily the first time it is opened, and it is
 * rebuilt from the manager's full set each time it opens.
 */
using System.Collections.Generic;
using Game.UI;
using Data;
using Engine.Utility;
using World;
using World.UI;
using PKit;
using VFS;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2S_Common;
using TELNERIO.Proto.S2C_Common;
using TELNERIO.Proto.OS2C_Common;

namespace Game.GameLogic
{
    /// <summary>
    /// Lazily created singleton; the constructor performs all registrations, so only one instance
    /// should be created, through Instance().
    /// </summary>
    public class CallTeamMemberLogic : LogicBase, ICallTeamMemberListener
    {
        private static CallTeamMemberLogic mInstance = null;
        /// <summary>
        /// 对话框
        /// </summary>
        private CallTeamMemberDialog _dialog = null;


        /// <summary>
        /// Registers this object as the manager's listener and subscribes three message handlers,
        /// so summons arriving before the dialog exists are still stored in the manager.
        /// </summary>
        public CallTeamMemberLogic()
        {
            WorldSingleton<CallTeamMemberManager>.Instance().SetListener( this );
            // 召唤队员消息协议
            MessageCenter.Instance().Register<NotifyCallTeamMember>( this.OnNotifyCallTeamMember );
            MessageCenter.Instance().Register<NotifyCallTeamMemberResponse>( this.OnNotifyCallTeamMemberResponse );
            MessageCenter.Instance().Register<ReplyAnswerCallTeamMember>( this.OnReplyAnswerCallTeamMember );
        }

        /// <summary>
        /// Creates the instance on first call, which also performs the registrations in the
        /// constructor; it is not guarded against concurrent first calls.
        /// </summary>
        public static CallTeamMemberLogic Instance()
        {
            if (null == mInstance)
            {
                mInstance = new CallTeamMemberLogic();
            }

            return mInstance;
        }

        /// <summary>
        /// 召唤队员界面
        /// </summary>
        public void OpenCallTeamMemberDialog()
        {
            // The first open loads the panel asset asynchronously and OnInit runs as its progress
            // callback; later opens call OnInit directly with 1.0 to skip loading.
            if ( null == this._dialog )
            {
                UIAssets.LoadUIPanel( "NpcRadarPanel.dat", OnInit );
            }
            else
            {
                OnInit( 1.0f );
            }
        }

        /// <summary>
        /// Ignores partial progress values; when progress reaches 1.0 it creates the dialog once,
        /// registers it with AddDialog and shows it.
        /// </summary>
        private void OnInit( float progress )
        {
            // 加载成功
            if ( progress >= 1.0f )
            {
                // 初始化召唤队员对话框
                if ( this._dialog == null )
                {
                    this._dialog = UIAssets.CreateDialog<CallTeamMemberDialog>( "QuestTracePanel.dat", "CallTeamMemberDialog" );
                    // Every time the dialog opens, OnNpcRadarDialogOpen rebuilds its rows, so rows
                    // never carry over from an earlier opening.
                    this._dialog.openDialogHandle += this.OnNpcRadarDialogOpen;
                    AddDialog( this._dialog );
                }

                this._dialog.Show();
            }
        }
        /// <summary>
        /// 打开召唤队员界面
        /// </summary>
        public void OnNpcRadarDialogOpen()
        {
            if ( null != this._dialog )
            {
                this._dialog.RemoveAllItem();
            }

            // Clears all rows first, then adds one row per stored request, so duplicates cannot
            // build up across openings.
            Dictionary<ulong, CallTeamMemberInst> dicCallTeamMember = WorldSingleton<CallTeamMemberManager>.Instance().GetAllCallTeamMember();
            foreach ( KeyValuePair<ulong, CallTeamMemberInst> kvp in dicCallTeamMember )
            {
                UpdateCallTeamMember( kvp.Value );
            }
        }

        /// <summary>
        /// Builds one dialog row from a stored request and either adds it or updates an existing
        /// row, which is chosen by update. It does nothing while the dialog has not been created,
        /// so requests that arrive earlier appear only at the next full rebuild. It also does
        /// nothing when the request's map has no display entry, so such requests are never listed.
        /// </summary>
        private void UpdateCallTeamMember( CallTeamMemberInst callTeamMember, bool update = false )
        {
            if ( null == this._dialog )
            {
                return;
            }

            MapDisplay mapDisplay = MapDisplayData.Instance().GetMapDisplay( callTeamMember.mapID );
            // The cast to object makes this a plain reference null test, which bypasses any ==
            // operator defined on MapDisplay.
            if ( (object)mapDisplay == null )
            {
                return;
            }

            // Row data comes from a shared pool rather than new allocations; the row is keyed by
            // the host's role id, and RemoveItem uses that same id.
            CallTeamMemberItemData data = Engine.Pool.SimplePool<CallTeamMemberItemData>.FromPool();
            data.roleID = callTeamMember.hostRoleID;
            // The location text fills the map's logical name and the x and y position into the
            // CALL_TEAM_MEMBER_MAP format string.
            data.location = string.Format( GlobalStringData.CALL_TEAM_MEMBER_MAP, mapDisplay.LogicMapName, callTeamMember.posX, callTeamMember.posY );
            data.remainTime = callTeamMember.expireTime;
            data.desc = string.Format( GlobalStringData.CALL_TEAM_MEMBER_TEXT, callTeamMember.hostName );

            if ( update )
            {
                this._dialog.UpdateItem( data );
            }
            else
            {
                this._dialog.AddItem( data );
            }
        }

        private void RemoveCallTeamMember( ulong roleID )
        {
            if ( null != this._dialog )
            {
                this._dialog.RemoveItem( roleID );
            }
        }

        public void onTriggerAccept( ulong id )
        {
            this.OnTriggerCallTeamMember( id, true );
        }

        public void onTriggerRefuse( ulong id )
        {
            this.OnTriggerCallTeamMember( id, false );
        }

        /// <summary>
        /// Sends the player's answer for the host's summon, then closes the dialog whatever the
        /// answer was.
        /// </summary>
        private void OnTriggerCallTeamMember( ulong hostRoleID, bool agree )
        {
            NotifyAnswerCallTeamMember req = new NotifyAnswerCallTeamMember();
            req.host_role_id = hostRoleID;
            req.is_agree = agree;
            CommManager.Instance().Send( req );
            // A refusal needs no server confirmation, so the request is removed locally at once;
            // an acceptance is removed only when the Accept reply arrives in
            // OnReplyAnswerCallTeamMember.
            if ( !agree )
            {
                WorldSingleton<CallTeamMemberManager>.Instance().RemoveCallTeamMember( hostRoleID );
            }
            if ( null != this._dialog )
            {
                this._dialog.Close();
            }
        }

        private void OnNotifyCallTeamMemberResponse( NotifyCallTeamMemberResponse msg )
        {
            // Only refusals produce a message. When the server gives no mate name, the generic
            // refusal text is shown; otherwise the name fills argument 0 of the extended text.
            if ( !msg.is_agree )
            {
                // 拒绝召唤的通知
                if ( string.IsNullOrEmpty( msg.mate_name ) )
                {
                    SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_REFUSE );
                }
                else
                {
                    SystemInfoArgs arg = new SystemInfoArgs( 1 );
                    arg.SetValue( 0, msg.mate_name );
                    SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_REFUSE_EX, arg );
                }
            }
        }

        private void OnNotifyCallTeamMember( NotifyCallTeamMember msg )
        {
            // The server's expire_time is narrowed to int and passed through
            // ServerTime.GetRemainTime before it is stored together with the host, map and
            // position.
            WorldSingleton<CallTeamMemberManager>.Instance().AddCallTeamMember( msg.host_role_id, msg.map_id, msg.pos_x, msg.pos_y, msg.host_name, WorldSingleton<ServerTime>.Instance().GetRemainTime( (int)msg.expire_time ) );
        }

        private void OnReplyAnswerCallTeamMember( ReplyAnswerCallTeamMember msg )
        {
            switch ( msg.result_code )
            {
            case ( int )ReplyAnswerCallTeamMember.EnumResultCode.NotFind:
                {
                    SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_NOT_FIND );
                }
                break;
            case ( int )ReplyAnswerCallTeamMember.EnumResultCode.CanNotTeleport:
                {
                    // A CanNotTeleport result gets a more specific message when the local player
                    // is currently dead.
                    if ( World.AoI.MainPlayer.Instance().IsDead() )
                    {
                        SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_CANNOT_TELEPORT_DIE );
                    }
                    else
                    {
                        SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_CANNOT_TELEPORT );
                    }
                }
                break;
            case ( int )ReplyAnswerCallTeamMember.EnumResultCode.Accept:
                {
                    // On success the host's request is dropped from the manager, which is the
                    // removal deferred by OnTriggerCallTeamMember.
                    WorldSingleton<CallTeamMemberManager>.Instance().RemoveCallTeamMember( msg.host_role_id );
                }
                break;
            case ( int )ReplyAnswerCallTeamMember.EnumResultCode.IsDead:
                {
                    SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_HOST_IS_DEAD );
                }
                break;
            case ( int )ReplyAnswerCallTeamMember.EnumResultCode.BeingWatch:
                {
                    SystemInfoManager.Instance().ShowSystemInfo( SystemInfoDefine.CALL_TEAM_MEMBER_IS_WATCHING );
                }
                break;
            default:
                {
                    // Result codes not handled above are only logged and show nothing to the
                    // player.
                    Module.Log.Info( string.Format( "Call Team Member Result Code: {0}", msg.result_code ) );
                }
                break;
            }
        }

        /// <summary>
        /// 新增了一个召唤请求
        /// </summary>
        public void OnCallTeamMemberAdd( CallTeamMemberInst callTeamMember )
        {
            // After adding the row, the quest panel's invite list is shown or hidden depending on
            // whether any request still exists; the remove and update callbacks below do the same.
            UpdateCallTeamMember( callTeamMember, false );
            QuestLogic.Instance().ShowInviteList( WorldSingleton<CallTeamMemberManager>.Instance().IsExistCallTeamMember() );
        }

        /// <summary>
        /// 某个召唤请求过期被清理
        /// </summary>
        public void OnCallTeamMemberRemove( CallTeamMemberInst callTeamMember )
        {
            // Removes the row keyed by the host role id, which is also the key
            // UpdateCallTeamMember uses when it creates the row.
            RemoveCallTeamMember( callTeamMember.hostRoleID );
            QuestLogic.Instance().ShowInviteList( WorldSingleton<CallTeamMemberManager>.Instance().IsExistCallTeamMember() );
        }

        public void OnCallTeamMemberUpdate( CallTeamMemberInst callTeamMember )
        {
            // Passes update=true so the existing row for this host is refreshed in place instead
            // of a second row being added.
            UpdateCallTeamMember( callTeamMember, true );
            QuestLogic.Instance().ShowInviteList( WorldSingleton<CallTeamMemberManager>.Instance().IsExistCallTeamMember() );
        }
    }
}
