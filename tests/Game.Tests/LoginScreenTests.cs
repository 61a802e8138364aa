using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class LoginScreenTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The start with the user's script (its lines); the console, once it ended with exit 0.</summary>
        private static string Start(params string[] lines)
        {
            string root = Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
            string script = Path.GetTempFileName();
            File.WriteAllLines(script, lines);
            var run = new ProcessStartInfo("bash", "start.sh --fast --script " + script + " --port " + FreePort() + " --http " + FreePort())
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process p = Process.Start(run))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(600000));
                File.Delete(script);
                Assert.True(p.ExitCode == 0, output + err.Result);
                return output;
            }
        }

        [Fact]
        public void DisconnectLeavesTheWorldThenAServerIsPickedFromTheListAndAnEmptyAccountShowsItsNotice()
        {
            string output = Start(
                "key LeftControl+Alpha0", "type DebugPanel/DebugDialog/Command disconnect", "key Return",
                "click ConfirmPanel/OKConfirmDialog/OKButton", "step GAMESTEP_LOGIN",
                "click LoginPanel/LoginDialog/Server/ChangeServerBtn",
                "click LoginPanel/ServerListDialog/ServerAreaView/ServerAreaContain/ListItem0/Button",
                "click LoginPanel/ServerListDialog/ServerInfoView/ServerInfoContain/ListItem0/Button",
                "show LoginPanel/LoginDialog/Server",
                "type LoginPanel/LoginDialog/Account/AccountInput", "click LoginPanel/LoginDialog/LoginButton",
                "show ConfirmPanel/OKConfirmDialog");
            // The debug command closes the connection: the server takes the role out of the world at once.
            int command = output.IndexOf("[Player] > key Return");
            int gone = output.IndexOf("#1 disconnected");
            Assert.True(command < gone && gone < output.IndexOf("step GAMESTEP_LOGIN", command), output);
            // The list's test area holds the test server; picking it makes it the login's server.
            Assert.Contains("Server/CurrentServer: \"Local test\"", output);
            Assert.Contains("result=2", output);
            Assert.Contains("OKConfirmDialog/Content: \"Sign-in failed: bad parameters.\"", output);
        }
    }
}
