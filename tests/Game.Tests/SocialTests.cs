/*
 * Drives the client's social features (chat channels, mail attachments, friends, requests, red
 * packets, couple and brotherhood bonds, team matching and calls) through two kinds of test. Most
 * tests open a Play scene, clear the logic singletons they touch, push server messages with
 * Server.Send and read the client's requests back with play.Read. Those reads must follow the
 * order in which requests leave the client. Where a test must show that nothing was sent, it asks
 * for a team build afterwards and reads that request, so any earlier message would be read in its
 * place and fail. The other tests script whole sessions for several roles through StartTests.Start
 * and search the printed output.
 */
using System.Collections.Generic;
using Game.GameLogic;
using TELNERIO.Common.FamilyDef;
using TELNERIO.Common.FriendDef;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.MailDef;
using TELNERIO.Common.RedPacketDef;
using World;
using Xunit;
using C2OS_Common = TELNERIO.Proto.C2OS_Common;
using C2OS_MAIL = TELNERIO.Proto.C2OS_MAIL;
using C2OS_Team = TELNERIO.Proto.C2OS_Team;
using OS2C_Common = TELNERIO.Proto.OS2C_Common;
using OS2C_Friend = TELNERIO.Proto.OS2C_Friend;
using OS2C_MAIL = TELNERIO.Proto.OS2C_MAIL;
using S2C_Common = TELNERIO.Proto.S2C_Common;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using C2SS_Team = TELNERIO.Proto.C2SS_Team;
using OS2C_Team = TELNERIO.Proto.OS2C_Team;

namespace Game.Tests
{
    public class SocialTests
    {
        private static readonly byte I = DataSheet.BinarySheet.COLUMN_TYPE_INT, S = DataSheet.BinarySheet.COLUMN_TYPE_STRING;

        [Fact]
        public void ChatRefusesTheTeamChannelWithoutATeam()
        {
            // Server.Send and play.Read work inside this Play scope, and disposing it ends the
            // scene before the next test.
            using (var play = new Play())
            {
                // Clearing the team state means no team is left over from another test, and the
                // refusal depends on the player having none.
                TeamLogic.Instance().Clear();
                // The team channel is chosen first because the send below is judged against the
                // channel picked here.
                ChatLogic.Instance().OnTriggerSendChannel((int)CHANNEL_TYPE.CHANNEL_TYPE_TEAM);
                Assert.False(ChatLogic.Instance().OnTriggerSendChat("hello team"));
                // Had the line gone out, it would be read here instead of the team request.
                TeamLogic.Instance().RequestCreateTeam();
                play.Read<C2OS_Team.RequestBuildTeam>();
            }
        }

        [Fact]
        public void MailWithMoneyAndAnItemIsKeptUntilTakenThenDeleted()
        {
            // Item template 1001 is registered before the scene opens, so the attachment's
            // template_id below names a known item.
            Server.Items(new object[] { 1001, "Potion" });
            using (var play = new Play())
            {
                MailLogic.Instance().Clear();
                BagLogic.Instance().Clear();
                // An empty pack of ten slots is set up before the mail arrives, ahead of the take
                // that moves the item out of the mail.
                Server.Send(new TELNERIO.Proto.SS2C_Item.NotifyInitContainerInfo { container_type = Data.ItemDefine.CONTAINER_TYPE_PACK, slot_count = 10, item_list = new List<ItemInstData>() });
                var item = new MailItemInstData { mail_item_slot_id = 0, item_inst_data = new ItemInstData { inst_id = 1, template_id = 1001, stack_count = 1 } };
                // The read reply stores mail 9 as read, holding 200 money and one item at
                // attachment slot 0, and either of those keeps the mail from being deleted.
                Server.Send(new OS2C_MAIL.ReplyReadMail { mail_data = new MailDetailData { mail_id = 9, has_read = true, ext_data = new MailExtData { money = 200, items = new List<MailItemInstData> { item } } } });
                // A mail still holding money or an item is not deleted: the next request is the take.
                MailLogic.Instance().OnTriggerDelMail(9);
                // Taking asks for money and items together with RequestTakeAllExt, keyed only by
                // the mail id.
                MailLogic.Instance().OnTriggerGetAttachment(9);
                Assert.Equal(9ul, play.Read<C2OS_MAIL.RequestTakeAllExt>().mail_id);
                // The reply marks the money and the item at idx 0 as taken, and idx matches the
                // attachment's mail_item_slot_id. The two asserts below check that the client then
                // zeroes the money and empties slot 0.
                Server.Send(new OS2C_MAIL.ReplyTakeAllExt { mail_id = 9, is_success_money_and_smoney = true, items_rlt = new List<TakeExtResult> { new TakeExtResult { idx = 0, is_success = true } } });
                Assert.Equal(0, MailInstManager.Instance().GetMailInst(9).money);
                Assert.True(MailInstManager.Instance().GetMailInst(9).GetAllAttachment()[0].IsEmpty());
                // With nothing left in the mail, the same delete trigger now sends a request whose
                // list holds only mail 9.
                MailLogic.Instance().OnTriggerDelMail(9);
                Assert.Equal(new ulong[] { 9 }, play.Read<C2OS_MAIL.RequestDelMail>().del_mail_list.ToArray());
            }
        }

