/*
 * Handles the client side of two kinds of social bond, where family type 1 is routed to the couple
 * classes and type 2 to the brotherhood classes. The constructor subscribes handlers to server
 * messages. Replies with result_code 1 count as success, and any other code goes to
 * HandleSocialErrorCode, which picks a system-info string ID and fills in role names.
 * Notifications update the CoupleManager or BrotherhoodManager that GetSocialInstManager selects.
 * Build and join prompts save the request's type, party and host in fields, and the accept or
 * refuse callbacks read them back to build the answer, so a newer prompt replaces the context of
 * one not yet answered.
 */
using Module;

using PKit;

using System;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.OS2C_Common;
namespace Game.GameLogic {
public class SocialHandleLogic : LogicBase {
    /// <summary>
    /// Context of the pending request. It is written by the build, invite and call notifications
    /// and read by DoAnswerRequest and DoAnswerJoin when the player answers, not when the prompt
    /// opens.
    /// </summary>
    private ushort familyType;
    /// <summary>
    /// Only OnNetNotifyBuildFamily sets this, and only DoAnswerRequest sends it.
    /// </summary>
    private ushort partyID;
    private ulong hostRoleID;
    /// <summary>
    /// Created lazily on the first Instance() call and kept for the rest of the run.
    /// </summary>
    private static SocialHandleLogic instance;
    /// <summary>
    /// Handlers are registered here, so none of these messages reach this class until Instance() or
    /// this constructor has run once.
    /// </summary>
    public SocialHandleLogic() :
        base() {
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyBuildFamily>(OnNetNotifyBuildFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyBuildFamily>(OnNetReplyBuildFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyQuitFamily>(OnNetReplyQuitFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyCancelQuitFamily>(OnNetReplyCancelQuitFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyInviteJoinFamily>(OnNetNotifyInviteJoinFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyInviteJoinFamily>(OnNetReplyInviteJoinFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyCallFamilyMember>(OnNetNotifyCallFamilyMember);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyFamilyMemberList>(OnNetNotifyFamilyMemberList);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyFamilyLevelExpChange>(OnNetNotifyFamilyLevelExpChange);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyFamilyCallCountChange>(OnNetNotifyFamilyCallCountChange);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.OS2C_Common.NotifyPlayFamilyEffect>(OnNetNotifyPlayFamilyEffect);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyRoleQuitFamily>(OnNetNotifyRoleQuitFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyAnswerJoinFamily>(OnNetReplyAnswerJoinFamily);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.NotifyFamilyMemberChange>(OnNetNotifyFamilyMemberChange);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyAnswerCallFamilyMember>(OnNetReplyAnswerCallFamilyMember);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyCallFamilyMember>(OnNetReplyCallFamilyMember);
        PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_Common.ReplyTakeFamilyGift>(OnNetReplyTakeFamilyGift);
    }
    /// <summary>
    /// Returns the shared instance; the first call builds it, which also registers every message
    /// handler.
    /// </summary>
    public static SocialHandleLogic Instance() {
        if (instance == null) {
            instance = new SocialHandleLogic();
        }
        return instance;
    }
    /// <summary>
    /// A result_code of 1 is success and shows nothing; any other code goes to
    /// HandleSocialErrorCode with only the family type.
    /// </summary>
    private void OnNetReplyTakeFamilyGift(ReplyTakeFamilyGift ack) {
        if (ack.result_code == 1) {
            return;
        }
        HandleSocialErrorCode(ack.family_member_type, ack.result_code);
    }
    private void OnNetReplyCallFamilyMember(ReplyCallFamilyMember ack) {
        if (ack.result_code == 1) {
            return;
        }
        // result_name is passed as the single entry of names. With roleID 0, GetRoleName(roleID,
        // names) falls back to that name.
        HandleSocialErrorCode(ack.family_member_type, ack.result_code, 0, 0, 0, ack.result_name);
    }
    private void OnNetReplyAnswerCallFamilyMember(ReplyAnswerCallFamilyMember ack) {
        if (ack.result_code == 1) {
            return;
        }
        // host_role_id is passed as roleID, so messages that take a name look up the host first.
        HandleSocialErrorCode(ack.family_member_type, ack.result_code, 0, ack.host_role_id);
    }
    /// <summary>
    /// On success, an agreeing answer shows 9238 and a refusing answer is only logged as an error.
    /// On failure, both the host id and result_name are forwarded, and the id takes precedence.
    /// </summary>
    private void OnNetReplyAnswerJoinFamily(ReplyAnswerJoinFamily ack) {
        if (ack.result_code == 1) {
            if (ack.is_agree) {
                ShowWarningMsg(9238);
            } else {
                Module.Log.Error("SocialHandleLogic.OnNetReplyAnswerJoinFamily unknwon type");
            }
            return;
        }
        HandleSocialErrorCode(ack.family_member_type, ack.result_code, 0, ack.host_role_id, 0, ack.result_name);
    }
    /// <summary>
    /// Tells the matching manager to leave the bond. An unknown type is logged by
    /// GetSocialInstManager and ignored.
    /// </summary>
    private void OnNetNotifyRoleQuitFamily(NotifyRoleQuitFamily ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
        if (socialManager == null) {
            return;
        }
        socialManager.LeaveSocial();
    }
    /// <summary>
    /// party_type is lowered by one before it is passed on, so party_type 1 arrives as 0.
    /// </summary>
    private void OnNetNotifyPlayFamilyEffect(NotifyPlayFamilyEffect notify) {
        switch (notify.family_type) {
            case 1:
                CoupleLogic.Instance().OpenScreenEffectDialog(notify.party_type - 1);
                break;
            case 2:
                BrotherhoodLogic.Instance().OpenScreenEffectDialog(notify.party_type - 1);
                break;
            default:
                Module.Log.Error("SocialHandleLogic.OnNetNotifyPlayFamilyEffect unknown type:" + notify.family_type);
                break;
        }
    }
    /// <summary>
    /// Type 2 uses prompt 9202, which is the same ID the join invitation uses. Every other type
    /// uses 9201.
    /// </summary>
    private void OnNetNotifyBuildFamily(NotifyBuildFamily ntf) {
        int strID = 9201;
        if (ntf.family_member_type == 2) {
            strID = 9202;
        }
        familyType = ntf.family_member_type;
        partyID = ntf.party_id;
        hostRoleID = ntf.host_role_id;
        // Empty if the host is not the main player, not a visible player, not a team member and
        // not in either social list.
        string hostRoleName = GetRoleName(ntf.host_role_id);
        World.SystemInfoArgs args = new World.SystemInfoArgs(1);
        args.SetValue(0, hostRoleName);
        // Accept and refuse both end in DoAnswerRequest, which sends the fields saved just above.
        SystemInfoManager.Instance().ShowSystemInfo(strID, args,
            new Callback(OnAccept), new Callback(OnRefuse));
    }
    private void OnAccept() {
        DoAnswerRequest(true);
    }
    private void OnRefuse() {
        DoAnswerRequest(false);
    }
    /// <summary>
    /// Sends the answer from the saved fields, so it reflects the latest build or invite
    /// notification rather than the prompt being clicked.
    /// </summary>
    private void DoAnswerRequest(bool isAgree) {
        NotifyAnswerBuildFamily req = new NotifyAnswerBuildFamily();
        req.family_member_type = familyType;
        req.party_id = partyID;
        req.host_role_id = hostRoleID;
        req.is_agree = isAgree;
        World.CommManager.Instance().Send(req);
    }
    /// <summary>
    /// Type 1 is the couple bond, matching case 1 in GetSocialInstManager.
    /// </summary>
    public static bool IsCouple(ushort fmType) {
        return (fmType == 1);
    }
    /// <summary>
    /// Type 2 is the brotherhood bond, matching case 2 in GetSocialInstManager.
    /// </summary>
    public static bool IsBrotherhood(ushort fmType) {
        return (fmType == 2);
    }
    private void OnNetReplyBuildFamily(ReplyBuildFamily ntf) {
        if (ntf.result_code == 1) {
            ShowWarningMsg(9257);
        } else {
            // The expiry time is cast to int and forwarded as cd, which only code 19 reads. The
            // names list becomes the params array, so exactly two names under code 5 select
            // message 9231.
            HandleSocialErrorCode(ntf.family_member_type, ntf.result_code, 0, 0, (int)ntf.party_cd_expire_time,
                ntf.result_names.ToArray());
        }
    }
    /// <summary>
    /// On success, a forced quit leaves the bond at once. Otherwise only quit_time is recorded on
    /// the manager and the bond stays.
    /// </summary>
    private void OnNetReplyQuitFamily(ReplyQuitFamily ntf) {
        if (ntf.result_code == 1) {
            World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
            if (socialManager == null) {
                return;
            }
            if (ntf.is_force_quit) {
                socialManager.LeaveSocial();
            } else {
                socialManager.SetQuitTime((int)ntf.quit_time);
            }
        } else {
            HandleSocialErrorCode(ntf.family_member_type, ntf.result_code);
        }
    }
    /// <summary>
    /// result_code is not checked, and the recorded quit time is reset to 0 for the given type.
    /// </summary>
    private void OnNetReplyCancelQuitFamily(ReplyCancelQuitFamily ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
        if (socialManager == null) {
            return;
        }
        socialManager.SetQuitTime(0);
    }
    /// <summary>
    /// Overwrites familyType and hostRoleID but leaves partyID unchanged, and DoAnswerJoin does not
    /// send a party.
    /// </summary>
    private void OnNetNotifyInviteJoinFamily(NotifyInviteJoinFamily ntf) {
        familyType = ntf.family_member_type;
        hostRoleID = ntf.host_role_id;
        World.SystemInfoArgs args = new World.SystemInfoArgs(1);
        args.SetValue(0, ntf.host_role_name);
        SystemInfoManager.Instance().ShowSystemInfo(9202, args,
            new Callback(OnAgree), new Callback(OnRefuse2));
    }
    private void OnAgree() {
        DoAnswerJoin(true);
    }
    private void OnRefuse2() {
        DoAnswerJoin(false);
    }
    /// <summary>
    /// Sends type, host and choice from the fields saved by the latest notification that set them.
    /// </summary>
    private void DoAnswerJoin(bool isAgree) {
        NotifyAnswerJoinFamily req = new NotifyAnswerJoinFamily();
        req.family_member_type = familyType;
        req.host_role_id = hostRoleID;
        req.is_agree = isAgree;
        World.CommManager.Instance().Send(req);
    }
    /// <summary>
    /// On failure, the target's id and name are forwarded. The id is tried first and the name is
    /// the fallback.
    /// </summary>
    private void OnNetReplyInviteJoinFamily(ReplyInviteJoinFamily ntf) {
        if (ntf.result_code == 1) {
            ShowWarningMsg(9257);
        } else {
            HandleSocialErrorCode(ntf.family_member_type, ntf.result_code, 0, ntf.tar_role_id, 0, ntf.tar_role_name);
        }
    }
    /// <summary>
    /// The fields are updated here, but the answer is sent through ReplyTransfer with arguments
    /// supplied by the request entry, not from these fields.
    /// </summary>
    private void OnNetNotifyCallFamilyMember(NotifyCallFamilyMember ntf) {
        familyType = ntf.family_member_type;
        hostRoleID = ntf.host_role_id;
        string hostRoleName = GetRoleName(ntf.host_role_id);
        RequestLogic.Instance().AddSocialCallRequest(ntf.family_member_type, ntf.host_role_id, hostRoleName);
    }
    /// <summary>
    /// Public answer path for call requests queued by OnNetNotifyCallFamilyMember. The caller
    /// supplies type, host id and choice.
    /// </summary>
    public void ReplyTransfer(ushort type, ulong roleID, bool isAgree) {
        NotifyAnswerCallFamilyMember req = new NotifyAnswerCallFamilyMember();
        req.family_member_type = type;
        req.host_role_id = roleID;
        req.is_agree = isAgree;
        World.CommManager.Instance().Send(req);
    }
    /// <summary>
    /// Shows the message with no arguments and no accept or refuse callbacks.
    /// </summary>
    private void ShowWarningMsg(int strID) {
        SystemInfoManager.Instance().ShowSystemInfo(strID, (World.SystemInfoArgs)null, null, null);
    }
    private void ShowWarningMsg(int strID, string arg0) {
        World.SystemInfoArgs args = new World.SystemInfoArgs(1);
        args.SetValue(0, arg0);
        SystemInfoManager.Instance().ShowSystemInfo(strID, args, null, null);
    }
    /// <summary>
    /// Fills slots 0 and 1 in order, for messages such as 9231 that take two names.
    /// </summary>
    private void ShowWarningMsg(int strID, string arg0, string arg1) {
        World.SystemInfoArgs args = new World.SystemInfoArgs(2);
        args.SetValue(0, arg0);
        args.SetValue(1, arg1);
        SystemInfoManager.Instance().ShowSystemInfo(strID, args, null, null);
    }
    /// <summary>
    /// Full snapshot of one bond. Level, exp, call count and start time are applied first, and then
    /// each listed member is added. An unknown type stops everything, including the event message.
    /// </summary>
    private void OnNetNotifyFamilyMemberList(NotifyFamilyMemberList ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_data.family_member_type);
        if (socialManager == null) {
            return;
        }
        socialManager.SetSocialLevel(ntf.family_data.family_level);
        socialManager.SetIntimacy(ntf.family_data.family_exp);
        socialManager.SetTransferCount(ntf.family_data.call_count);
        socialManager.SetStartTime((int)ntf.family_data.build_time);
        foreach (TELNERIO.Common.FamilyDef.FamilyMemberData member in ntf.family_data.member_list) {
            socialManager.AddSocialInst(member);
        }
        // family_event 3 shows 9238. Event 2 shows a type-specific message and closes that type's
        // apply dialog. Other events only update data.
        switch (ntf.family_event) {
            case 3:
                ShowWarningMsg(9238);
                break;
            case 2:
                switch (ntf.family_data.family_member_type) {
                    case 1:
                        ShowWarningMsg(9216);
                        CoupleLogic.Instance().CloseApplyDialog();
                        break;
                    case 2:
                        ShowWarningMsg(9235);
                        BrotherhoodLogic.Instance().CloseApplyDialog();
                        break;
                }
                break;
        }
    }
    /// <summary>
    /// Updates level and exp together from one message.
    /// </summary>
    private void OnNetNotifyFamilyLevelExpChange(NotifyFamilyLevelExpChange ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
        if (socialManager == null) {
            return;
        }
        socialManager.SetSocialLevel(ntf.family_level);
        socialManager.SetIntimacy(ntf.family_exp);
    }
    private void OnNetNotifyFamilyCallCountChange(NotifyFamilyCallCountChange ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
        if (socialManager == null) {
            return;
        }
        socialManager.SetTransferCount(ntf.call_count);
    }
    /// <summary>
    /// After a removal, one or fewer remaining entries dissolve the bond. For example, a two-person
    /// couple that loses the partner has a count of 1 and calls LeaveSocial.
    /// </summary>
    private void OnNetNotifyFamilyMemberChange(NotifyFamilyMemberChange ntf) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(ntf.family_member_type);
        if (socialManager == null) {
            return;
        }
        if (ntf.is_add) {
            socialManager.AddSocialInst(ntf.change_member);
        } else {
            socialManager.RemoveSocialInst(ntf.change_member.role_id);
            if (socialManager.SocialInstDictionary.Count <= 1) {
                socialManager.LeaveSocial();
            }
        }
    }
    /// <summary>
    /// Every code is logged on entry, and unmatched codes are logged a second time in default. For
    /// codes 9 and 17, a type other than 1 or 2 shows nothing.
    /// </summary>
    private void HandleSocialErrorCode(ushort fmType, ushort retCode, ushort mapID = 0, ulong roleID = 0, int cd = 0, params string[] names) {
        Module.Log.Error("SocialHandleLogic.HandleSocialErrorCode :" + retCode);
        switch (retCode) {
            case 2:
                ShowWarningMsg(1005);
                break;
            case 3:
                ShowWarningMsg(1004);
                break;
            case 5:
                // Exactly two names fill both slots of 9231. Otherwise a single name is resolved
                // from roleID, then names[0], then the main player.
                if (names != null && names.Length == 2) {
                    ShowWarningMsg(9231, names[0], names[1]);
                } else {
                    string roleName1 = GetRoleName(roleID, names);
                    ShowWarningMsg(9210, roleName1);
                }
                break;
            case 6:
                string roleName2 = GetRoleName(roleID, names);
                ShowWarningMsg(9232, roleName2);
                break;
            // Couples reuse the code 5 logic. Any other type uses the code 6 message 9232.
            case 4:
                if (IsCouple(fmType)) {
                    if (names != null && names.Length == 2) {
                        ShowWarningMsg(9231, names[0], names[1]);
                    } else {
                        string roleName3 = GetRoleName(roleID, names);
                        ShowWarningMsg(9210, roleName3);
                    }
                } else {
                    string roleName4 = GetRoleName(roleID, names);
                    ShowWarningMsg(9232, roleName4);
                }
                break;
            case 8:
                ShowWarningMsg(9236);
                break;
            case 9:
                string roleName5 = GetRoleName(roleID, names);
                if (IsCouple(fmType)) {
                    ShowWarningMsg(9213, roleName5);
                }
                if (IsBrotherhood(fmType)) {
                    ShowWarningMsg(9234, roleName5);
                }
                break;
            case 12:
                string roleName6 = GetRoleName(roleID, names);
                ShowWarningMsg(9217, roleName6);
                break;
            case 16:
                string roleName7 = GetRoleName(roleID, names);
                ShowWarningMsg(9219, roleName7);
                break;
            case 17:
                if (IsCouple(fmType)) {
                    ShowWarningMsg(9212);
                }
                if (IsBrotherhood(fmType)) {
                    ShowWarningMsg(9233);
                }
                break;
            case 18:
                ShowWarningMsg(9218);
                break;
            case 19:
                // cd holds the expiry time forwarded from ReplyBuildFamily. ServerTime turns it
                // into a remaining time, which fills the single slot of 9204.
                int leftTime = World.WorldSingleton<World.ServerTime>.Instance().GetRemainTime(cd);
                World.SystemInfoArgs args = new World.SystemInfoArgs(1);
                args.SetValue(0, leftTime);
                SystemInfoManager.Instance().ShowSystemInfo(9204, args, null, null);
                break;
            case 24:
                ShowWarningMsg(9222);
                break;
            case 23:
                ShowWarningMsg(9223);
                break;
            case 22:
                ShowWarningMsg(9224);
                break;
            case 25:
                ShowWarningMsg(9259);
                break;
            case 11:
                string roleName8 = GetRoleName(roleID, names);
                ShowWarningMsg(9229, roleName8);
                break;
            case 28:
                string roleName9 = GetRoleName(roleID, names);
                ShowWarningMsg(9260, roleName9);
                break;
            default:
                Module.Log.Error("SocialHandleLogic.HandleSocialErrorCode :" + retCode);
                break;
        }
    }
    /// <summary>
    /// Type 1 maps to CoupleManager and type 2 to BrotherhoodManager. Any other value is logged and
    /// gives null, which every caller checks before use.
    /// </summary>
    private World.Social.SocialInstManager GetSocialInstManager(ushort fmType) {
        switch (fmType) {
            case 1:
                return World.Social.CoupleManager.Instance();
            case 2:
                return World.Social.BrotherhoodManager.Instance();
        }
        Module.Log.Error("SocialHandleLogic.GetSocialInstManager unknown social:" + fmType);
        return null;
    }
    /// <summary>
    /// Looks up one member in the manager for the given type, or returns null if the type is
    /// unknown.
    /// </summary>
    private World.Social.SocialInst GetSocialInst(ushort fmType, ulong roleID) {
        World.Social.SocialInstManager socialManager = GetSocialInstManager(fmType);
        if (socialManager == null) {
            return null;
        }
        return socialManager.GetSocialInst(roleID);
    }
    /// <summary>
    /// Tries the main player, then visible players, then the team, then both social lists. Each
    /// step runs only while the name is still empty. Within the social step, a brotherhood entry
    /// overwrites a couple entry for the same role. Returns an empty string if nothing matches.
    /// </summary>
    private string GetRoleName(ulong roleID) {
        string name = string.Empty;
        if (roleID == World.AoI.MainPlayer.Instance().GetRoleID()) {
            name = World.AoI.MainPlayer.Instance().GetName();
        }
        if (string.IsNullOrEmpty(name)) {
            World.AoI.Player player = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetPlayerObject(roleID);
            if (player != null) {
                name = player.GetName();
            }
        }
        if (string.IsNullOrEmpty(name)) {
            World.TeamMember member = World.WorldSingleton<World.TeamDataManager>.Instance().GetTeamMember(roleID, false);
            if (member != null) {
                name = member.roleName;
            }
        }
        if (string.IsNullOrEmpty(name)) {
            World.Social.SocialInst inst = World.Social.CoupleManager.Instance().GetSocialInst(roleID);
            if (inst != null) {
                name = inst.roleName;
            }
            inst = World.Social.BrotherhoodManager.Instance().GetSocialInst(roleID);
            if (inst != null) {
                name = inst.roleName;
            }
        }
        return name;
    }

    /// <summary>
    /// The order is: a lookup by roleID when it is nonzero, then names[0], then the main player's
    /// own name. For example, roleID 0 with names ["A"] gives "A", while roleID 0 with no names
    /// gives the main player's name.
    /// </summary>
    private string GetRoleName(ulong roleID, params string[] names) {
        string name = string.Empty;
        if (roleID != 0L) {
            name = GetRoleName(roleID);
        }
        if (!string.IsNullOrEmpty(name)) {
            return name;
        }
        if (names != null && names.Length >= 1) {
            name = names[0];
        }
        if (string.IsNullOrEmpty(name)) {
            name = World.AoI.MainPlayer.Instance().GetName();
        }
        return name;
    }
    /// <summary>
    /// Returns the first team member whose id differs from the main player's. It returns null when
    /// there is no team, and also when the loop finds only the main player, which is logged.
    /// </summary>
    public World.TeamMember GetAnotherTeamMember() {
        if (!World.WorldSingleton<World.TeamDataManager>.Instance().HasTeam()) {
            return null;
        }
        System.Collections.Generic.List<World.TeamMember> members = World.WorldSingleton<World.TeamDataManager>.Instance().TeamMemberList;
        foreach (World.TeamMember member in members) {
            if (member.roleID != World.AoI.MainPlayer.Instance().GetRoleID()) {
                return member;
            }
        }
        Module.Log.Error("SocialHandleLogic.GetAnotherTeamMember can't find another");
        return null;
    }

 

}
}
