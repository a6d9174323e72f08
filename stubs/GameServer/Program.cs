// Stand-in for the game's server: answers POST http://127.0.0.1:<port>/API/<action> (body: the UTF-8 JSON of
// the request dictionary, header "hmac") with a JSON object built from the players' state it keeps, and
// prints each request and answer in one line. Keys that the client reads through the constant pool
// (SecondaryResourceLoader.bxs) are read here from the same pool file.
// Usage: GameServer [--port N] [--seed seed.json] [--pool ConstantPool.txt] [--no-hmac]
//        (or GAMESERVER_PORT / GAMESERVER_SEED / GAMESERVER_POOL); the port defaults to 18090,
//        the one that the project's server_info resource names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

static class Program
{
    sealed class Request
    {
        public string Action;
        public JsonObject Body;
        public JsonObject Player; // the player whose userkey signed the request, else the current one
    }

    static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly Dictionary<int, string> pool = new Dictionary<int, string>();
    static PlayerState state;
    static bool checkHmac = true;

    // the string at an offset of the constant pool, as SecondaryResourceLoader.bxs reads it
    static string bxs(int offset)
    {
        return pool.TryGetValue(offset, out string s) ? s : "";
    }

    static string Message => bxs(19781);        // "message": the error text the callers read
    static string UnknownUser => bxs(241268);   // the message that sends the title into registration
    static string Userkey => bxs(177272);       // "userkey"

    static readonly Dictionary<string, Func<Request, (int, JsonObject)>> actions = new Dictionary<string, Func<Request, (int, JsonObject)>>
    {
        ["misunderstand"] = ServerInfo,
        ["reqPatchVersionIndex"] = PatchVersion,
        ["DFF_MEMBER_CHECK"] = MemberCheck,
        ["get_session"] = GetSession,
        ["get_session_ko"] = Register,
        ["forcibleUserEscape"] = SwitchAccount,
        ["dropUserData"] = LinkAccount,
        ["information"] = Information,
        ["get_my_data"] = Packages,
        ["req_character_favorite"] = ChooseHero,
    };