        [Fact]
        public void FriendAddedByTheServerGoesOfflineWithItsNotice()
        {
            using (var play = new Play())
            {
                // Clearing the friend data makes Bob the only entry, so neither lookup below can
                // hit a leftover relation.
                FriendLogic.Instance().Clear();
                // A successful add of the friend type carries Bob's data in pr_data, with no
                // client request before it.
                Server.Send(new OS2C_Friend.ReplyHandlePersonalRelation
                {
                    result_code = 1, personal_relation_type = PersonalRelationType.PRT_FRIEND, is_add = true,
                    pr_data = new PersonalRelationData { role_id = 77, role_name = "Bob", level = 3, online = true }
                });
                // Bob is looked up by name here and by role id 77 after the notice, so both
                // lookups must reach the same stored entry.
                FriendData bob = FriendDataManager.Instance().GetFriendData(PersonalRelationType.PRT_FRIEND, "Bob");
                Assert.True(bob.online);
                // The notice names Bob by role id and name and carries online false, and the id
                // lookup below shows it reached the stored entry.
                Server.Send(new OS2C_Friend.NotifyOnOffLine { personal_relation_type = PersonalRelationType.PRT_FRIEND, role_id = 77, role_name = "Bob", online = false });
                Assert.False(FriendDataManager.Instance().GetFriendData(PersonalRelationType.PRT_FRIEND, 77).online);
            }
        }

        [Fact]
        public void TeamInviteIsListedAndAcceptedBackToItsSender()
        {
            using (var play = new Play())
            {
                RequestLogic.Instance().Clear();
                // No client request precedes this notice, and the sender's id, name and level end
                // up in a RequestData entry of allRequest.
                Server.Send(new S2C_Common.NotifyDeliverRequest { request_type = 1, request_sub_type = 2, sender_id = 55, sender_name = "Ann", sender_level = 4 });
                // Find gives null when no entry has sender 55, and the name check on the next line
                // would then throw.
                RequestData invite = RequestDataManager.Instance().allRequest.Find(r => r.senderID == 55);
                Assert.Equal("Ann", invite.senderName);
                // The accept is built from the stored type, sub type and sender, so the answer
                // echoes what the notice delivered.
                RequestLogic.Instance().OnTriggerAcceptRequest(invite.requestType, invite.requestSubType, invite.senderID);
                var answer = play.Read<C2OS_Common.RequestAnswerRequest>();
                Assert.Equal(55ul, answer.sender_id);
                Assert.Equal((ushort)2, answer.request_sub_type);
                Assert.True(answer.is_agree);
                // The answered request leaves the list, and it was the only one, so HasRequestData
                // turns false.
                Assert.False(RequestDataManager.Instance().HasRequestData());
            }
        }

