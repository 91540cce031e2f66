// Stand-in for the game's own server: accounts and players kept in memory, JSON in and out with LitJson.
// Every reply is {code, msg, data}, but isrename, which answers {configValue}. Recharge is billing: it answers unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using LitJson;

public class GameServer
{
    class Account { public string id, userName, password, playId; }

    class Player
    {
        public Dictionary<string, string> info = new Dictionary<string, string>
        {
            ["money"] = "300", ["gold"] = "0", ["titleName"] = "1", ["bole"] = "100", ["armor"] = "10", ["speed"] = "5",
            ["armorG"] = "0", ["hert"] = "0", ["speedArt"] = "0",
        };
        public string bag = string.Join(",", Enumerable.Repeat("0", 12));
        public Dictionary<string, string> props = new Dictionary<string, string> { ["fire"] = "0", ["medicine"] = "0", ["shield"] = "0", ["accelerate"] = "0" };
        public string[] firstBuy = Enumerable.Repeat("0", Turrets).ToArray();
        public string[] firstSynt = Enumerable.Repeat("1", Turrets).ToArray();
        public string chapter = "1", barrier = "1";
    }

    /// <summary>One entry a turret in the shop.</summary>
    const int Turrets = 30;
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    readonly Random random = new Random();
    /// <summary>Real-name mode: registering asks for the id card, name and phone.</summary>
    public bool rename;
    public string Url { get; private set; }

    public static void Main(string[] args)
    {
        string port = args.FirstOrDefault(a => !a.StartsWith("--")) ?? Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8090";
        var server = new GameServer { rename = args.Contains("--rename") || Environment.GetEnvironmentVariable("GAME_SERVER_RENAME") == "1" };
        server.Start(int.Parse(port));
        Console.WriteLine("GameServer listening on " + server.Url + (server.rename ? " (real-name mode)" : ""));
        Task.Delay(-1).Wait();
    }

    public void Start(int port)
    {
        Url = "http://localhost:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
                Serve(context);
            }
        });
    }

    public void Stop() { listener.Close(); }

    void Serve(HttpListenerContext context)
    {
        string route = context.Request.Url.AbsolutePath.Trim('/');
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        JsonData reply;
        try
        {
            lock (players) reply = Handle(route, body.Length > 0 ? JsonMapper.ToObject(body) : new JsonData());
        }
        catch (Exception e) { reply = Reply(500, "请求有误: " + e.Message); }
        if (reply == null) { context.Response.StatusCode = 404; context.Response.Close(); return; }
        byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJson());
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static JsonData Reply(int code, string msg, JsonData data = null)
    {
        var reply = new JsonData();
        reply["code"] = code;
        reply["msg"] = msg;
        reply["data"] = data;
        return reply;
    }

    static string Str(JsonData body, string key) { return body.ContainsKey(key) && body[key] != null ? body[key].ToString() : ""; }

    JsonData Handle(string route, JsonData body)
    {
        switch (route)
        {
            case "isrename":
                var config = new JsonData();
                config["configValue"] = rename ? 1 : 0;
                return config;
            case "fastRegisterUser":
                var fresh = new JsonData();
                string name;
                do name = "player" + random.Next(10000, 100000); while (accounts.ContainsKey(name));
                fresh["userName"] = name;
                fresh["password"] = random.Next(100000, 1000000).ToString();
                return Reply(200, "ok", fresh);
            case "userregist":
                string userName = Str(body, "userName");
                if (accounts.ContainsKey(userName)) return Reply(500, "用户名已存在");
                var account = new Account { id = (accounts.Count + 1).ToString(), userName = userName, password = Str(body, "password"), playId = (1000 + accounts.Count + 1).ToString() };
                accounts[userName] = account;
                players[account.playId] = new Player();
                return Reply(200, "注册成功", Ids(account));
            case "userlogin":
                if (!accounts.TryGetValue(Str(body, "userName"), out var user) || user.password != Str(body, "password"))
                    return Reply(500, "账号或密码错误");
                return Reply(200, "登录成功", Ids(user));
            case "rechange":
                return Reply(402, "支付未完成");
        }
        string playId = body.ContainsKey("playId") ? Str(body, "playId") : Str(body, "id");
        if (!players.TryGetValue(playId, out var p)) return Reply(500, "玩家不存在");
        var data = new JsonData();
        switch (route)
        {
            case "getuserinfo":
                foreach (var field in p.info) data[field.Key] = field.Value;
                return Reply(200, "ok", data);
            case "updateMoney":
            case "updateBaseInfo":
            case "updateNameBoleArmoSpeed":
                foreach (var field in p.info.Keys.ToList()) if (body.ContainsKey(field)) p.info[field] = Str(body, field);
                return Reply(200, "ok");
            case "dokanpack":
                p.bag = Str(body, "bagInfo");
                return Reply(200, "ok", p.bag);
            case "getkanpack":
                return Reply(200, "ok", p.bag);
            case "propupdate":
                foreach (var prop in p.props.Keys.ToList()) if (body.ContainsKey(prop)) p.props[prop] = Str(body, prop);
                return Reply(200, "ok");
            case "propselect":
                foreach (var prop in p.props) data[prop.Key] = prop.Value;
                return Reply(200, "ok", data);
            case "busStateupdateByPlayId":
                p.firstBuy[int.Parse(Str(body, "turrentLv")) - 1] = "1";
                return Reply(200, "ok");
            case "busStateupdateSynByPlayId":
                p.firstSynt[int.Parse(Str(body, "turrentLv")) - 1] = "0";
                return Reply(200, "ok");
            case "busStateselectByPlayId":
                data["firstBuyTurretState"] = string.Join(",", p.firstBuy);
                data["firstSyntTurretState"] = string.Join(",", p.firstSynt);
                return Reply(200, "ok", data);
            case "updateByPlayID":
                p.chapter = Str(body, "chapter");
                p.barrier = Str(body, "barrier");
                return Reply(200, "ok");
            case "getClearanceByPlayID":
                data["chapter"] = p.chapter;
                data["barrier"] = p.barrier;
                return Reply(200, "ok", data);
        }
        return null;
    }

    static JsonData Ids(Account account)
    {
        var ids = new JsonData();
        ids["id"] = account.id;
        ids["palyId"] = account.playId;
        return ids;
    }
}
