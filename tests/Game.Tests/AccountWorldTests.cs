/*
 * Drives the client's account-side logics through scripted traffic. Inside a Play scope, replies
 * go in with Server.Send and sheet rows with Server.Table, requests the client made are taken with
 * play.Read, and the logics' state is asserted. LoggedIn is the role tests' starting point: a step
 * manager plus a login reply carrying the given roles. The logics are singletons reached through
 * Instance(), so state set by one call is seen by the next.
 */
using System.Collections.Generic;
using DataSheet;
using Game.GameLogic;
using TELNERIO.Common.RoleDef;
using UnityEngine;
using World;
using Xunit;
using C2FEP_Login = TELNERIO.Proto.C2FEP_Login;
using C2SS_Common = TELNERIO.Proto.C2SS_Common;
using C2WS_Login = TELNERIO.Proto.C2WS_Login;
using DebugCommand = TELNERIO.Proto.DebugCommand;
using FEP2C_Login = TELNERIO.Proto.FEP2C_Login;
using SS2C_Common = TELNERIO.Proto.SS2C_Common;
using WS2C_Login = TELNERIO.Proto.WS2C_Login;

namespace Game.Tests
{
    public class AccountWorldTests
    {
        /// <summary>
        /// Shorthand for the integer column type, since every column passed to Server.Table in this
        /// class is an int.
        /// </summary>
        private static readonly byte I = BinarySheet.COLUMN_TYPE_INT;

        /// <summary>The account logged in with these roles, as the login reply brings them.</summary>
        private static void LoggedIn(params RoleDataWS[] roles)
        {
            // The manager is made only when none exists, so repeated calls reuse the existing one
            // instead of adding a second object.
            if (GameStep.GameStepManager.Instance() == null) new GameObject("Steps").AddComponent<GameStep.GameStepManager>();
            // The login step's logic registers its messages when it is made.
            LoginLogic.Instance();
            var list = new List<RoleSelectData>();
            // Each role gets its own RoleSelectData in the order given; with no roles the reply
            // carries an empty list.
            foreach (RoleDataWS r in roles) list.Add(new RoleSelectData { role_ws = r });
            Server.Send(new FEP2C_Login.ReplyAccountLogin { result = 1, roles = list });
        }

        [Fact]
        public void SwitchingRoleLogsTheRoleOutAndFetchesTheAccountsRoles()
        {
            using (var play = new Play())
            {
                LoggedIn(new RoleDataWS { id = 5, name = "甲" });
                // The test expects the logout request first and answers it with result 1. Only
                // after that answer does the client ask for the role list.
                LoginLogic.Instance().RequestPlayerLogout();
                play.Read<C2FEP_Login.RequestPlayerLogout>();
                Server.Send(new FEP2C_Login.ReplyPlayerLogout { result = 1 });
                play.Read<C2WS_Login.RequestRoleList>();
                // The new list replaces the one the login brought.
                Server.Send(new WS2C_Login.ReplyRoleList { result = 0, roles = new List<RoleSelectData> { new RoleSelectData { role_ws = new RoleDataWS { id = 5 } }, new RoleSelectData { role_ws = new RoleDataWS { id = 6 } } } });
                Assert.Equal(2, LoginLogic.Instance().GetAllRole().Count);
            }
        }