        [Fact]
        public void RedPacketIsTakenByItsIdAndGoneOnTheReply()
        {
            using (var play = new Play())
            {
                // The notice alone registers packet 3 under its ser_id, with no request from the
                // client.
                Server.Send(new OS2C_Common.NotifyRedPacket { data = new RedPacketData { ser_id = 3, type = 1, sender_name = "Ann", bind_smoney = 50, count = 2, names = new List<string> { "Ann" } } });
                Assert.NotNull(RedPacketManager.Instance().GetRedPacket(3));
                RedPacketLogic.Instance().OnTriggerGetRedPacket(3);
                // The take request carries only the packet's ser_id, an unsigned value, hence the
                // 3u.
                Assert.Equal(3u, play.Read<C2OS_Common.RequestTakeRedPacket>().ser_id);
                // A reply with result_code 1 for ser_id 3 is followed by GetRedPacket(3) returning
                // null.
                Server.Send(new OS2C_Common.ReplyTakeRedPacket { ser_id = 3, result_code = 1 });
                Assert.Null(RedPacketManager.Instance().GetRedPacket(3));
            }
        }

        [Fact]
        public void CoupleBondFromTheServerHoldsThePartnerAsACoupleOnly()
        {
            using (var play = new Play())
            {
                // Both bond logics are cleared so that the null check on the brotherhood side
                // can't be met or broken by a stale entry.
                CoupleLogic.Instance().Clear();
                BrotherhoodLogic.Instance().Clear();
                var bob = new FamilyMemberData { role_id = 77, name = "Bob", job = 1, level = 3 };
                // With family_member_type 1 the member list fills the couple manager; the
                // brotherhood tests below send the same member with type 2.
                Server.Send(new SS2C_Common.NotifyFamilyMemberList { family_event = 2, family_data = new FamilyDataClient { family_member_type = 1, family_level = 1, member_list = new List<FamilyMemberData> { bob } } });
                Assert.True(World.Social.CoupleManager.Instance().HasSocial());
                Assert.Equal("Bob", World.Social.CoupleManager.Instance().GetSocialInst(77).roleName);
                // Role 77 is missing from the brotherhood manager, so the list went only to the
                // bond its type names.
                Assert.Null(World.Social.BrotherhoodManager.Instance().GetSocialInst(77));
            }
        }

        [Fact]
        public void CoupleApplyWithoutATeamSendsNothing()
        {
            using (var play = new Play())
            {
                // The player has no team here, which is the case the apply must refuse without
                // sending.
                TeamLogic.Instance().Clear();
                CoupleLogic.Instance().OnTriggerApply();
                // Had the apply gone out, it would be read here instead of the team request.
                TeamLogic.Instance().RequestCreateTeam();
                play.Read<C2OS_Team.RequestBuildTeam>();
            }
        }

