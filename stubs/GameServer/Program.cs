// Stands in for the game's server: a console program on 127.0.0.1 that serves, on its game port,
// the game protocol (the client's PKit messages, CommFrame framing: account login, role list, role
// create, entering the world and each job area's requests, answered by Session from the run's state
// seeded from world.txt) and, on its HTTP port, the server list (ServerList.cs), the gift codes
// under /giftcode/ (GiftCodes, Welfare.cs) and the game events under /event/ (GameEvents,
// ServerList.cs); every request is logged, those it has no answer for by name.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private const string USAGE = "usage: GameServer [--port 7000] [--http 7001] [--world world.txt] [--enter-delay 1000]";

        public static int Main(string[] args)
        {
            int port = 7000;
            int httpPort = 7001;
            int enterDelay = 1000;
            string worldPath = System.IO.Path.Combine(AppContext.BaseDirectory, "world.txt");
            try {
                for (int i = 0; i < args.Length; i++) {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    switch (args[i]) {
                    case "--port": port = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    case "--http": httpPort = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    case "--world": worldPath = value ?? throw new FormatException("--world needs a path"); i++; break;
                    case "--enter-delay": enterDelay = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    default: throw new FormatException("unknown argument " + args[i]);
                    }
                }
            } catch (Exception e) when (e is FormatException || e is ArgumentNullException || e is OverflowException) {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(USAGE);
                return 2;
            }

            WorldConfig world = WorldConfig.Load(worldPath);
            var state = new ServerState(world, enterDelay);
            var table = new MessageTable();
            Log("world " + worldPath + ": map " + world.map + " at (" + world.x + ", " + world.y + ")");

            var tcp = new TcpListener(IPAddress.Loopback, port);
            tcp.Start();
            var list = new ServerList(httpPort, "127.0.0.1:" + port);
            list.Start();
            var codes = new GiftCodes(httpPort, state);
            codes.Start();
            var events = new GameEvents(httpPort, world);
            events.Start();
            Log("game protocol on 127.0.0.1:" + port + ", server list on http://127.0.0.1:" + httpPort + "/");

            var stopped = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopped.Set(); };
            using var term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stopped.Set(); });
            var accept = new Thread(() => {
                while (true) {
                    Socket client;
                    try {
                        client = tcp.AcceptSocket();
                    } catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) {
                        return;
                    }
                    new Session(client, state, table).Start();
                }
            });
            accept.IsBackground = true;
            accept.Start();

            stopped.Wait();
            Log("stopping");
            tcp.Stop();
            list.Stop();
            codes.Stop();
            events.Stop();
            return 0;
        }

        public static void Log(string line)
        {
            Console.WriteLine("[GameServer] " + line);
        }
    }
}
