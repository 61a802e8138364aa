/*
 * Handles player requests (team requests, guild invites and social calls) between the server, the
 * shared request data manager and the request list dialog. A delivered request is either refused
 * at once (a team request while refusal is on) or stored in the manager. As the manager's
 * listener, this class then adds list rows, updates the quest button and runs auto-accept.
 * Accepting or refusing removes the stored request and then sends an answer, or hands a social
 * call to SocialHandleLogic. Server replies to submitted and answered requests go through one
 * shared handler that turns failure codes into system messages, and team invitations can be sent
 * by name or by role ID after optional client-side checks.
 */
using System.Collections.Generic;
using PKit;

namespace Game.GameLogic
{
    public class RequestLogic : LogicBase, World.IRequestListener
    {
	    static RequestLogic s_instance = null;

	    /// <summary>
	    /// Scratch list, filled and emptied within AutoAcceptRequest. Matches are collected first,
	    /// so the removals done by ReplyRequest do not happen inside the loop over allRequest.
	    /// </summary>
	    System.Collections.Generic.List<World.RequestData> m_autoAcceptList = new System.Collections.Generic.List<World.RequestData>();
	    /// <summary>
	    /// When true, incoming team requests are refused on arrival and never stored.
	    /// </summary>
	    bool m_refuseTeam = false;
	    UI.RequestDialog m_requestDialog;
	    /// <summary>
	    /// Details of the most recently delivered request, overwritten by each delivery and read by
	    /// ShowConfirmDialog.
	    /// </summary>
	    ushort m_requestType = 0;
	    ushort m_subType = 0;
	    ulong m_senderID = 0;
	    string m_requestText;
	    UI.RequestListDialog m_requestListDialog;

	    /// <summary>
	    /// Handlers are registered on the first Instance() call; before that, this class handles no
	    /// request messages.
	    /// </summary>
	    public RequestLogic()
	    {
		    World.WorldSingleton<World.RequestDataManager>.Instance().SetListener( this );
		    MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.NotifyDeliverRequest>(OnNetNotifyDeliverRequest);
		    MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.ReplySubmitRequest>(OnNetReplySubmitRequest);
		    MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.ReplyAnswerRequest>(OnNetReplyAnswerRequest);
		    MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.NotifyDeliverDeclineAnswer>(OnNetNotifyDeliverDeclineAnswer);
		    MessageCenter.Instance().Register<TELNERIO.Proto.S2C_Common.NotifyAnswerRequestFail>(OnNetNotifyAnswerRequestFail);
	    }

	    public static RequestLogic Instance()
	    {
		    if ( s_instance == null )
		    {
			    s_instance = new RequestLogic();
		    }

		    return s_instance;
	    }

	    /// <summary>
	    /// Also empties the shared request store, so pending requests do not survive a clear.
	    /// </summary>
	    public override void Clear()
	    {
		    base.Clear();
		    World.WorldSingleton<World.RequestDataManager>.Instance().Clear();
	    }

	    public void SetRefuseTeam(bool value)
	    {
		    if ( value == m_refuseTeam )
		    {
			    return;
		    }

		    m_refuseTeam = value;
	    }

	    private bool GetRefuseTeam()
	    {
		    return m_refuseTeam;
	    }

	    /// <summary>
	    /// Submission replies pass the receiver's name and answer replies pass the sender's. The
	    /// flag tells the shared handler which side the player is on.
	    /// </summary>
	    private void OnNetReplySubmitRequest(TELNERIO.Proto.S2C_Common.ReplySubmitRequest result)
	    {
		    HandleRequestReply( true, result.result_code, result.request_type, result.receiver_name );
	    }

	    private void OnNetReplyAnswerRequest(TELNERIO.Proto.S2C_Common.ReplyAnswerRequest result)
	    {
		    HandleRequestReply( false, result.error_code, result.request_type, result.sender_name );
	    }

