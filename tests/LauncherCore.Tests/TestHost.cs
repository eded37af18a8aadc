/*
 * Runs an HttpListener on a free loopback port and serves requests on a background loop. Each
 * request body is read to the end, "path body" is added to Requests, and the test's function
 * supplies the status and bytes sent back. Disposing closes the listener, so the pending
 * GetContextAsync throws and the loop returns.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// A small HTTP server on 127.0.0.1 for one test: each request is recorded and answered by the
/// test's own function.
/// </summary>
sealed class TestHost : IDisposable
{
    private readonly HttpListener _listener = new();

    public TestHost(Func<HttpListenerRequest, string, (int Status, byte[] Body)> answer)
    {
        Url = $"http://127.0.0.1:{FreePort()}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        // Not awaited: the constructor returns once the listener has started, so a test can send
        // requests straight away.
        _ = Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Locked because this loop and the test thread can reach the list at the same
                // time.
                lock (Requests) Requests.Add($"{context.Request.Url!.AbsolutePath} {body}");
                var (status, bytes) = answer(context.Request, body);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        });
    }

    public string Url { get; }

    public List<string> Requests { get; } = [];

    public static (int, byte[]) Json(string json) => (200, Encoding.UTF8.GetBytes(json));

    public static int FreePort()
    {
        // Port 0 lets the system pick an unused port; it is read back and released so the listener
        // can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose() => _listener.Close();
}
