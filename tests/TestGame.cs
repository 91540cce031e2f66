// The tests' one helper: the server stand-in on a loopback port, a fresh scene 0 with its own save folder, and the host's commands.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
    public static readonly GameServer Server = new GameServer();
    static int users;

    static TestGame()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server.Start(port);
        Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
    }

    /// <summary>A first start: an empty save folder, the login screen shown.</summary>
    public static void Start()
    {
        Server.rename = false;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Restart();
    }

    /// <summary>The program started again on the same save folder.</summary>
    public static void Restart()
    {
        Engine.Clear();
        UserData.Instance = new UserData();
        UIManager.gameState = UIManager.GameState.Pause;
        UIManager.firePowerProp = UIManager.shieldProp = UIManager.speedProp = 0;
        Host.StartScene();
    }

    /// <summary>What the commands print.</summary>
    public static string Output(params string[] commands) { return Output(() => Do(commands)); }
    public static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>A new player registered on the panel that a first start shows and signed in through the login screen: the main screen shows.</summary>
    public static string Login()
    {
        Start();
        string name = "tester" + (++users) + Guid.NewGuid().ToString("N").Substring(0, 6);
        Do("type Regist_v/uid/InputField " + name, "type Regist_v/pwd/InputField secret",
           "toggle Regist_v/Toggle", "click Regist_v/Button", "click Mask_v/back", "toggle Login_v/Toggle", "click Login_v/loginbt");
        Assert.NotNull(Find("Main_v/pack_m/UCell11"));
        return name;
    }

    /// <summary>Sets the signed-in player's data on the server, as the game posts it.</summary>
    public static void Post(string route, string json)
    {
        LitJson.JsonData body = LitJson.JsonMapper.ToObject(json);
        body["id"] = body["playId"] = PlayerPrefs.GetString("uuid");
        HttpTool.Instance.Post(Server.Url + route, body.ToJson(), null);
        Engine.Run(0);
    }

    /// <summary>The main screen drawn again from the server's data.</summary>
    public static void Reload()
    {
        Main_v.Instance.initialize();
        Engine.Run(0);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command);
    }

    public static GameObject Find(string path) { return Host.Find(path); }
    /// <summary>Whether a screen is live.</summary>
    public static bool Has(string screen) { try { return Find(screen) != null; } catch (ArgumentException) { return false; } }
    public static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    public static string Sprite(string path) { return Find(path).GetComponent<Image>().sprite.name; }

    /// <summary>The newest message box's text, which is then closed.</summary>
    public static string Message()
    {
        string text = Text("Mask_v/cont");
        Do("click Mask_v/back");
        return text;
    }
}
