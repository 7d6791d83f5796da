using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using BitCheck.Services;

// Env vars, LocalApplicationData and the tag files beside the test dll are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BitCheck.Tests;

static class TestSupport
{
    public static string RepoRoot { get; private set; } = "";

    /// <summary>Fresh LocalApplicationData (XDG_DATA_HOME) for the run, and the repo's stubs/ on PATH.</summary>
    [ModuleInitializer]
    internal static void Init()
    {
        var data = Directory.CreateTempSubdirectory("bitcheck-tests-").FullName;
        Directory.CreateDirectory(Path.Combine(data, "BitCheck"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        AppDomain.CurrentDomain.ProcessExit += (_, _) => { try { Directory.Delete(data, true); } catch { } };
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BitCheck.slnx"))) dir = dir.Parent;
        RepoRoot = dir!.FullName;
        var stubs = Path.Combine(RepoRoot, "stubs");
        Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
    }

    public static string AppData(string file) => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BitCheck", file);

    public static string BesideExe(string file) => Path.Combine(AppConfig.BaseDirectory, file);
}

/// <summary>Local stand-in for the app's servers: records each request and gives one set answer.</summary>
sealed class FakeServer : IDisposable
{
    private readonly HttpListener _listener = new();
    public List<(string Url, string Body)> Requests { get; } = new();
    public int Status { get; set; }
    public string Answer { get; set; }

    public FakeServer(int status, string answer)
    {
        (Status, Answer) = (status, answer);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _listener.Start();
        Environment.SetEnvironmentVariable(AppConfig.ServerUrlVariable, $"http://127.0.0.1:{port}");
        _ = Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = await _listener.GetContextAsync(); } catch { return; }
            using (var reader = new StreamReader(ctx.Request.InputStream))
                lock (Requests) Requests.Add((ctx.Request.Url!.PathAndQuery, reader.ReadToEnd()));
            var bytes = Encoding.UTF8.GetBytes(Answer);
            ctx.Response.StatusCode = Status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes);
            ctx.Response.Close();
        }
    }

    public JsonElement Sent(int i) => JsonDocument.Parse(Requests[i].Body).RootElement;

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(AppConfig.ServerUrlVariable, null);
        _listener.Close();
    }
}
