using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        private static readonly object Runs = new object();

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The start on free ports with the options and the user's script (its lines), and, when
        /// friend's lines are given, a second player "friend" running them (ally's, a third,
        /// "ally"); when world's lines are given, the server seeded from the default world.txt with
        /// those lines added (a key of one value takes the added line's); the console, once it
        /// ended with exit 0. One run at a time, since each builds.
        /// </summary>
        internal static string Start(string options, string[] lines, string[] friend = null, string[] world = null, string[] ally = null)
        {
            string root = Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(root, "start.sh"))) root = Path.GetDirectoryName(root);
            string script = Path.GetTempFileName(), other = Path.GetTempFileName(), third = Path.GetTempFileName(), seed = Path.GetTempFileName();
            File.WriteAllLines(script, lines);
            File.WriteAllLines(other, friend ?? new string[0]);
            File.WriteAllLines(third, ally ?? new string[0]);
            if (world != null) File.WriteAllText(seed, File.ReadAllText(Path.Combine(root, "stubs/GameServer/world.txt")) + "\n" + string.Join("\n", world) + "\n");
            string also = (friend == null ? "" : " --also friend " + other) + (ally == null ? "" : " --also ally " + third);
            string seeded = world == null ? "" : " --world " + seed;
            var run = new ProcessStartInfo("bash", "start.sh " + options + seeded + " --script " + script + also + " --port " + FreePort() + " --http " + FreePort())
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            lock (Runs)
            {
                using (Process p = Process.Start(run))
                {
                    var err = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    Assert.True(p.WaitForExit(600000));
                    File.Delete(script);
                    File.Delete(other);
                    File.Delete(third);
                    File.Delete(seed);
                    Assert.True(p.ExitCode == 0, output + err.Result);
                    return output + err.Result;
                }
            }
        }

        [Fact]
        public void PlayerRunsGameFromAwakeIntoTheWorldAndTheUsersScriptAgainstTheStandInServer()
        {
            // The user's script: a tap on the ground walks the main player there through the game's touch code.
            string output = Start("", new[] { "tap 2 8", "wait 3", "units" });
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