        [Fact]
        public void DeletedRoleCountsDownAndIsRecoveredBeforeEnteringWithIt()
        {
            using (var play = new Play())
            {
                LoggedIn(new RoleDataWS { id = 5, name = "甲" });
                LoginLogic.Instance().RequestDeleteRole(5);
                Assert.Equal(5ul, play.Read<C2WS_Login.RequestDeleteRole>().role_id);
                // The reply marks the role as deleting with a countdown of 600.
                Server.Send(new WS2C_Login.ReplyDeleteRole { result = 0, role_id = 5, role_status = RoleStatusHelper.FS_DELETING, destroy_overtime = 600 });
                RoleDataWS role = LoginLogic.Instance().GetAllRole()[0].role_ws;
                Assert.True(RoleStatusHelper.IsDeleting(role.role_status));
                // One second of Update takes the countdown from 600 to 599. The role is the same
                // object held in the list, so the change is seen through it.
                RoleSelectLogic.Instance().Update(1f);
                Assert.Equal(599, role.destroy_time);

                // Entering with a deleting role sends the recover request and then the enter
                // request, both before any reply, which is the order the two reads expect.
                RoleSelectLogic.Instance().OnClickedEnterButton();
                Assert.Equal(5ul, play.Read<C2WS_Login.RequestRecoverRole>().role_id);
                Assert.Equal(5ul, play.Read<C2WS_Login.RequestEnterScene>().role_id);
                Server.Send(new WS2C_Login.ReplyRecoverRole { result = 0, role_id = 5 });
                Assert.Equal(RoleStatusHelper.FS_NORMAL, RoleStatusHelper.GetRoleBaseStatus(role.role_status));
            }
        }

        [Fact]
        public void WorldTransferGoesToTheServerOnlyForAMapWithinTheRolesLevel()
        {
            Server.Table(Data.MapLogicData.Instance(), new[] { "LogicMapID", "MapType", "ReqLevelMin", "ReqLevelMax" }, new[] { I, I, I, I },
                new object[] { 2, 1, 1, 100 }, new object[] { 3, 1, 40, 100 });
            using (var play = new Play())
            {
                // The player is level 30: map 3 is refused by the client, map 2 is asked for.
                MapLogic.Instance().OnClickedAreaTransfer(3);
                MapLogic.Instance().OnClickedAreaTransfer(2);
                // Only one transfer request is read and it must carry map 2, so the earlier click
                // on map 3 must send nothing.
                Assert.Equal(2, play.Read<C2SS_Common.RequestWorldTransfer>().map_id);
            }
        }

        [Fact]
        public void SettingsApplyTheQualitysFrameRateAndKeepTheSoundChoice()
        {
            using (new Play())
            {
                Server.Table(Data.GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 9518, 20 }, new object[] { 9519, 25 }, new object[] { 9520, 30 });
                if (Engine.Audio.AudioSystem.Instance() == null) new GameObject("Audio").AddComponent<Engine.Audio.AudioSystem>();
                SystemConfigLogic config = SystemConfigLogic.Instance();
                config.SetSystemConfigQuality(0);
                // The quality goes from 0 to 2, so the asserted rate can only come from the second
                // call; 30 is the Parameter on the last sheet row.
                config.SetSystemConfigQuality(2);
                Assert.Equal(30, Application.targetFrameRate);
                config.SetSound(true);
                // Sound is turned on and then off, so the bit must have been set and then cleared
                // for the check below to read zero.
                config.SetSound(false);
                // Bit 2 of "OtherConfig" is the sound; a change is saved at once.
                Assert.Equal(0, PlayerPrefs.GetInt("OtherConfig") & 2);
            }
        }

        [Fact]
        public void ServerCommandsAreSentAsTyped()
        {
            using (var play = new Play())
            {
                // Client commands run here; "@" ones are sent as they are typed.
                DebugLogic.Instance().OnEnterCommand("MyPos;@npc_call,101,2");
                // Only the command after the semicolon is sent, with its @ removed; MyPos must
                // send nothing ahead of it.
                Assert.Equal("npc_call,101,2", play.Read<DebugCommand.RequestCommand>().command);
            }
        }

        [Fact]
        public void KillingAPlayerIsReportedToTheAnalytics()
        {
            using (new Play())
            {
                // The count is taken before the notice because the analytics records are shared
                // and may already hold entries from earlier tests.
                int before = game.GameAnalytics.getInstance().records.Count;
                Server.Send(new SS2C_Common.NotifyPlayerKillInfo { target_player_name = "乙" });
                List<KeyValuePair<string, object>> records = game.GameAnalytics.getInstance().records;
                Assert.Equal(before + 1, records.Count);
                Assert.Equal("2", records[records.Count - 1].Key);
            }
        }
    }
}
