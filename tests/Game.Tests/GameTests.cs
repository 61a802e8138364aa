using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DataSheet;
using Game.GameLogic;
using Net;
using PKit;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.MailDef;
using TELNERIO.Common.MallDef;
using TELNERIO.Common.QuestDataDef;
using TELNERIO.Common.TeamDef;
using UnityEngine;
using World;
using World.AoI;
using World.Guild;
using World.Item;
using World.Mall;
using Xunit;
using C2OS_Common = TELNERIO.Proto.C2OS_Common;
using C2OS_MAIL = TELNERIO.Proto.C2OS_MAIL;
using C2OS_MG = TELNERIO.Proto.C2OS_MG;
using C2OS_Team = TELNERIO.Proto.C2OS_Team;
using C2SS_Item = TELNERIO.Proto.C2SS_Item;
using C2SS_Pet = TELNERIO.Proto.C2SS_Pet;
using C2SS_Quest = TELNERIO.Proto.C2SS_Quest;
using CS2C_Channel = TELNERIO.Proto.CS2C_Channel;
using OS2C_Common = TELNERIO.Proto.OS2C_Common;
using OS2C_MAIL = TELNERIO.Proto.OS2C_MAIL;
using OS2C_MG = TELNERIO.Proto.OS2C_MG;
using OS2C_Team = TELNERIO.Proto.OS2C_Team;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using SS2C_Item = TELNERIO.Proto.SS2C_Item;
using SS2C_Pet = TELNERIO.Proto.SS2C_Pet;
using SS2C_Quest = TELNERIO.Proto.SS2C_Quest;

namespace Game.Tests
{
    /// <summary>
    /// The game's global tables loaded, the play scene as the player stand-in builds it ("Sword"
    /// with the engine managers and the debug switches, client pre-checks on), the logics of the
    /// play step (GameStepPlay builds them all, once), the main player (role 1000, level 30),
    /// and the game's CommManager connected to a listener on 127.0.0.1, where what the logics
    /// send is read.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public const ulong ROLE = 1000, AOI = 2000;
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly TcpClient _peer;
        private readonly CommFrame _frames = new CommFrame();
        private readonly List<MemoryStream> _got = new List<MemoryStream>();
        private static bool _joined;

        public Play()
        {
            Server.Globals();
            EngineLoop.Reset();
            var sword = new GameObject("Sword");
            sword.AddComponent<Engine.ResourceManager>();
            sword.AddComponent<Engine.EntityManager>();
            CommManager comm = new GameObject("World").AddComponent<CommManager>();
            // It registers its messages in Awake, so the scene gets it once.
            if (DebugLogic.Instance() == null) sword.AddComponent<DebugLogic>();
            if (!_joined)
            {
                _joined = true;
                var dialogs = new GameObject("DialogManager");
                foreach (string layer in new[] { "CommonLayer", "MaskLayer", "ExcludeLayer", "AlwaysShowLayer" }) new GameObject(layer).transform.parent = dialogs.transform;
                dialogs.AddComponent<Game.UI.DialogManager>();
                new Game.GameStep.GameStepPlay();
            }
            MainPlayer player = new GameObject("MainPlayer").AddComponent<MainPlayer>();
            player.SetAoIID(AOI);
            player.GetRoleData().id = ROLE;
            player.GetRoleData().level = 30;
            player.GetRoleData().name = "我";

            _listener.Start();
            using (TestSupport.IsolatedMessages())
            {
                bool up = false;
                MessageCenter.Instance().Register<NetConnected>(m => up = true);
                comm.Connect("127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port);
                _peer = _listener.AcceptTcpClient();
                Assert.True(TestSupport.FramesUntil(() => up));
            }
            _peer.GetStream().ReadTimeout = 5000;
        }

        /// <summary>The next request sent but those with the message id skip, which must be a T.</summary>
        public T Read<T>(ushort skip = 0) where T : Message, new()
        {
            var buf = new byte[4096];
            MemoryStream frame;
            do
            {
                while (_got.Count == 0)
                {
                    int n = _peer.GetStream().Read(buf, 0, buf.Length);
                    Assert.True(n > 0);
                    _frames.ReadFrames(buf, 0, n, _got);
                }
                frame = _got[0];
                _got.RemoveAt(0);
            } while (skip != 0 && new BinaryStreamReader(frame).InspectMessageID() == skip);
            var msg = new T();
            Assert.Equal(msg.messageID(), new BinaryStreamReader(frame).InspectMessageID());
            frame.Position = 0;
            new BinaryStreamReader(frame).ReadMessage(msg);
            return msg;
        }

        public void Dispose()
        {
            // A pet left fighting would make later scenes' bag changes check its reincarnation
            // against whatever parameters they load.
            PetManager.Instance().Clear();
            EngineLoop.Reset();
            _peer.Close();
            _listener.Stop();
        }
    }

