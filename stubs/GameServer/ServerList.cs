// Stands in for the game's server list service: any GET on http://127.0.0.1:<http>/ returns the
// JSON array Data.ServerListData reads, with one server and one test server whose fep is this
// stand-in's game port. GameEvents stands in for the game's event service, which the client's
// EventHelper reports to.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// One service of the stand-in's HTTP port, under its prefix: each request is logged and answered
    /// by Answer, on a thread of its own until Stop.
    /// </summary>
    public abstract class HttpService
    {
        private readonly HttpListener _listener = new HttpListener();

        protected HttpService(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            var thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Run()
        {
            while (true) {
                HttpListenerContext context;
                try {
                    context = _listener.GetContext();
                } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) {
                    return;
                }
                Program.Log("<- HTTP " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                Answer(context);
            }
        }

        protected abstract void Answer(HttpListenerContext context);

        /// <summary>Sends body and logs sent, or, when the client has gone, what was not sent.</summary>
        protected static void Reply(HttpListenerContext context, byte[] body, string sent, string what)
        {
            try {
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                Program.Log(sent);
            } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) {
                Program.Log(what + " not sent: " + e.Message);
            }
        }
    }

    public sealed class ServerList : HttpService
    {
        private readonly byte[] _body;

        public ServerList(int port, string fep) : base("http://127.0.0.1:" + port + "/")
        {
            var server = new Dictionary<string, object> {
                { "sid", "1" }, { "sid0", "1" }, { "name", "Local" }, { "fep", fep },
                { "status", 0 }, { "number", 1 }, { "test", false },
            };
            // The same stand-in listed again as a test server, so the list has two areas and a server to pick.
            var test = new Dictionary<string, object> {
                { "sid", "2" }, { "sid0", "2" }, { "name", "Local test" }, { "fep", fep },
                { "status", 0 }, { "number", 1 }, { "test", true },
            };
            _body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new[] { server, test }));
        }

        protected override void Answer(HttpListenerContext context)
        {
            context.Response.ContentType = "application/json; charset=utf-8";
            Reply(context, _body, "-> server list: " + Encoding.UTF8.GetString(_body), "server list");
        }
    }

    /// <summary>
    /// Stands in for the game's event service: GET http://127.0.0.1:<http>/event/?event=N&.. (the
    /// client's EventHelper.DoEvent). Event 501, the login screen's notices, is answered with the
    /// JSON LoginNotification reads, code 0 and msg the world.txt notice lines one a line (nothing
    /// when there are none); the other events are logged and answered with an empty body.
    /// </summary>
    public sealed class GameEvents : HttpService
    {
        private readonly string _notices;

        public GameEvents(int port, WorldConfig world) : base("http://127.0.0.1:" + port + "/event/")
        {
            List<string> notices = world.All("notice").ConvertAll(v => string.Join(" ", v));
            _notices = notices.Count == 0 ? "" : JsonSerializer.Serialize(new Dictionary<string, object> { { "code", 0 }, { "msg", string.Join("\n", notices) } });
        }

        protected override void Answer(HttpListenerContext context)
        {
            string id = context.Request.QueryString["event"];
            byte[] body = Encoding.UTF8.GetBytes(id == "501" ? _notices : "");
            Reply(context, body, "-> event " + id + (body.Length == 0 ? "" : ": " + _notices), "event answer");
        }
    }
}
