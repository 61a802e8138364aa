/*
 * Runs the whole client through one scripted session as role Ann and then searches the text it
 * printed. The session covers a debug disconnect, the login notice, two server picks, a refused
 * empty account and a second entry with the same role. StartTests.Start runs the command strings
 * (key, type, click, show, step, wait, units) in order and returns the printed output. The
 * assertions search that single string, so they depend on the order in which lines were printed.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class LoginScreenTests
    {
        [Fact]
        public void DisconnectShowsItsNoticeThenAServerIsPickedAnEmptyAccountShowsItsNoticeAndTheSameAccountEntersAgain()
        {
            // Each show step comes before the click on the dialog it names. The bare type command
            // leaves the account empty, so the first LoginButton click is refused; the second
            // click, after typing player, enters.
            string output = StartTests.Start("--role Ann", new[] {
                "key LeftControl+Alpha0", "type DebugPanel/DebugDialog/Command disconnect", "key Return",
                "show ConfirmPanel/OKConfirmDialog", "click ConfirmPanel/OKConfirmDialog/OKButton", "step GAMESTEP_LOGIN",
                "click LoginPanel/LoginDialog/Notification", "show LoginPanel/NotificationDialog", "click LoginPanel/NotificationDialog/Close02",
                "click LoginPanel/LoginDialog/Server/ChangeServerBtn",
                "click LoginPanel/ServerListDialog/ServerAreaView/ServerAreaContain/ListItem1/Button",
                "show LoginPanel/ServerListDialog/ServerInfoView/ServerInfoContain/ListItem0",
                "click LoginPanel/ServerListDialog/ServerInfoView/ServerInfoContain/ListItem0/Button",
                "show LoginPanel/LoginDialog/Server",
                "click LoginPanel/LoginDialog/Server/ChangeServerBtn",
                "click LoginPanel/ServerListDialog/ServerAreaView/ServerAreaContain/ListItem0/Button",
                "show LoginPanel/ServerListDialog/ServerInfoView/ServerInfoContain/ListItem0",
                "click LoginPanel/ServerListDialog/ServerInfoView/ServerInfoContain/ListItem0/Button",
                "show LoginPanel/LoginDialog/Server",
                "type LoginPanel/LoginDialog/Account/AccountInput", "click LoginPanel/LoginDialog/LoginButton",
                "show ConfirmPanel/OKConfirmDialog", "click ConfirmPanel/OKConfirmDialog/OKButton",
                "type LoginPanel/LoginDialog/Account/AccountInput player", "click LoginPanel/LoginDialog/LoginButton",
                "show RoleCreatePanel/SelectRoleListDialog/Role1", "click RoleCreatePanel/SelectRoleEnterDialog/EnterGameButton",
                "wait 3", "units" });
            Assert.Contains("OKConfirmDialog/Content: \"The connection to the server is lost.\"", output);
            // The notice button opens its dialog with the notice fetched from the event URL (world.txt's notice line).
            Assert.Contains("NotificationDialog/NotificationPanel/Container/Info: \"Welcome. The server is open.\"", output);
            // Each area's first server, once picked, is the login's server: the two areas' differ.
            MatchCollection rows = Regex.Matches(output, "ListItem0 row: (\".*\")"), current = Regex.Matches(output, "Server/CurrentServer: (\".*\")");
            // Server is shown once after each pick, so exactly two current-server lines are
            // expected; rows[0] comes from area ListItem1 and rows[1] from area ListItem0, the
            // order they were picked.
            Assert.Equal(2, current.Count);
            Assert.NotEqual(current[0].Groups[1].Value, current[1].Groups[1].Value);
            Assert.Equal(rows[0].Groups[1].Value, current[0].Groups[1].Value);
            Assert.Equal(rows[1].Groups[1].Value, current[1].Groups[1].Value);
            Assert.Contains("OKConfirmDialog/Content: \"Sign-in failed: bad parameters.\"", output);
            // The same account's role enters the world again: the units around it are in view.
            int again = output.IndexOf("Role1/RoleName: \"Ann\"");
            // The Elder must be printed after Ann's role row, not merely anywhere, so a unit
            // printed before the re-entry can't pass; on failure the whole output is the message.
            Assert.True(again > 0 && output.IndexOf("\"Elder\"", again) > again, output);
        }
    }
}
