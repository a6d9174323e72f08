// Stand-in for the game's server: answers POST http://127.0.0.1:<port>/API/<action> (body: the UTF-8 JSON of
// the request dictionary, header "hmac") with a JSON object built from the players' state it keeps, and
// prints each request and answer in one line. This file is the frame (listener, hmac check, constant pool,
// dispatch); the answers are in the partial files beside it, one per area (Start, Lobby, Board, Battle, Story,
// Social, Shop), each handler marked [Action("name", ...)] with the action strings it answers. Keys that the
// client reads through the constant pool (SecondaryResourceLoader.bxs) are read here from the same pool file.
// The CDN (GET /cdn/<file>) serves the data tables that the title downloads from the server's own (the seed's
// "tables", else the shipped files), and one placeholder image for every image.
// Usage: GameServer [--port N] [--seed seed.json]; the port defaults to 18090,
//        the one that the project's server_info resource names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

static partial class Program
{
    sealed class Request
    {
        public string Action;
        public JsonObject Body;
        public JsonObject Player; // the player whose userkey signed the request, else the current one
    }

    // marks a handler with the action strings it answers; Anonymous: answered without a player
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ActionAttribute : Attribute
    {
        public readonly string[] Names;
        public bool Anonymous;
        public ActionAttribute(params string[] names) { Names = names; }
    }

    static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static readonly Dictionary<int, string> pool = new Dictionary<int, string>();
    static readonly Dictionary<int, int> ints = new Dictionary<int, int>();
    static readonly Dictionary<string, (ActionAttribute, Func<Request, (int, JsonObject)>)> actions = Handlers();
    static PlayerState state;

    // the string at an offset of the constant pool, as SecondaryResourceLoader.bxs reads it
    static string bxs(int offset)
    {
        return pool.TryGetValue(offset, out string s) ? s : "";
    }

    // the int at an offset of the constant pool, as EmbeddedResourceLoader.bxn reads it
    static int bxn(int offset)
    {
        return ints.TryGetValue(offset, out int n) ? n : 0;
    }

    static string Message => bxs(19781);        // "message": the error text the title reads
    static string UnknownUser => bxs(241268);   // the message that sends the title into registration
    static string Userkey => bxs(177272);       // "userkey"