    public class GameTests
    {
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT, S = BinarySheet.COLUMN_TYPE_STRING;

        [Fact]
        public void Bag()
        {
            Server.Items(new object[] { 501, "药" });
            using (var play = new Play())
            {
                BagLogic.Instance().Clear();
                Server.Send(new SS2C_Item.NotifyInitContainerInfo
                {
                    container_type = Data.ItemDefine.CONTAINER_TYPE_PACK, slot_count = 20,
                    item_list = new List<ItemInstData> { new ItemInstData { inst_id = 7, template_id = 501, global_index = ContainerHelper.BAG_START_POS, stack_count = 3 } }
                });
                Assert.Equal(20, BagManager.Instance().GetOpenSlotCount());
                ItemInst item = BagManager.Instance().GetItemInstBySlot(0);
                Assert.Equal(7ul, item.inst_id);
                Assert.Equal(3, BagManager.Instance().GetItemCountByTemplateID(501));

                Assert.True(ItemLogic.Instance().UseItem(item, 2));
                var use = play.Read<C2SS_Item.RequestUseItem>();
                Assert.Equal(ContainerHelper.BAG_START_POS, use.src_global_index);
                Assert.Equal(2, use.use_count);
            }
        }

        [Fact]
        public void Mail()
        {
            using (var play = new Play())
            {
                MailLogic.Instance().Clear();
                Server.Send(new OS2C_MAIL.ReplyMailProfileList { mail_profile_list = new List<MailDataProfile> { new MailDataProfile { mail_id = 4, is_plain = true } } });
                Server.Send(new OS2C_MAIL.NotifyUnreadMails { unread_mails_num = 1, total_num = 1 });
                // Reading a mail the client knows as unread takes one off the count.
                Server.Send(new OS2C_MAIL.ReplyReadMail { mail_data = new MailDetailData { mail_id = 4, has_read = true, content = "hello" } });
                Assert.Equal(0, MailInstManager.Instance().GetUnreadCount());
                Assert.Equal("hello", MailInstManager.Instance().GetMailInst(4).content);

                // A mail the client holds is updated in place, not added twice.
                Server.Send(new OS2C_MAIL.ReplyMailProfileList { mail_profile_list = new List<MailDataProfile> { new MailDataProfile { mail_id = 4, has_read = true, is_plain = true, title = "b" } } });
                Assert.Single(MailInstManager.Instance().MailInsts);
                Assert.Equal("b", MailInstManager.Instance().GetMailInst(4).title);

                MailLogic.Instance().OnTriggerDelMail(4);
                Assert.Equal(new ulong[] { 4 }, play.Read<C2OS_MAIL.RequestDelMail>().del_mail_list.ToArray());
                Server.Send(new OS2C_MAIL.NotifyDelMail { del_mail_list = new List<ulong> { 4 } });
                Assert.Null(MailInstManager.Instance().GetMailInst(4));
            }
        }

        [Fact]
        public void Team()
        {
            using (var play = new Play())
            {
                TeamLogic.Instance().Clear();
                Server.Send(new OS2C_Team.NotifyTeamInfo
                {
                    team_id = 12, leader_role_id = Play.ROLE,
                    team_members = new List<TeamMemberProfile> { new TeamMemberProfile { role_id = 101, name = "乙", is_online = true } }
                });
                Assert.True(TeamDataManager.Instance().HasTeam());
                Assert.True(TeamDataManager.Instance().IsLeader());
                Assert.Equal(2, TeamDataManager.Instance().GetOnlineCount());
                Assert.Equal("乙", TeamDataManager.Instance().GetTeamMember(101, true).roleName);

                TeamLogic.Instance().RequestCreateTeam();
                play.Read<C2OS_Team.RequestBuildTeam>();
            }
        }

        [Fact]
        public void Guild()
        {
            using (var play = new Play())
            {
                GuildLogic.Instance().Clear();
                // Joining a guild stores it and asks for its details.
                Server.Send(new OS2C_MG.NotifyMGProfileInfo { mg_id = 77, mg_name = "青云", is_login = true });
                Assert.True(GuildDataManager.Instance().HasGulid());
                Assert.Equal("青云", GuildDataManager.Instance().ginfo.mg_name);
                Assert.Equal(77ul, MainPlayer.Instance().GetGuildID());
                play.Read<C2OS_MG.RequestMGInfo>();
            }
        }

        [Fact]
        public void Chat()
        {
            using (var play = new Play())
            {
                Server.Send(new CS2C_Channel.NotifyPlayerSpeak { channel_type = 1, speaker_id = 5, speaker_name = "甲", content = "你好" });
                List<ChatInst> world = ChatInstManager.Instance().GetChatInstContainer(1);
                ChatInst said = world[world.Count - 1];
                Assert.Equal("你好", said.content);
                Assert.Equal("[fff][世界][url=R5][u]甲[/u][/url]:你好[-]", said.showContent);
            }
        }