    static int Main(string[] args)
    {
        int port = 18090;
        string seedPath = Environment.GetEnvironmentVariable("GAMESERVER_SEED");
        string poolPath = Environment.GetEnvironmentVariable("GAMESERVER_POOL");
        string envPort = Environment.GetEnvironmentVariable("GAMESERVER_PORT");
        if (!string.IsNullOrEmpty(envPort)) port = int.Parse(envPort, CultureInfo.InvariantCulture);
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--seed": seedPath = args[++i]; break;
                case "--pool": poolPath = args[++i]; break;
                case "--no-hmac": checkHmac = false; break;
                default: Console.Error.WriteLine("usage: GameServer [--port N] [--seed FILE] [--pool FILE] [--no-hmac]"); return 2;
            }
        }
        poolPath = poolPath ?? Find("ConstantPool.txt", Path.Combine("001_Assets", "src", "Core", "ConstantPool.txt"));
        seedPath = seedPath ?? Find("seed.json", Path.Combine("stubs", "GameServer", "seed.json"));
        if (poolPath == null || seedPath == null)
        {
            Console.Error.WriteLine("GameServer: cannot find " + (poolPath == null ? "ConstantPool.txt" : "seed.json"));
            return 1;
        }
        LoadPool(poolPath);
        state = PlayerState.Load(seedPath);

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer: listening on http://127.0.0.1:" + port + "/API/ (" + state.Players.Count + " player(s), hmac " + (checkHmac ? "checked" : "not checked") + ")");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try
            {
                Serve(ctx);
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: " + e.GetType().Name + ": " + e.Message);
                try { ctx.Response.Abort(); } catch (Exception) { }
            }
        }
    }

    // the file beside the program, else under the project tree above the working or program folder
    static string Find(string beside, string inTree)
    {
        string path = Path.Combine(AppContext.BaseDirectory, beside);
        if (File.Exists(path)) return path;
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                path = Path.Combine(d.FullName, inTree);
                if (File.Exists(path)) return path;
            }
        }
        return null;
    }

    // the pool's strings: lines "offset value", strings as JSON strings (ints and floats are not needed here)
    static void LoadPool(string path)
    {
        foreach (string raw in File.ReadLines(path))
        {
            string line = raw.Trim();
            int space = line.IndexOf(' ');
            if (line.Length == 0 || line[0] == '#' || space <= 0) continue;
            if (!int.TryParse(line.Substring(0, space), NumberStyles.Integer, CultureInfo.InvariantCulture, out int offset)) continue;
            string value = line.Substring(space + 1).Trim();
            if (value.StartsWith("\"")) pool[offset] = JsonSerializer.Deserialize<string>(value);
        }
    }

    static void Serve(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath;
        byte[] body;
        using (MemoryStream ms = new MemoryStream())
        {
            ctx.Request.InputStream.CopyTo(ms);
            body = ms.ToArray();
        }
        string text = Encoding.UTF8.GetString(body);
        int status;
        JsonObject answer;
        string action = path.StartsWith("/API/") ? path.Substring(5) : null;
        JsonObject request = null;
        try { request = JsonNode.Parse(text) as JsonObject; } catch (JsonException) { }
        if (ctx.Request.HttpMethod != "POST" || action == null)
        {
            (status, answer) = (405, Error("POST /API/<action> only"));
        }
        else if (request == null)
        {
            (status, answer) = (400, Error("the body is not a JSON object"));
        }
        else if (!Signer(body, ctx.Request.Headers["hmac"], out JsonObject signer))
        {
            (status, answer) = (401, Error("hmac"));
        }
        else if (!actions.TryGetValue(action, out var handler))
        {
            (status, answer) = (404, Error("unknown action: " + action));
        }
        else
        {
            if (signer != null) state.Current = signer;
            (status, answer) = handler(new Request { Action = action, Body = request, Player = signer ?? state.Current });
        }
        string reply = answer.ToJsonString(plain);
        Console.WriteLine((action ?? path) + " " + text + " -> " + status + " " + reply);
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = bytes.Length;
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        ctx.Response.Close();
    }

    // DFNetwork.BuildSignedRequest: hmac = base64(SHA1(body + bxs(179058) + key)), the key being the
    // request's "secure_key" (always "") or else the client's userkey. Finds which player signed it.
    static bool Signer(byte[] body, string hmac, out JsonObject signer)
    {
        signer = null;
        foreach (JsonObject p in state.Players)
        {
            if (hmac != null && Sign(body, PlayerState.Str(p, "userkey")) == hmac)
            {
                signer = p;
                return true;
            }
        }
        return !checkHmac || (hmac != null && Sign(body, "") == hmac);
    }

    static string Sign(byte[] body, string key)
    {
        byte[] suffix = Encoding.UTF8.GetBytes(bxs(179058) + key);
        byte[] all = new byte[body.Length + suffix.Length];
        body.CopyTo(all, 0);
        suffix.CopyTo(all, body.Length);
        return Convert.ToBase64String(SHA1.HashData(all));
    }

    static JsonObject Error(string message)
    {
        return new JsonObject { [Message] = message };
    }

    static (int, JsonObject) Unknown()
    {
        return (404, Error(UnknownUser));
    }

    static (int, JsonObject) Ok(JsonObject player)
    {
        state.Current = player;
        JsonObject answer = state.Summary(player);
        answer[Userkey] = PlayerState.Str(player, "userkey");
        return (200, answer);
    }

    // server info (DFTitleScreen.HandleServerInfo): the server the player belongs to
    static (int, JsonObject) ServerInfo(Request r)
    {
        return (200, new JsonObject { [bxs(184913)] = state.ServerName, [bxs(241022)] = state.ServerName });
    }

    // the data check (HandleDataDownloaded): a 4xx with message and errorUrl is a forced update
    static (int, JsonObject) PatchVersion(Request r)
    {
        string version = PlayerState.Str(r.Body, "versionMain") ?? PlayerState.Str(r.Body, "virtualhost") ?? "";
        if (state.RequiredVersion != "" && version != state.RequiredVersion)
        {
            return (426, new JsonObject { [Message] = "force_update", [bxs(185802)] = state.UpdateUrl });
        }
        return (200, new JsonObject { ["version"] = version });
    }

    // the account check per server (title's DownloadCallbackHandler, AccountSummary): the player of the
    // signed-in Hive account
    static (int, JsonObject) MemberCheck(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) return Unknown();
        JsonObject answer = state.Summary(p);
        answer[Userkey] = PlayerState.Str(p, "userkey");
        return (200, answer);
    }

    // login (LoginCallbackHandler.HandleLogin, SessionStore): the userkey, or "unknown user"
    static (int, JsonObject) GetSession(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "myhiveid"));
        if (p == null) return Unknown();
        if (string.IsNullOrEmpty(PlayerState.Str(p, "hive_vid")))
        {
            p["hive_vid"] = PlayerState.Str(r.Body, "hive_vid") ?? PlayerState.Str(r.Body, "myhiveid") ?? "";
        }
        return Ok(p);
    }

    // new player (DFNewAssetMaster.OnNetworkResult): registers the device and answers its userkey
    static (int, JsonObject) Register(Request r)
    {
        JsonObject p = state.ByUserkey(PlayerState.Str(r.Body, "userkey")) ?? state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) p = state.Register(r.Body);
        return Ok(p);
    }

    // switch to the account of a Hive id (title's ServerSwitchCallback, DFNewAssetMaster.OnTransfer)
    static (int, JsonObject) SwitchAccount(Request r)
    {
        JsonObject p = state.ByVid(PlayerState.Str(r.Body, "hive_vid"));
        if (p == null) return Unknown();
        return Ok(p);
    }

    // account link (settings' OnLoginResponse): binds the Hive id to the current player; the flag
    // (bxs 220290) says it was bound to another player before
    static (int, JsonObject) LinkAccount(Request r)
    {
        if (r.Player == null) return Unknown();
        string vid = PlayerState.Str(r.Body, "hive_vid") ?? "";
        JsonObject before = state.ByVid(vid);
        bool moved = before != null && before != r.Player;
        if (moved) before["hive_vid"] = "";
        r.Player["hive_vid"] = vid;
        r.Player["hive_uid"] = PlayerState.Str(r.Body, "hive_uid") ?? "";
        (int status, JsonObject answer) = Ok(r.Player);
        answer[bxs(220290)] = moved;
        return (status, answer);
    }

    // the sync at the game scene's load (keeps the push settings sent) (DFGame.HandleLoadError, settings' OnDeviceInfoResponse): the
    // player's saved client settings as a JSON string
    static (int, JsonObject) Information(Request r)
    {
        if (r.Player == null) return Unknown();
        // the client's notice settings (push_*) that the request carries are kept with the player
        JsonObject push = r.Player["push"] as JsonObject ?? new JsonObject();
        foreach (KeyValuePair<string, JsonNode> pair in r.Body)
        {
            if (pair.Key.StartsWith("push_")) push[pair.Key] = pair.Value?.DeepClone();
        }
        r.Player["push"] = push;
        JsonObject settings = new JsonObject { [bxs(179238)] = (r.Player[bxs(179238)] ?? r.Player["volumeData"] ?? new JsonObject()).DeepClone() };
        (int status, JsonObject answer) = Ok(r.Player);
        answer[bxs(180756)] = settings.ToJsonString(plain);
        return (status, answer);
    }

    // the package table (DFGame.PackagesCallback → DFPackagesPanel.UpdateData): the player's packages,
    // their limits and the gacha rewards
    static (int, JsonObject) Packages(Request r)
    {
        if (r.Player == null) return Unknown();
        return (200, new JsonObject
        {
            [bxs(175036)] = (r.Player["packages"] ?? new JsonObject()).DeepClone(),
            [bxs(175007)] = (r.Player["packageLimits"] ?? new JsonObject()).DeepClone(),
            [bxs(175072)] = (r.Player["gachaRewards"] ?? new JsonArray()).DeepClone(),
        });
    }

    // a hero chosen (DFNewAssetMaster.OnRecordResult → PlayerProgress.ParseSteps): the player gets the
    // hero of the chosen template; the answer holds the roster and the new hero
    static (int, JsonObject) ChooseHero(Request r)
    {
        if (r.Player == null) return Unknown();
        JsonObject hero = state.AddHero(r.Player, PlayerState.Int(r.Body, "choice"));
        return (200, new JsonObject
        {
            ["heroes"] = r.Player["heroes"].DeepClone(),
            ["newHeroes"] = new JsonArray(hero.DeepClone()),
        });
    }
}
