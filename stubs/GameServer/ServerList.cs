// Stands in for the game's server list service: any GET on http://127.0.0.1:<http>/ returns the
// JSON array Data.ServerListData reads, with one server and one test server whose fep is this
// stand-in's game port.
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
}