	    /// <summary>
	    /// Code 1 shows nothing. For failures, the message depends on direction. Codes 10 and 11
	    /// swap their two messages, so a sender getting code 10 sees the same message as an
	    /// answerer getting code 11. Code 15 is reported only when answering and code 16 only when
	    /// sending. Code 12 on the sending side picks its message by whether the player already has
	    /// a team. Unlisted codes and request types are logged, not shown.
	    /// </summary>
	    private void HandleRequestReply(bool isSend, ushort errorCode, ushort requestType, string name)
	    {
		    if ( errorCode == 1 ) // EnumCommReplyResult::REQUEST_SUBMIT_OK
		    {
		    }
		    else
		    {
			    switch ( errorCode )
			    {
                    // Codes 8 and 9 share one branch, and only team requests get a message.
                    case 8: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_EXCEED_ANSWER
			        case 9:
				    {
					    switch ( requestType )
					    {
						    case (ushort)EnumRequestType.eTeam_Request: // EnumRequestType::eTeam_Request
						    {
							    SystemInfoManager.Instance().ShowSystemInfo(8104);
						    }
							    break;
						    default:
							    Module.Log.Error("RequestLogic.HandleRequestReply unhandle request:" + requestType);
							    break;
					    }
				    }
					    break;
                    case 10: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_REFUSE_SENDER
				    {
					    if ( isSend )
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8103);
					    }
					    else
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8109);
					    }
				    }
					    break;
                    case 11: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_REFUSE_RECEIVER
				    {
					    if ( isSend )
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8109);
					    }
					    else
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8103);
					    }
				    }
					    break;
                    case 12: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_EXCEED_SENDER
				    {
					    if ( isSend )
					    {
						    switch ( requestType )
						    {
							    case 1: // EnumRequestType::eTeam_Request
							    {
								    if (World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam())
								    {
									    SystemInfoManager.Instance().ShowSystemInfo(8111);
								    }
								    else
								    {
									    SystemInfoManager.Instance().ShowSystemInfo(8106);
								    }
							    }
								    break;
							    default:
								    Module.Log.Error("RequestLogic.REQUEST_VALIDATION_FAIL_EXCEED_SENDER unhandle requestType:" + requestType);
								    break;
						    }
					    }
					    else
					    {
						    switch ( requestType )
						    {
							    case 1: // EnumRequestType::eTeam_Request
							    {
                                    SystemInfoManager.Instance().ShowSystemInfo(8106);
							    }
								    break;
							    default:
								    Module.Log.Error("RequestLogic.REQUEST_VALIDATION_FAIL_EXCEED_SENDER unhandle requestType:" + requestType);
								    break;
						    }
					    }
				    }
					    break;
                    case 13: ///EnumCommReplyResult::REQUEST_VALIDATION_FAIL_EXCEED_RECEIVER
				    {
					    if ( isSend )
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8106);
					    }
					    else
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8111);
					    }
				    }
					    break;
                    case 15: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_TIMEOUT
				    {
					    if ( isSend )
					    {
					    }
					    else
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8105);
					    }
				    }
					    break;
                    case 16: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_ONLINE
				    {
					    if ( isSend )
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(8107);
					    }
					    else
					    {
					    }
				    }
					    break;
                    case 19: //EnumCommReplyResult::REQUEST_VALIDATION_FAIL_BATTLEFIELD
				    {
					    if ( isSend )
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(2040);
					    }
					    else
					    {
                            SystemInfoManager.Instance().ShowSystemInfo(2039);
					    }
				    }
					    break;
				    default:
					    Module.Log.Error("RequestLogic.HandleRequestReply unhandle errorCode:" + errorCode);
					    break;
			    } // end of switch
		    } // end of else
	    }

	    /// <summary>
	    /// Declined answers and answer failures are only logged; the player sees nothing.
	    /// </summary>
	    private void OnNetNotifyDeliverDeclineAnswer(TELNERIO.Proto.S2C_Common.NotifyDeliverDeclineAnswer packet)
	    {
            Module.Log.Error("RequestLogic.OnNetNotifyDeliverDeclineAnswer deline:" + packet.request_type);
	    }
	    private void OnNetNotifyAnswerRequestFail(TELNERIO.Proto.S2C_Common.NotifyAnswerRequestFail packet)
	    {
            Module.Log.Error("RequestLogic.OnNetNotifyAnswerRequestFail:" + packet.receiver_name);
	    }
	    /// <summary>
	    /// With refusal on, a team request is answered with a refusal and is never stored or shown.
	    /// Any other request is stored before its type is checked, so an unknown type still ends up
	    /// in the manager even though it is logged and gets no text. Guild invites and team
	    /// requests use the same message template, with the sender's name as its one argument.
	    /// </summary>
	    private void OnNetNotifyDeliverRequest(TELNERIO.Proto.S2C_Common.NotifyDeliverRequest packet)
	    {
		    if ( GetRefuseTeam() && packet.request_type == (ushort)EnumRequestType.eTeam_Request )
		    {
			    ReplyRequest( packet.request_type, packet.request_sub_type, packet.sender_id, false );
			    return;
		    }

		    // 存储请求
		    World.WorldSingleton<World.RequestDataManager>.Instance().AddRequestData( packet.request_type, packet.request_sub_type, packet.sender_id, packet.sender_name, packet.sender_job, packet.sender_level, (uint)packet.sender_combat_value, packet.sender_other_name );

		    // These fields are set before the type switch, so they also hold the details of an
		    // unknown request.
		    m_requestType = packet.request_type;
		    m_subType = packet.request_sub_type;
		    m_senderID = packet.sender_id;

            World.SystemInfoArgs args;
		    switch ( packet.request_type )
		    {
		    case 2: //EnumRequestType::eGuild_Invite:
			    args = new World.SystemInfoArgs( 1 );
			    args.SetValue( 0, packet.sender_name );
			    m_requestText = SystemInfoManager.Instance().ParseSystemInfo(6601, args);
			    break;
            case 1: //EnumRequestType::eTeam_Request:
			    args = new World.SystemInfoArgs( 1 );
			    args.SetValue( 0, packet.sender_name );
			    m_requestText = SystemInfoManager.Instance().ParseSystemInfo(6601, args);
			    break;
		    default:
			    Module.Log.Error("RequestLogic.OnNetNotifyDeliverRequest unknown type:" + packet.request_type);
			    return;
		    } // end of switch
	    }

	    /// <summary>
	    /// Social calls carry their kind in the sub-type and have no job, level, combat value or
	    /// extra name, so zeros and an empty string fill those slots.
	    /// </summary>
	    public void AddSocialCallRequest(ushort socialCallType, ulong senderID, string senderName)
	    {
		    World.WorldSingleton<World.RequestDataManager>.Instance().AddRequestData((ushort)EnumRequestType.eSocial_Call, socialCallType, senderID, senderName, 0, 0, 0, string.Empty);
	    }

	    /// <summary>
	    /// Creates the dialog on first use, then fills it from the fields set by the latest
	    /// delivery; the text is set after Show.
	    /// </summary>
	    private void ShowConfirmDialog()
	    {
		    if ( m_requestDialog == null )
		    {
                m_requestDialog = UI.UIAssets.CreateDialog<UI.RequestDialog>("ConfirmPanel.dat", "OKCancelConfirmDialog");
			    AddDialog( m_requestDialog );
		    }

		    m_requestDialog.SetRequestID( m_senderID );
		    m_requestDialog.SetRequestInfo( m_requestType, m_subType );
		    m_requestDialog.Show();

		    m_requestDialog.SetText( m_requestText );
	    }
	    public void OnTriggerAcceptRequest(ushort requestType, ushort subType, ulong senderID)
	    {
		    ReplyRequest( requestType, subType, senderID, true );
	    }

	    public void OnTriggerRefuseRequest(ushort requestType, ushort subType, ulong senderID)
	    {
		    ReplyRequest( requestType, subType, senderID, false );
	    }

	    /// <summary>
	    /// The stored request is removed before answering, whatever its type, including unknown
	    /// ones. Guild and team answers go to the server as one answer packet carrying the agree
	    /// flag. Social calls are handed to SocialHandleLogic.ReplyTransfer instead of building a
	    /// packet here.
	    /// </summary>
	    private void ReplyRequest(ushort requestType, ushort subType, ulong senderID, bool value)
	    {
		    World.WorldSingleton<World.RequestDataManager>.Instance().RemoveRequestData( requestType, subType, senderID );

		    switch ( requestType )
		    {
		    case 2: //EnumRequestType::eGuild_Invite:
			    {
				    TELNERIO.Proto.C2OS_Common.RequestAnswerRequest packet = new TELNERIO.Proto.C2OS_Common.RequestAnswerRequest();
				    packet.request_type = requestType;
				    packet.request_sub_type = subType;
				    packet.sender_id = senderID;
				    packet.is_agree = value;
				    World.CommManager.Instance().Send(packet);
			    }
			    break;
            case 1: //EnumRequestType::eTeam_Request:
			    {
				    TELNERIO.Proto.C2OS_Common.RequestAnswerRequest packet = new TELNERIO.Proto.C2OS_Common.RequestAnswerRequest();
				    packet.request_type = requestType;
				    packet.request_sub_type = subType;
				    packet.sender_id = senderID;
				    packet.is_agree = value;
				    World.CommManager.Instance().Send(packet);
			    }
			    break;
            case (ushort)EnumRequestType.eSocial_Call:
		        {
			        SocialHandleLogic.Instance().ReplyTransfer( subType, senderID, value );
		        }
		        break;
		    default:
			    Module.Log.Error("RequestLogic.ReplyRequest unknown type:" + requestType);
			    break;
		    }// end of switch
	    }

	    /// <summary>
	    /// The local check applies only with client pre-check enabled. Unlike InviteTeamByRoleID,
	    /// only CanInviteTeam is checked, with no membership or full-team test.
	    /// </summary>
	    public void InviteTeamByName(string roleName)
	    {
		    if ( DebugLogic.Instance().GetClientPreCheck() && !CanInviteTeam() )
		    {
			    return;
		    }
		    TELNERIO.Proto.C2OS_Common.RequestSubmitRequestByName packet = new TELNERIO.Proto.C2OS_Common.RequestSubmitRequestByName();
		    packet.request_type =(ushort)EnumRequestType.eTeam_Request;
		    packet.receiver_name = roleName;
		    World.CommManager.Instance().Send(packet);
	    }

	    /// <summary>
	    /// With client pre-check enabled, the invite is blocked if the player may not invite, if
	    /// the target is already a member (logged only) or if the team is full (message shown).
	    /// </summary>
	    public void InviteTeamByRoleID(ulong roleID)
	    {
		    if ( DebugLogic.Instance().GetClientPreCheck() )
		    {
			    if ( !CanInviteTeam() )
			    {
				    return;
			    }

			    if ( World.WorldSingleton<World.TeamDataManager>.Instance().IsTeamMember(roleID) )
			    {
				    Module.Log.Error("RequestLogic.InviteTeamByRoleID already team member:" + roleID);
				    return;
			    }

			    if ( World.WorldSingleton<World.TeamDataManager>.Instance().IsTeamFull() )
			    {
                    SystemInfoManager.Instance().ShowSystemInfo(8111);
				    return;
			    }
		    }

		    TELNERIO.Proto.C2OS_Common.RequestSubmitRequestByID packet = new TELNERIO.Proto.C2OS_Common.RequestSubmitRequestByID();
		    packet.request_type = (ushort)EnumRequestType.eTeam_Request;
		    packet.receiver_id = roleID;
		    World.CommManager.Instance().Send(packet);
	    }

	    /// <summary>
	    /// Returns true whenever client pre-check is off. Otherwise, a team member who is not the
	    /// leader gets a message and false, and being in a faction battlefield gives false with
	    /// only a log entry. ShowText suppresses both outputs without changing the result.
	    /// </summary>
	    private bool CanInviteTeam(bool ShowText = true)
	    {
		    if ( DebugLogic.Instance().GetClientPreCheck() )
		    {
			    if ( World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam() && !World.WorldSingleton<World.TeamDataManager>.Instance().IsLeader() )
			    {
				    if ( ShowText )
				    {
                        SystemInfoManager.Instance().ShowSystemInfo(8103);
				    }

				    return false;
			    }

                if (BattleFieldLogic.Instance().IsInFactionBattleField())
                {
                    if (ShowText)
                    {
                        Module.Log.Error("RequestLogic.CanInviteTeam in faction battlefield");
                    }
                    return false;
                }
		    }
		    return true;
	    }

	    /// <summary>
	    /// Loads the shared request panel asset first if the dialog does not exist;
	    /// OnLoadListProgress finishes the open once loading completes.
	    /// </summary>
	    public void OpenRequestListDialog()
	    {
		    if ( m_requestListDialog == null )
		    {
			    UI.UIAssets.LoadUIPanel("RequestPanel.dat", OnLoadListProgress);
		    }
		    else
		    {
			    ShowRequestListDialog();
		    }
	    }
	    /// <summary>
	    /// Called from OnRequestRemove when the last stored request is gone.
	    /// </summary>
	    private void CloseRequestListDialog()
	    {
		    if ( m_requestListDialog != null )
		    {
			    m_requestListDialog.Close();
		    }
	    }
	    private void OnLoadListProgress(float progress)
	    {
		    if ( progress >= 1.0f )
		    {
			    ShowRequestListDialog();
		    }
	    }
	    /// <summary>
	    /// The dispose handler is attached only on creation. Each show rebuilds the whole list from
	    /// the manager, so rows include requests that arrived while the list was hidden.
	    /// </summary>
	    private void ShowRequestListDialog()
	    {
		    if ( m_requestListDialog == null )
		    {
			    m_requestListDialog = UI.UIAssets.CreateDialog<UI.RequestListDialog>("RequestPanel.dat", "RequestListDialog");
			    AddDialog(m_requestListDialog);
			    m_requestListDialog.disposeHandle += OnCloseRequestListDialog;
		    }
		    m_requestListDialog.Show();

		    UpdateAllRequests();
	    }
	    private void OnCloseRequestListDialog()
	    {
		    m_requestListDialog = null;
	    }
	    /// <summary>
	    /// The list is cleared before refilling, so repeated calls do not duplicate rows.
	    /// </summary>
	    private void UpdateAllRequests()
	    {
		    if ( m_requestListDialog == null || ! m_requestListDialog.IsShow() )
			    return;

		    m_requestListDialog.RemoveAllRequest();

            var list = World.WorldSingleton<World.RequestDataManager>.Instance().allRequest;
		    foreach ( World.RequestData data in list )
		    {
			    UpdateOneRequestData( data );
		    } // End of foreach
	    }
	    /// <summary>
	    /// Builds one pooled row keyed by CalRequestKey, the same key OnRequestRemove uses to drop
	    /// it. Team rows use the join or invite template for sub-type 1 or 2 and are skipped for
	    /// any other sub-type. Guild rows add senderParam after the name. Social call rows use a
	    /// system message with the sender's name. Unknown types are logged and their item goes back
	    /// to the pool.
	    /// </summary>
	    private void UpdateOneRequestData(World.RequestData data)
	    {
		    if ( m_requestListDialog == null || ! m_requestListDialog.IsShow() )
			    return;

		    UI.RequestListItemData itemData = Engine.Pool.SimplePool<UI.RequestListItemData>.FromPool();
		    itemData.requestKey = CalRequestKey( data.requestType, data.requestSubType, data.senderID);
		    itemData.requestType = data.requestType;
		    itemData.requestSubType = data.requestSubType;
		    itemData.roleID = data.senderID;
		    switch ( data.requestType )
		    {
		    case (ushort)EnumRequestType.eTeam_Request:
			    {
				    string text = null;
				    switch ( data.requestSubType )
				    {
					    case 1: //EnumTeamRequestType::eJoin:
						    text = Data.GlobalStringData.TEAM_REQUEST_JOIN;
						    break;
					    case 2: //EnumTeamRequestType::eInvite:
						    text = Data.GlobalStringData.TEAM_INVITE;
						    break;
                    default:
					    Module.Log.Error("RequestLogic.UpdateOneRequestData unhandle subType:" + data.requestSubType);
					    break;
				    }

				    if ( string.IsNullOrEmpty( text ) )
				    {
					    return;
				    }

				    string applyLevelName = RoleDataLogic.GetLevelText(data.senderLevel);
				    // Arguments in template order: sender name, job text indexed by senderJob,
				    // level text and combat value.
				    string requestText = string.Format( text, data.senderName, Data.GlobalStringData.JOB[data.senderJob], applyLevelName, data.senderCombatValue );
				    itemData.requestText = requestText;
			    }
			    break;
		    case (ushort)EnumRequestType.eGuild_Invite:
			    {
				    string applyLevelName = RoleDataLogic.GetLevelText( data.senderLevel );
				    string requestText = string.Format( Data.GlobalStringData.GUILD_INVITE, data.senderName, data.senderParam, Data.GlobalStringData.JOB[data.senderJob], applyLevelName, data.senderCombatValue );
				    itemData.requestText = requestText;
			    }
			    break;
		    case (ushort)EnumRequestType.eSocial_Call:
			    {
				    World.SystemInfoArgs args = new World.SystemInfoArgs(1);
				    args.SetValue(0, data.senderName);
                    string requestText = SystemInfoManager.Instance().ParseSystemInfo(9203, args);
				    itemData.requestText = requestText;
			    }
			    break;
		    default:
			    Module.Log.Error("RequestLogic.UpdateOneRequestData unknown type:" + data.requestType);
			    Engine.Pool.SimplePool<UI.RequestListItemData>.ToPool( itemData );
			    return;
		    }
		    m_requestListDialog.AddRequest( itemData );
	    }

	    /// <summary>
	    /// Joins type, sub-type and sender with '#': for example, type 1, sub-type 2 and sender
	    /// 1001 give "1#2#1001". Adding and removing rows must both use this form.
	    /// </summary>
	    static public string CalRequestKey(ushort requestType, ushort subType, ulong senderID)
	    {
		    return string.Format("{0}#{1}#{2}", requestType, subType, senderID);
	    }

	    /// <summary>
	    /// Auto-accept scans every stored request, not only the new one, so any matching request
	    /// still pending is accepted too.
	    /// </summary>
	    public void OnRequestAdd(World.RequestData data)
	    {
		    // 更新弹框数据
		    UpdateOneRequestData( data );

		    QuestLogic.Instance().UpdateRequestButton();

		    // 自动接受邀请入队请求
		    if ( World.WorldSingleton<World.RequestDataManager>.Instance().GetAutoAcceptInvite() )
		    {
			    AutoAcceptRequest( (ushort)EnumRequestType.eTeam_Request, (ushort)EnumTeamRequestType.eInvite );
		    }
		    // 自动接受申请入队请求
		    if ( World.WorldSingleton<World.RequestDataManager>.Instance().GetAutoAcceptApply() )
		    {
			    AutoAcceptRequest( (ushort)EnumRequestType.eTeam_Request, (ushort)EnumTeamRequestType.eJoin );
		    }
	    }

	    /// <summary>
	    /// The row is removed only while the list is visible. The quest button is always refreshed,
	    /// and the list is closed once the manager holds no more requests.
	    /// </summary>
	    public void OnRequestRemove(ushort requestType, ushort subType, ulong senderID, string senderName)
	    {
            if (m_requestListDialog != null && m_requestListDialog.IsShow())
            {
                string key = CalRequestKey(requestType, subType, senderID);
                m_requestListDialog.RemoveRequest(key);
            }

            QuestLogic.Instance().UpdateRequestButton();

	        if ( !World.WorldSingleton<World.RequestDataManager>.Instance().HasRequestData() )
	        {
		        CloseRequestListDialog();
	        }
	    }

	    /// <summary>
	    /// Turning the option on also accepts matching invites already pending; turning it off only
	    /// saves the setting.
	    /// </summary>
	    public void OnTriggerAutoAcceptInvite(bool value)
	    {
		    World.WorldSingleton<World.RequestDataManager>.Instance().SetAutoAcceptInvite(value);
		    if ( value )
		    {
			    AutoAcceptRequest( (ushort)EnumRequestType.eTeam_Request, (ushort)EnumTeamRequestType.eInvite );
		    }
	    }

	    /// <summary>
	    /// Same as OnTriggerAutoAcceptInvite, but for join applications.
	    /// </summary>
	    public void OnTriggerAutoAcceptApply(bool value)
	    {
		    World.WorldSingleton<World.RequestDataManager>.Instance().SetAutoAcceptApply(value);
		    if ( value )
		    {
			    AutoAcceptRequest( (ushort)EnumRequestType.eTeam_Request, (ushort)EnumTeamRequestType.eJoin );
		    }
	    }

	    /// <summary>
	    /// Matching requests are copied to m_autoAcceptList first and accepted afterwards, because
	    /// each acceptance removes its request from the manager. Null entries are skipped, and the
	    /// scratch list is emptied at the end.
	    /// </summary>
	    private void AutoAcceptRequest(ushort type, ushort subType)
	    {
		    var list = World.WorldSingleton<World.RequestDataManager>.Instance().allRequest;
		    foreach (World.RequestData data in list)
		    {
			    if ( data == null )
			    {
				    continue;
			    }
			    if ( data.requestType == type && data.requestSubType == subType )
			    {
				    m_autoAcceptList.Add( data );
			    }
		    }

		    foreach ( World.RequestData data in m_autoAcceptList )
		    {
			    OnTriggerAcceptRequest( data.requestType, data.requestSubType, data.senderID );
		    }
		    m_autoAcceptList.Clear();
	    }
    }
}