        [Fact]
        public void GuildInviteFromTheHeadMenuReachesTheRoleWhoseYesJoinsIt()
        {
            // The player founds a guild, prays for its fund, raises Brotherhood (5 more members) and
            // invites friend from its head menu; friend says yes and reads the tech's limit too. friend
            // waits for the invite however long the player's steps take.
            string output = StartTests.Start("", new[] {
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem4/Button", "click GuildPanel/GuildPreviewDialog/JoinButton",
                "click GuildPanel/GuildListDialog/CreateButton", "click GuildPanel/GuildCreateDialog/JoinJustice",
                "type GuildPanel/GuildCreateDialog/GuildNameInput Jade", "click GuildPanel/GuildCreateDialog/CreateButton",
                "click GuildPanel/GuildDialog/ButtonBar/Tab2", "click GuildPanel/GuildDialog/GuildPrayPage/PrayListPanel/PrayList/ListItem0/Button", "wait 1",
                "click GuildPanel/GuildDialog/ButtonBar/Tab3", "click GuildPanel/GuildDialog/GuildTechPage/UpLevelButton", "wait 1",
                "click GuildPanel/GuildDialog/ButtonBar/Tab0", "click GuildPanel/GuildDialog/Close",
                "tapunit friend", "click MainUIPanel/TargetInfoDialog/ClickButton", "show MainUITopPanel/RightMenuDialog/List/ListItem5",
                "click MainUITopPanel/RightMenuDialog/List/ListItem5/Button", "wait 8",
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem4/Button", "show GuildPanel/GuildDialog/GuildInfoPage/MemberCount" }, new[] {
                "wait QuestTracePanel/QuestTraceDialog/Container/RequestButton",
                "click QuestTracePanel/QuestTraceDialog/Container/RequestButton", "show RequestPanel/RequestListDialog",
                "click RequestPanel/RequestListDialog/SubPanel/RequestList/ListItem0/AcceptButton", "wait 2",
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem4/Button", "show GuildPanel/GuildDialog/GuildInfoPage/MemberCount" });
            // The first step array is the player's and the second is friend's, and the output
            // mixes what each role's show steps print, with friend's lines tagged [Player friend].
            Assert.Contains("ListItem5 row: \"Invite to guild\"", output);
            // The invite text ends with the name typed in the create dialog, Jade.
            Assert.Contains("invites you to guild Jade.\"", output);
            // The 2 counts the founding player and friend; it is read from friend's own guild
            // page, so the join also reached the joiner's client.
            Assert.Contains("[Player friend]   MemberCount: \"Members: 2/55\"", output);
        }

        [Fact]
        public void NearbyTeamMatchedForALevelShowsItsTarget()
        {
            // friend matches for the Bandit Camp (its team waits there), ally leads a team with no
            // target; once both are in view, the player's nearby teams tab lists both teams, each
            // with its own target, also after a Refresh (which pools the rows and takes them again).
            string output = StartTests.Start("", new[] {
                "tapunit friend", "tapunit ally", "wait 20", "click QuestTracePanel/QuestTraceDialog/Container/Tab2",
                "click QuestTracePanel/QuestTraceDialog/Container/TeamInfoPage/TeamButton", "click TeamPanel/TeamDialog/ButtonBar/Tab3",
                "show TeamPanel/TeamDialog/SubPanel/RoleList/ListItem1", "show TeamPanel/TeamDialog/SubPanel/RoleList",
                "click TeamPanel/TeamDialog/RefreshButton", "show TeamPanel/TeamDialog/SubPanel/RoleList/ListItem1", "show TeamPanel/TeamDialog/SubPanel/RoleList" }, new[] {
                "click QuestTracePanel/QuestTraceDialog/Container/Tab2", "click QuestTracePanel/QuestTraceDialog/Container/TeamInfoPage/TeamButton",
                "click TeamPanel/TeamDialog/GotoTeamGameLevel", "click GameLevelPanel/GameLevelDialog/TeamGameLevelPage/SubPanel/Grid/ListItem0/Button",
                "click GameLevelPanel/TeamGameLevelDialog/MatchButton", "wait 120" }, ally: new[] {
                "click QuestTracePanel/QuestTraceDialog/Container/Tab2", "click QuestTracePanel/QuestTraceDialog/Container/TeamInfoPage/CreateTeamButton", "wait 120" });
            // Only output after the Refresh click is searched, so both rows must come back after
            // the pooled rows are taken again. IndexOf gives -1 if the click never ran, and
            // Substring(-1) then throws.
            string refreshed = output.Substring(output.IndexOf("> click TeamPanel/TeamDialog/RefreshButton"));
            // friend's team carries the target of its match, shown as the level's destination
            // text.
            Assert.Contains("row: \"friend\" \"Lv.1\" \"Members 1/5\" \"To Bandit Camp\"", refreshed);
            // ally created its team without a target, so the last column is empty.
            Assert.Contains("row: \"ally\" \"Lv.1\" \"Members 1/5\" \"\"", refreshed);
        }

        [Fact]
        public void MatchedTeamCallsInTheWorldChannelAndItsLineAnswersThatTeam()
        {
            // Map 1005 and a game level on it are registered before the scene, so the target id
            // 1005 below names a known map and level.
            Server.Table(Data.MapDisplayData.Instance(), new[] { "LogicMapID", "LogicMapName" }, new[] { I, S }, new object[] { 1005, "Camp" });
            Server.Table(Data.GameLevelTemplateData.Instance(), new[] { "GameLevelType", "GameLevelID", "MapID", "ReqLevel" }, new[] { I, I, I, I }, new object[] { 2, 1, 1005, 1 });
            using (var play = new Play())
            {
                // A team holds five (Public_GlobalParameter 311): one of one is not full.
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 311, 5 });
                TeamLogic.Instance().Clear();
                ChatLogic.Instance().Clear();
                // leader_role_id is Play.ROLE, so the player leads team 7 when the world call is
                // made.
                Server.Send(new OS2C_Team.NotifyTeamInfo { team_id = 7, member_status = 4, leader_role_id = Play.ROLE });
                // The match target arrives as a map id, and HasTeamTarget reports it as set.
                Server.Send(new OS2C_Team.NotifyTeamMatchTarMapID { tar_map_id = 1005 });
                Assert.True(TeamDataManager.Instance().HasTeamTarget());
                TeamGameLevelLogic.Instance().OnClickTeamWorldADButton();
                // The publish request is read to show that the call went out; its fields are not
                // checked.
                play.Read<TELNERIO.Proto.C2OS_Team.RequestPublishTeamWorldAD>();
                // Another team's call becomes a world line whose link answers that team.
                Server.Send(new OS2C_Team.NotifyTeamWorldAD { map_id = 1005, team_id = 9, role_name = "Ann" });
                // FindLast picks the newest line spoken by Ann, so an earlier line from the same
                // speaker can't satisfy the check.
                ChatInst line = ChatInstManager.Instance().chatInsts.FindLast(c => c.speakerName == "Ann");
                // The link holds the map id and then the team id, 1005 and 9 from the notice.
                Assert.Contains("{T1005,9}", line.content);
                // The link is passed without its braces, as map id then team id.
                ChatLogic.Instance().OnTriggerLink("T1005,9");
                var answer = play.Read<C2SS_Team.RequestAnswerTeamWorldAD>();
                // Both ids come back as ushort, hence the casts on 1005 and 9.
                Assert.Equal((ushort)1005, answer.map_id);
                Assert.Equal((ushort)9, answer.team_id);
            }
        }

