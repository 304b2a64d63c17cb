// Test helper: one game server stand-in for the whole run (in process, on a free loopback port,
// reached through http_proxy as the README's start does), and a fresh app per test built by the
// example's own host, driven with the host's commands.
using System.Net.Http;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class App : IDisposable
{
    private static Microsoft.AspNetCore.Builder.WebApplication server;
    public static int Port;
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();
    public readonly Host Host;
    public readonly string DataDir;

    /// <summary>What the app printed while it started.</summary>
    public readonly string Startup;

    public static void StartServer()
    {
        if (server != null) return;
        server = LeagueServer.Server.Start(Port);
        Port = new Uri(server.Urls.First()).Port;
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
    }

    public static void StopServer()
    {
        server.StopAsync().GetAwaiter().GetResult();
        server = null;
    }

    /// <summary>Runs the steps with the server stopped, then starts it again (with fresh state).</summary>
    public static void WhileServerIsDown(Action steps)
    {
        StopServer();
        try { steps(); }
        finally { StartServer(); }
    }

    /// <summary>Calls the server stand-in directly, as another device would.</summary>
    public static string Server(string path, string form = null)
    {
        StartServer();
        using var client = new HttpClient();
        var url = "http://127.0.0.1:" + Port + "/RESTservice/" + path;
        var response = form == null ? client.GetAsync(url).Result
            : client.PostAsync(url, new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        return response.Content.ReadAsStringAsync().Result;
    }

    public App(string dataDir = null, string facebookProfile = null)
    {
        StartServer();
        EngineLoop.Clear();
        // Handlers that the last scene's objects left on static events would run for this one too.
        foreach (var type in new[] { typeof(Soomla.Store.StoreEvents) })
        {
            foreach (var f in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
            }
        }
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "app-tests", Guid.NewGuid().ToString("N"), "files");
        Environment.SetEnvironmentVariable("APP_DATA_DIR", DataDir);
        Environment.SetEnvironmentVariable("FB_PROFILE", facebookProfile);
        Console.SetOut(_output);
        Host = new Host();
        Startup = _output.ToString();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        _output.GetStringBuilder().Clear();
        foreach (var c in commands) Host.Execute(c);
        return _output.ToString();
    }

    public T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

    public string Text(string path) { return Get<UnityEngine.UI.Text>(path).text; }

    public bool Shown(string path) { return Host.Find(path).activeInHierarchy; }

    public void Dispose()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        EngineLoop.Clear();
        Console.SetOut(_console);
    }
}
