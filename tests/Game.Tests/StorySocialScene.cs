// For the story and social job tests: the scene (BoardBattleScene's, plus what these panels find in it: the
// second music layer, the screen tracker, the sprites' collection), DFObjectPool lists with their rows, the lobby
// that owns the panels (only its refresh, counted), and a game server on a free port of 127.0.0.1 that records
// each request (the JSON body DFNetwork posts to /API/<action>) and answers it with the JSON given for its
// action, with DFNetwork (the project's own) pointed at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public static class StorySocialScene
{
    // BoardBattleScene.Build (fonts, audio, overlay) with the second loop layer that the story and lobby music use
    // and the screen tracker (analytics) that the panels push their screens to
    public static DFOverlay Build(Action<GameObject> addChildren)
    {
        DFOverlay overlay = BoardBattleScene.Build(map =>
        {
            GameObject layer = new GameObject("Sound_Loop_Source_0");
            layer.transform.parent = GameObject.Find("Audio").transform;
            layer.AddComponent<AudioSource>();
            ScreenTracker tracker = new GameObject("ScreenTracker").AddComponent<ScreenTracker>();
            tracker.googleAnalytics = tracker.gameObject.AddComponent<GoogleAnalyticsV3>();
            addChildren(map);
            // the sprite collection each tk2d sprite of the scene is serialized with
            tk2dSpriteCollectionData sprites = new GameObject("SpriteCollection").AddComponent<tk2dSpriteCollectionData>();
            foreach (GameObject g in PlayerLoop.Objects)
                if (g.GetComponent<tk2dBaseSprite>() != null && g.GetComponent<tk2dBaseSprite>().Collection == null) g.GetComponent<tk2dBaseSprite>().Collection = sprites;
        });
        foreach (DFObjectPool pool in pools)
        {
            pool.FindByPath("UIScrollView/Panel").SetPosition(Vector4.zero); // the content at the top of the view, unscrolled
            pool.SetSize(new Vector4(0f, 0f, 400f, 400f));
        }
        pools.Clear();
        return overlay;
    }

    static readonly List<DFObjectPool> pools = new List<DFObjectPool>();

    // a DFObjectPool at path under parent, with its scroll view (and the tk2d parts that carries), panel and rows
    // "Item_i" of rowType (each with the rowSpecs under it), the row prefix and size set as the scene sets them
    public static void Pool(GameObject parent, string path, string rowType = "JObject", int rows = 0, params string[] rowSpecs)
    {
        BoardBattleScene.Tree(parent, "DFObjectPool " + path, "JUIScrollableArea " + path + "/UIScrollView", "JObject " + path + "/UIScrollView/Panel/Item");
        for (int i = 0; i < rows; i++)
        {
            string row = path + "/UIScrollView/Panel/Item_" + i;
            BoardBattleScene.Tree(parent, rowType + " " + row);
            foreach (string spec in rowSpecs) BoardBattleScene.Tree(parent, spec.Replace(" ", " " + row + "/"));
        }
        GameObject view = PanelScene.At<JUIScrollableArea>(parent, Named(path) + "/UIScrollView").gameObject;
        view.AddComponent<tk2dUIItem>();
        view.AddComponent<tk2dUIScrollableArea>();
        view.AddComponent<BoxCollider>();
        DFObjectPool pool = PanelScene.At<DFObjectPool>(parent, Named(path));
        pool.item_prefix_ = "Item";
        pool.item_size_ = new Vector2(400f, 100f);
        pools.Add(pool);
    }

    // the children DFHeroPortrait looks up, under path
    public static string[] Portrait(string path)
    {
        return new[] { "DFHeroPortrait " + path, "JSprite " + path + "/1820", "JSprite " + path + "/154717", "JSprite " + path + "/97042",
            "JSprite " + path + "/154728", "JSprite " + path + "/17506", "JSprite " + path + "/100997", "JText " + path + "/154745",
            "JSlicedSprite " + path + "/154762", "JSlicedSprite " + path + "/154775", "JSlicedSprite " + path + "/154775/7860",
            "JSlicedSprite " + path + "/154775/154806", "JAnimatedSprite " + path + "/150203" };
    }

    // a path of pool offsets and plain names as BoardBattleScene.Tree reads it, with the names
    public static string Named(string path)
    {
        string[] segs = path.Split('/');
        for (int i = 0; i < segs.Length; i++)
        {
            int offset;
            if (int.TryParse(segs[i], out offset)) segs[i] = PanelScene.S(offset);
        }
        return string.Join("/", segs);
    }
}

public sealed class RecordingServer : IDisposable
{
    public readonly List<Dictionary<string, object>> Requests = new List<Dictionary<string, object>>();
    private readonly Dictionary<string, string> answers = new Dictionary<string, string>();
    private readonly HttpListener listener = new HttpListener();

    // answers: action, JSON of the answer, action, JSON, ...
    public RecordingServer(GameObject scene, params string[] actionAnswers)
    {
        for (int i = 0; i + 1 < actionAnswers.Length; i += 2) answers[actionAnswers[i]] = actionAnswers[i + 1];
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        DFNetwork network = DFNetwork.GetInstance();
        if (network == null) network = PanelScene.At<DFNetwork>(scene, "DFNetwork"); // the engine's null: gone with the last scene
        Dictionary<string, object> config = new Dictionary<string, object>();
        config["host"] = "127.0.0.1";
        config["port"] = port;
        config["game_port"] = port;
        network.ApplyConfig(config);
        network.SetReady();
    }

    private void Serve()
    {
        try
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string action = ctx.Request.Url.AbsolutePath.Substring(ctx.Request.Url.AbsolutePath.LastIndexOf('/') + 1);
                lock (Requests) Requests.Add(JsonFx.Json.JsonReader.Deserialize(body) as Dictionary<string, object>);
                string answer;
                byte[] bytes = Encoding.UTF8.GetBytes(answers.TryGetValue(action, out answer) ? answer : "{}");
                ctx.Response.StatusCode = 200;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }
        catch (HttpListenerException) { }
        catch (ObjectDisposedException) { }
    }

    // runs the player loop until a request of the action came and its answer was handled (a few frames more)
    public Dictionary<string, object> Await(string action)
    {
        Dictionary<string, object> found = null;
        PlayerLoop.RunUntil(() => (found = Find(action)) != null && !DFNetwork.GetInstance().IsBusy(), 3000, TestScene.Frame);
        TestScene.Run(0.2f);
        return found;
    }

    public Dictionary<string, object> Find(string action)
    {
        lock (Requests)
            foreach (Dictionary<string, object> r in Requests)
                if (r != null && (r["action"] as string) == action) return r;
        return null;
    }

    public void Dispose()
    {
        listener.Close();
    }
}

// The lobby that owns the panels: its own scene is the lobby job's, so here only its refresh is kept, counted.
public sealed class CountingLobby : DFLobbyMaster
{
    public int Refreshes;

    public override void OnInitialize()
    {
    }

    public override void RefreshLobby()
    {
        Refreshes++;
    }
}