        [Fact]
        public void TeamCallIsListedUntilItsAcceptIsAnswered()
        {
            using (var play = new Play())
            {
                // The expiry is sixty seconds past the current Unix time, so the call is still in
                // the future when it is listed and accepted.
                Server.Send(new OS2C_Common.NotifyCallTeamMember { host_role_id = 55, host_name = "Ann", map_id = 1, expire_time = (uint)(System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60) });
                Assert.True(CallTeamMemberManager.Instance().IsExistCallTeamMember());
                // The accept is keyed by the host's role id, 55, the one the notice carried.
                CallTeamMemberLogic.Instance().onTriggerAccept(55);
                var answer = play.Read<C2SS_Common.NotifyAnswerCallTeamMember>();
                Assert.Equal(55ul, answer.host_role_id);
                Assert.True(answer.is_agree);
                // After the server's Accept result code for host 55, the assert below finds no
                // call left.
                Server.Send(new S2C_Common.ReplyAnswerCallTeamMember { host_role_id = 55, result_code = (ushort)S2C_Common.ReplyAnswerCallTeamMember.EnumResultCode.Accept });
                Assert.False(CallTeamMemberManager.Instance().IsExistCallTeamMember());
            }
        }

        [Fact]
        public void GoldExchangeAndTeamCallNameTheDiamondsTheyTake()
        {
            // With 100 diamonds and no bound ones: a guild founded short of gold offers the gold
            // exchange, and the team's call is paid from the diamonds, as both notices say.
            string ok = "click ConfirmPanel/OKCancelConfirmDialog/OKButton";
            // The fourth argument sets the world's money for the run. friend's steps accept the
            // team invite sent from the player's menu, so the player has a team whose call the
            // InvitetButton sends.
            string output = StartTests.Start("", new[] {
                "tapunit friend", "click MainUIPanel/TargetInfoDialog/ClickButton", "click MainUITopPanel/RightMenuDialog/List/ListItem2/Button", "wait 4",
                "click MainUIPanel/SystemButtonDialog/ButtonContainer/ListItem4/Button", "click GuildPanel/GuildPreviewDialog/JoinButton",
                "click GuildPanel/GuildListDialog/CreateButton", "click GuildPanel/GuildCreateDialog/JoinJustice",
                "type GuildPanel/GuildCreateDialog/GuildNameInput Jade", "click GuildPanel/GuildCreateDialog/CreateButton",
                "show ConfirmPanel/OKCancelConfirmDialog", ok, "wait 2",
                "click QuestTracePanel/QuestTraceDialog/Container/TeamInfoPage/InvitetButton", "show ConfirmPanel/ConsumeNoticeDialog",
                "click ConfirmPanel/ConsumeNoticeDialog/OKButton", "wait 1", "show MainUIPanel/RoleInfoDialog/BarContainer/Assets" }, new[] {
                "click QuestTracePanel/QuestTraceDialog/Container/RequestButton",
                "click RequestPanel/RequestListDialog/SubPanel/RequestList/ListItem0/AcceptButton", "wait 60" }, new[] { "money 500 100 0" });
            Assert.Contains("Content: \"Not enough gold: exchange 1 times for 10 diamonds (bound ones first)?\"", output);
            Assert.Contains("Content: \"Call your team to you for 10 bound diamonds, or 10 diamonds when the bound ones are too few?\"", output);
            // 100 diamonds less 10 for the one gold exchange and 10 for the team call leaves 80,
            // since there are no bound diamonds to pay first.
            Assert.Contains("Assets/Smoney: \"80\"", output);
        }