    static int Main(string[] args)
    {
        int port = 18090;
        string seedPath = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--seed": seedPath = args[++i]; break;
                default: Console.Error.WriteLine("usage: GameServer [--port N] [--seed FILE]"); return 2;
            }
        }
        string poolPath = Find("ConstantPool.txt", Path.Combine("001_Assets", "src", "Core", "ConstantPool.txt"));
        seedPath = seedPath ?? Find("seed.json", Path.Combine("stubs", "GameServer", "seed.json"));
        if (poolPath == null || seedPath == null)
        {
            Console.Error.WriteLine("GameServer: cannot find " + (poolPath == null ? "ConstantPool.txt" : "seed.json"));
            return 1;
        }
        LoadPool(poolPath);
        state = PlayerState.Load(seedPath, bxs);
        state.Presets = bxn(123871);
        string tables = Find(Path.Combine("Resources", "data00.json"), Path.Combine("001_Assets", "src", "Resources", "data00.json"));
        if (tables != null) state.LoadTables(Path.GetDirectoryName(tables));

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer: listening on http://127.0.0.1:" + port + "/API/ (" + state.Players.Count + " player(s), " + actions.Count + " actions, " + state.Tables.Count + " data tables)");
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

    // every static method of this class marked [Action], under each of its action strings
    static Dictionary<string, (ActionAttribute, Func<Request, (int, JsonObject)>)> Handlers()
    {
        var found = new Dictionary<string, (ActionAttribute, Func<Request, (int, JsonObject)>)>();
        foreach (MethodInfo m in typeof(Program).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
        {
            ActionAttribute a = m.GetCustomAttribute<ActionAttribute>();
            if (a == null) continue;
            var handler = m.CreateDelegate<Func<Request, (int, JsonObject)>>();
            foreach (string name in a.Names) found.Add(name, (a, handler));
        }
        return found;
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

    // the pool's strings and ints: lines "offset value", strings as JSON strings (floats are not needed here)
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
            else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) ints[offset] = n;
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
        string file = path.StartsWith("/cdn/") ? path.Substring(5) : "";
        if (ctx.Request.HttpMethod == "GET" && file != "" && file.IndexOf('.') < 0)
        {
            // the CDN's data tables (the title's download, DFTitleScreen.DownloadData: every DFGame.JSON_KEYS name, no
            // extension): the server's own table (the seed's, else the shipped file), 404 for one it doesn't hold (the
            // client keeps its shipped copy)
            byte[] json = state.Tables.TryGetValue(file, out JsonNode table) ? Encoding.UTF8.GetBytes(table.ToJsonString(plain)) : null;
            Console.WriteLine(path + (json != null ? " -> 200 (data table)" : " -> 404"));
            ctx.Response.StatusCode = json != null ? 200 : 404;
            ctx.Response.OutputStream.Write(json ?? new byte[0]);
            ctx.Response.Close();
            return;
        }
        if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/cdn/"))
        {
            // the CDN (configs.json's cdn_url): every image the same blank placeholder, a 1x1 PNG
            byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
            Console.WriteLine(path + " -> 200 (placeholder image)");
            ctx.Response.ContentType = "image/png";
            ctx.Response.ContentLength64 = png.Length;
            ctx.Response.OutputStream.Write(png, 0, png.Length);
            ctx.Response.Close();
            return;
        }
        string action = path.StartsWith("/API/") ? path.Substring(5) : null;
        JsonObject request = null;
        try { request = JsonNode.Parse(text) as JsonObject; } catch (JsonException) { }
        if (ctx.Request.HttpMethod == "GET" && path == "/socket.io/")
        {
            // the chat server (stubs/SocketIO): the name of the player signed in and the notice of the state
            (status, answer) = Ok(new JsonObject { ["name"] = PlayerState.Str(state.Current, "nickname") ?? "", ["notice"] = state.Notice });
        }
        else if (ctx.Request.HttpMethod != "POST" || action == null)
        {
            (status, answer) = Fail(405, "POST /API/<action> only");
        }
        else if (request == null)
        {
            (status, answer) = Fail(400, "the body is not a JSON object");
        }
        else if (!Signer(body, ctx.Request.Headers["hmac"], request, out JsonObject signer, out bool anonymous))
        {
            (status, answer) = Fail(401, "hmac");
        }
        else if (!actions.TryGetValue(action, out var handler))
        {
            (status, answer) = Fail(404, "unknown action: " + action);
        }
        else
        {
            if (signer != null) state.Current = signer;
            JsonObject player = signer ?? (anonymous ? null : state.Current);
            if (player == null && !handler.Item1.Anonymous) (status, answer) = Unknown();
            else
            {
                if (player != null) state.Regen(player);
                (status, answer) = handler.Item2(new Request { Action = action, Body = request, Player = player });
                if (player != null) state.Regen(player);
                JsonObject counters = answer.ContainsKey("energy") ? answer : answer["user"] as JsonObject; // where the energy is
                if (player != null && counters != null && counters.ContainsKey("energy") && player.ContainsKey("nextRefill")) counters["nextRefill"] = player["nextRefill"].DeepClone();
            }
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
    // request's "secure_key" (always "") or else the client's userkey. Finds which player signed it. The hmac is
    // checked only where the server knows the key: a request signed with a key it doesn't know (a device whose
    // saved userkey is not a player here) is served as anonymous, with no player.
    static bool Signer(byte[] body, string hmac, JsonObject request, out JsonObject signer, out bool anonymous)
    {
        signer = null;
        anonymous = false;
        foreach (JsonObject p in state.Players)
        {
            if (hmac != null && Sign(body, PlayerState.Str(p, "userkey")) == hmac)
            {
                signer = p;
                return true;
            }
        }
        if (hmac != null && Sign(body, "") == hmac) return true;
        if (hmac == null || state.ByUserkey(PlayerState.Str(request, "userkey")) != null) return false;
        anonymous = true;
        return true;
    }

    static string Sign(byte[] body, string key)
    {
        byte[] suffix = Encoding.UTF8.GetBytes(bxs(179058) + key);
        byte[] all = new byte[body.Length + suffix.Length];
        body.CopyTo(all, 0);
        suffix.CopyTo(all, body.Length);
        return Convert.ToBase64String(SHA1.HashData(all));
    }

    // an error answer: the code under the key DFNetwork.ResolveMessage reads ("code", also the maintenance and
    // force_update switch of SendRequestRoutine) and under the title's "message"
    static (int, JsonObject) Fail(int status, string code)
    {
        return (status, new JsonObject { ["code"] = code, [Message] = code });
    }

    static (int, JsonObject) Unknown()
    {
        return Fail(404, UnknownUser);
    }

    static (int, JsonObject) Ok(JsonObject answer)
    {
        return (200, answer);
    }
}
