using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void PlayerRunsGameFromAwakeIntoTheWorldAndTheUsersScriptAgainstTheStandInServer()
        {
            string root = Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
            // The user's script: a tap on the ground walks the main player there through the game's touch code.
            string script = Path.GetTempFileName();
            File.WriteAllLines(script, new[] { "tap 2 8", "wait 3", "units" });
            var run = new ProcessStartInfo("bash", "start.sh --script " + script + " --port " + FreePort() + " --http " + FreePort())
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
                int login = output.IndexOf("step GAMESTEP_LOGIN");
                int created = output.IndexOf("-> ReplyCreateRole");
                int play = output.IndexOf("step GAMESTEP_PLAY");
                int world = output.IndexOf("panel opened: MainUIPanel");
                Assert.True(0 <= login && login < created && created < play && play < world, output);
                int tap = output.IndexOf("[Player] > tap 2 8");
                int moveTo = output.IndexOf("<- RequestMoveTo");
                Assert.True(world < tap && tap < moveTo && output.IndexOf("at (2, 8)") > moveTo, output);
            }
        }
    }
}