        [Fact]
        public void CoupleRingsLevelPageListsItsEffectsUpToItsTop()
        {
            // The couple profile opened from the debug box, its ring (RankButton): the level page
            // raised twice to its top (the first raise's notices shown), and pressed once more.
            string raise = "click RingPanel/RingRemakeDialog/RingRemakePage/Remake";
            string output = StartTests.Start("", new[] {
                "key LeftControl+Alpha0", "type DebugPanel/DebugDialog/Command OpenDialog(100)", "key Return", "key LeftControl+Alpha0",
                "click CouplePanel/SocialProfileDialog/RankButton", "click RingPanel/RingRemakeDialog/ButtonBar/Tab1",
                "show RingPanel/RingRemakeDialog/RingRemakePage/PropertyListPanel", raise, "wait 1",
                "show MainUITopPanel/SystemNoticeDialog", raise, "wait 1",
                "show RingPanel/RingRemakeDialog/RingRemakePage/PropertyListPanel", raise, "wait 1", "show MainUITopPanel/SystemNoticeDialog" });
            // Before any raise, the first property, Attack, reads 0 now and 10 at the next level.
            Assert.Contains("ListItem0 row: \"Attack\" \"0\" \"10\"", output);
            Assert.Contains("SystemNotice/Label: \"The ring's level is raised.\"", output);
            Assert.DoesNotContain("The ring's level wasn't raised.", output);
            // After two raises the ring is at its top: Attack reads 20 and the next-level column
            // is empty.
            Assert.Contains("ListItem0 row: \"Attack\" \"20\" \"\"", output);
            // The third raise gets the top notice, and no failure notice appears anywhere in the
            // output.
            Assert.Contains("SystemNotice/Label: \"The ring's level is at its top.\"", output);
        }