        [Fact]
        public void Quest()
        {
            Server.Table(Data.QuestTemplateData.Instance(), new[] { "QuestTemplateID", "QuestName" }, new[] { I, S }, new object[] { 10, "寻人" });
            using (var play = new Play())
            {
                Server.Send(new SS2C_Quest.NotifyInitQuest
                {
                    finisheds = new List<SS2C_Quest.FinishQuest> { new SS2C_Quest.FinishQuest { quest_id = 3, finish_count = 1 } },
                    accepteds = new List<QuestData> { new QuestData { quest_id = 10 } }
                });
                Assert.True(QuestDataManager.Instance().IsQuestFinish(3));
                Assert.Equal("寻人", QuestDataManager.Instance().GetQuestData(10).questTemplate.QuestName);

                QuestLogic.Instance().RequestDropQuest(10);
                Assert.Equal(10, play.Read<C2SS_Quest.RequestDropQuest>().quest_id);
            }
        }

        [Fact]
        public void Pet()
        {
            Server.Table(Data.PetTemplateData.Instance(), new[] { "PetTemplateID", "PetStarLevel", "PetFunctionType" }, new[] { I, I, I },
                new object[] { 30, 0, (int)TELNERIO.Common.PetDef.PetFunctionType.FIGHT });
            Server.Table(Data.PetDisplayData.Instance(), new[] { "PetTemplateID", "Level" }, new[] { I, I }, new object[] { 30, 0 });
            using (var play = new Play())
            {
                PetManager.Instance().Clear();
                // With no pet fighting, a pet that arrives is sent to fight, unless it is too far
                // above the player's level.
                Server.Send(new SS2C_Pet.ReplyPetList
                {
                    owner_aoi_id = Play.AOI, pet_house_type = (ushort)TELNERIO.Common.PetDef.PetHouseType.CARRY,
                    pet_list = new List<TELNERIO.Common.PetInstDef.PetInst> { new TELNERIO.Common.PetInstDef.PetInst { PetInstID = 89, PetTemplateID = 30, Level = 40 }, new TELNERIO.Common.PetInstDef.PetInst { PetInstID = 88, PetTemplateID = 30, Level = 10 } }
                });
                Assert.Equal(40, PetManager.Instance().GetPetInst(89).Level);
                var fight = play.Read<C2SS_Pet.RequestPetFight>();
                Assert.Equal(88ul, fight.pet_id);
                Assert.False(fight.is_cancel);
                Server.Send(new SS2C_Pet.NotifyPetFight { pet_id = 88 });
                Assert.Equal(88ul, PetManager.Instance().GetFightPetID());

                PetLogic.Instance().RequestSetPetFight(PetManager.Instance().GetPetInst(88), false);
                Assert.True(play.Read<C2SS_Pet.RequestPetFight>().is_cancel);
            }
        }

        [Fact]
        public void MallWithPaymentLeftUnpaid()
        {
            Server.Table(Data.PayData.Instance(), new[] { "GoodsID", "Name", "Price" }, new[] { I, S, I }, new object[] { 6, "钻石", 6 });
            using (var play = new Play())
            {
                MallLogic.Instance().Clear();
                PayLogic.Instance().Clear();
                Server.Send(new OS2C_Common.ReplyMallCatalog
                {
                    result_code = 1,
                    mall_catalog_data = new MallCatalogData { catalog_ver_str = "v1", class_list = new List<MallClassData> { new MallClassData { class_id = 1, class_name = "热卖" }, new MallClassData { parent_class_id = 1, class_id = 2 } } }
                });
                Assert.Equal("v1", MallInstManager.Instance().GetCatalogVersion());
                Assert.Equal(1, MallInstManager.Instance().GetFirstMallClass().GetClassID());
                // A new catalog makes the logic ask for the hot page of it.
                Assert.Equal("v1", play.Read<C2OS_Common.RequestMallPageData>().catalog_ver_str);

                // Off the mobile platforms the account is internal, so the top-up takes the sandbox
                // path, whose dialog does nothing: nothing is bought and nothing goes to the server;
                // the next request is the catalog asked again.
                PayLogic.Instance().OnTriggerButton(6);
                Assert.False(WorldSingleton<PayDataManager>.Instance().HasBuyGoods(6));
                Server.Send(new OS2C_Common.ReplyMallCatalog { result_code = 2 });
                Assert.Equal("v1", play.Read<C2OS_Common.RequestMallCatalog>().catalog_ver_str);

                // The server's word that it was paid is what records it.
                Server.Send(new SS2C_Common.NotifyPayRechargeData { goods_id_list = new List<ushort> { 6 } });
                Assert.True(WorldSingleton<PayDataManager>.Instance().HasBuyGoods(6));
            }
        }
    }
}
