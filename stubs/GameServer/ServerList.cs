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
    public sealed class ServerList
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _body;

        public ServerList(int port, string fep)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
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
                HttpListenerResponse response = context.Response;
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = _body.Length;
                try {
                    response.OutputStream.Write(_body, 0, _body.Length);
                    response.Close();
                    Program.Log("-> server list: " + Encoding.UTF8.GetString(_body));
                } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) {
                    Program.Log("server list not sent: " + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// Stands in for the game's event service: GET http://127.0.0.1:<http>/event/?event=N&.. (the
    /// client's EventHelper.DoEvent). Event 501, the login screen's notices, is answered with the
    /// JSON LoginNotification reads, code 0 and msg the world.txt notice lines one a line (nothing
    /// when there are none); the other events are logged and answered with an empty body.
    /// </summary>
    public sealed class GameEvents
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _notices;

        public GameEvents(int port, WorldConfig world)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/event/");
            List<string> notices = world.All("notice").ConvertAll(v => string.Join(" ", v));
            _notices = notices.Count == 0 ? "" : JsonSerializer.Serialize(new Dictionary<string, object> { { "code", 0 }, { "msg", string.Join("\n", notices) } });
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
                string id = context.Request.QueryString["event"];
                byte[] body = Encoding.UTF8.GetBytes(id == "501" ? _notices : "");
                try {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    Program.Log("-> event " + id + (body.Length == 0 ? "" : ": " + _notices));
                } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) {
                    Program.Log("event answer not sent: " + e.Message);
                }
            }
        }
    }
}