        [Fact]
        public void BrotherhoodQuitWaitsUntilCancelledAndItsSummonsIsAnsweredFromTheRequestList()
        {
            using (var play = new Play())
            {
                BrotherhoodLogic.Instance().Clear();
                RequestLogic.Instance().Clear();
                var bob = new FamilyMemberData { role_id = 77, name = "Bob", job = 1, level = 3 };
                // Bob is set up as the one brotherhood member (type 2) before the quit is asked.
                Server.Send(new SS2C_Common.NotifyFamilyMemberList { family_data = new FamilyDataClient { family_member_type = 2, family_level = 1, member_list = new List<FamilyMemberData> { bob } } });
                BrotherhoodLogic.Instance().OnTriggerQuit();
                // The first press of quit asks for a normal quit, not a forced one.
                Assert.False(play.Read<C2SS_Common.RequestQuitFamily>().is_force_quit);
                // The successful reply carries a quit time, and from then on IsQuiting is true.
                Server.Send(new SS2C_Common.ReplyQuitFamily { family_member_type = 2, result_code = 1, quit_time = 2000000000 });
                Assert.True(World.Social.BrotherhoodManager.Instance().IsQuiting());
                // The same button now cancels; the cancel's reply ends the wait.
                BrotherhoodLogic.Instance().OnTriggerQuit();
                // The cancel names the bond by the same type 2.
                Assert.Equal((ushort)2, play.Read<C2SS_Common.RequestCancelQuitFamily>().family_member_type);
                Server.Send(new SS2C_Common.ReplyCancelQuitFamily { family_member_type = 2, result_code = 1 });
                Assert.False(World.Social.BrotherhoodManager.Instance().IsQuiting());
                // The summons goes into the request list, keyed by its host 77, and is not
                // answered at once.
                Server.Send(new SS2C_Common.NotifyCallFamilyMember { family_member_type = 2, host_role_id = 77 });
                RequestData summons = RequestDataManager.Instance().allRequest.Find(r => r.senderID == 77);
                // Accepting from the list answers with the bond type and host that the summons
                // gave.
                RequestLogic.Instance().OnTriggerAcceptRequest(summons.requestType, summons.requestSubType, summons.senderID);
                var answer = play.Read<C2SS_Common.NotifyAnswerCallFamilyMember>();
                Assert.Equal((ushort)2, answer.family_member_type);
                Assert.Equal(77ul, answer.host_role_id);
                Assert.True(answer.is_agree);
            }
        }

        [Fact]
        public void BrotherAsksARoleFoundByNameAndTakesTheDailyGiftOnce()
        {
            // Limit 182 has an upper limit of 1, so one taking of the gift reaches it; the table
            // is set before the scene opens.
            Server.Table(Data.RoleLimitData.Instance(), new[] { "LimitPropertyType", "ResetType", "UpperLimitValue" }, new[] { I, I, I }, new object[] { 182, 1, 1 });
            using (var play = new Play())
            {
                BrotherhoodLogic.Instance().Clear();
                var bob = new FamilyMemberData { role_id = 77, name = "Bob", job = 1, level = 3 };
                Server.Send(new SS2C_Common.NotifyFamilyMemberList { family_data = new FamilyDataClient { family_member_type = 2, family_level = 1, member_list = new List<FamilyMemberData> { bob } } });
                // The lookup by name is asked first, and the invite waits for the role list.
                RepeatNameLogic.Instance().RequestRoleRepeatName(RepeatNameLogic.OperationType.OT_BROTHERHOOD_INVITE, "Cid");
                Assert.Equal("Cid", play.Read<C2OS_Common.RequestRoleList>().target_name);
                // The list holds one role named Cid, and the next request read is the invite to
                // its id 78.
                Server.Send(new OS2C_Common.ReplyRoleList { role_list = new List<TELNERIO.Common.RoleDef.RoleIDAndName> { new TELNERIO.Common.RoleDef.RoleIDAndName { role_id = 78, name = "Cid" } } });
                Assert.Equal(78ul, play.Read<C2SS_Common.RequestInviteJoinFamily>().tar_role_id);
                // The first taking of the gift sends a request naming the brotherhood by type 2.
                BrotherhoodLogic.Instance().OnTriggerGetReward();
                Assert.Equal((ushort)2, play.Read<C2SS_Common.RequestTakeFamilyGift>().family_member_type);
                // Taken today (Role_LimitProperty 182 at its limit): the next request read is the team's.
                Server.Send(new TELNERIO.Proto.SS2C_Common.NotifyUpdateRoleLimitProperty { pros = new List<TELNERIO.Common.RoleDef.LimitProperty> { new TELNERIO.Common.RoleDef.LimitProperty { pro_type = 182, pro_value = 1 } } });
                BrotherhoodLogic.Instance().OnTriggerGetReward();
                TeamLogic.Instance().Clear();
                TeamLogic.Instance().RequestCreateTeam();
                play.Read<C2OS_Team.RequestBuildTeam>();
            }
        }
    }
}
