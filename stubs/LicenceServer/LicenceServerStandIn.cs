// Stand-in for the game's licence / beta-login server (GET /login/open and /login/code?data=<key>): a small HTTP
// server on 127.0.0.1 that answers every request with the body "refused", never "ok", so no login check passes.
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace LicenceServer
{
    public sealed class LicenceServerStandIn
    {
        const string Body = "refused";

        TcpListener listener;

        // The request targets received, e.g. "/login/open", in order.
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();

        // Listens on a free port and returns the base URL, e.g. "http://127.0.0.1:41234".
        public string Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _ = AcceptLoop(listener);
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        async Task AcceptLoop(TcpListener server)
        {
            while (true)
            {
                TcpClient client;
                try { client = await server.AcceptTcpClientAsync(); }
                catch (SocketException) { return; }
                catch (System.ObjectDisposedException) { return; }
                _ = Answer(client);
            }
        }

        async Task Answer(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var requestLine = await reader.ReadLineAsync();
                if (requestLine == null)
                    return;
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                var parts = requestLine.Split(' ');
                Received.Enqueue(parts.Length > 1 ? parts[1] : requestLine);
                var response = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + Body.Length +
                               "\r\nConnection: close\r\n\r\n" + Body;
                var bytes = Encoding.ASCII.GetBytes(response);
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
        }
    }
}
