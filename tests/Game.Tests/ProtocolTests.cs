/*
 * Checks that login-protocol messages come back intact after being written to bytes and read
 * again. RoundTrip writes a message through PKitTests.Write and reads the bytes into a new
 * instance with BinaryStreamReader.ReadMessage. The test then compares fields of that copy,
 * including a nested list of roles built by Role.
 */
using System.Collections.Generic;
using PKit;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2FEP_Login;
using TELNERIO.Proto.WS2C_Login;
using Xunit;

namespace Game.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// The new() constraint supplies an empty instance for the reader to fill. Because the
        /// assertions look only at this copy, every matching field must have crossed the byte
        /// stream.
        /// </summary>
        private static T RoundTrip<T>(T msg) where T : Message, new()
        {
            var copy = new T();
            new BinaryStreamReader(PKitTests.Write(msg)).ReadMessage(copy);
            return copy;
        }

        private static RoleSelectData Role(ulong id, string name)
        {
            // Each role carries a negative destroy_time and a two-entry ushort list, so the signed
            // case and list length and order are both part of the round trip.
            var r = new RoleSelectData { role_ws = new RoleDataWS { id = id, name = name, portal_flag = "", job = 2, level = 30, destroy_time = -1 } };
            r.disp_items = new List<ushort> { 101, 202 };
            r.is_dress_visible = true;
            return r;
        }

        [Fact]
        public void LoginRequestAndRoleListReplyTravelFieldForField()
        {
            var login = new RequestAccountLogin { account = "tester", portal_flag = "p", platform_flag = "pc", flag = 3, from_val = 9, sign_time = 1700000000, sign_code = "", version = "1.0.0", device_id = "d", mac = "", idfa = "", device_type = "linux" };
            RequestAccountLogin sent = RoundTrip(login);
            Assert.Equal("tester", sent.account);
            Assert.Equal(1700000000u, sent.sign_time);
            Assert.Equal("linux", sent.device_type);

            // The two roles have non-ASCII names and the result is negative. The nested list must
            // keep its order (index 1 is the second role) and each role's own fields.
            var reply = new ReplyRoleList { roles = new List<RoleSelectData> { Role(1, "甲"), Role(2, "乙") }, result = -7 };
            ReplyRoleList got = RoundTrip(reply);
            Assert.Equal(-7, got.result);
            Assert.Equal(2, got.roles.Count);
            Assert.Equal("乙", got.roles[1].role_ws.name);
            Assert.Equal(30, got.roles[0].role_ws.level);
            Assert.Equal(-1, got.roles[0].role_ws.destroy_time);
            Assert.Equal(new ushort[] { 101, 202 }, got.roles[1].disp_items.ToArray());
            Assert.True(got.roles[0].is_dress_visible);
        }
    }
}
