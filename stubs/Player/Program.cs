// The host's stand-in (the part of Unity that loads scenes): the player. Starts the stand-in game server,
// loads SceneTitle, runs the engine's player loop at the code's frame rate, taps the start button when the
// title shows it, builds the scenes that the code loads, and prints what happens: the engine's Debug output,
// the server's line per request (action, body, status, answer) and the scene changes.
// Usage: Player [--no-server] [--new] [--port N] [--seconds S] [--scene NAME]
//   --no-server  do not start the game server (the title's network error path)
//   --new        a new device: forget the saved PlayerPrefs (the server does not know the player)
//                (else a device without a saved userkey is the device of the seed's first player)
//   --port N     start the server on port N and point the client at it (default: server_info's port)
//   --seconds S  give up after S seconds of play (default 60)
//   --scene NAME load that scene instead of the title and run it for the seconds given (SceneAligner: the
//                alignment tools, which the start path never loads)
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class PlayerHost
{
    // Points the client at a server on another port, through the project's own override file
    // (DFNetwork.LoadSettings reads persistentDataPath + "default.serverinfo").
    public static void UseServerPort(int port)
    {
        string path = Application.persistentDataPath + "default.serverinfo";
        Resources.Root = BuiltResources(port);
        if (port == GameServerProcess.DefaultPort)
        {
            if (File.Exists(path)) File.Delete(path);
            return;
        }
        File.WriteAllText(path, "{\"host\":\"127.0.0.1\",\"port\":" + port + ",\"game_port\":" + port + ",\"reader\":\"127.0.0.1\",\"reader_port\":" + port + "}");
    }

    // The client's resources as built for a server on that port: the shipped ones, with the CDN that configs.json
    // names (the game server's, on server_info's port) on that port instead (the build's copy, in the temp folder).
    static readonly string shipped = Resources.Root;

    static string BuiltResources(int port)
    {
        if (port == GameServerProcess.DefaultPort) return shipped;
        string built = Path.Combine(Path.GetTempPath(), "DungeonFinder-build-" + port);
        foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(built, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(file).Replace("127.0.0.1:" + GameServerProcess.DefaultPort + "/", "127.0.0.1:" + port + "/"));
        }
        return built;
    }

    // The device of the stand-in server's first seeded player: its saved userkey (PlayerPrefs "userkey"),
    // unless the device already has one.
    public static void UseSeedDevice()
    {
        string key = Core.SecondaryResourceLoader.bxs(177272);
        if (PlayerPrefs.GetString(key, string.Empty) != string.Empty) return;
        string seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
        if (!File.Exists(seed)) return;
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(seed)))
        {
            foreach (System.Text.Json.JsonElement p in doc.RootElement.GetProperty("players").EnumerateArray())
            {
                PlayerPrefs.SetString(key, p.GetProperty("userkey").GetString());
                PlayerPrefs.Save();
                return;
            }
        }
    }

    // One frame at the code's frame rate (Application.targetFrameRate, set by JApplication).
    public static float FrameTime
    {
        // A target of zero or below, which includes Unity's default of -1 (the platform's own
        // rate), gives 30 frames a second here, so a frame lasts 1/30 s, about 0.033 s.
        get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
    }

    // The start button of the title, when the title shows it and a tap would start the game.
    public static DFButton2 ShownStartButton()
    {
        DFTitleScreen title = PlayerScenes.Title;
        if (title == null) return null;
        JObject b = title.FindChild(Core.SecondaryResourceLoader.bxs(240192));
        DFButton2 button = b as DFButton2;
        if (button == null || !button.IsActiveAndVisible() || button.GetFrameCallback() == null) return null;
        return button;
    }

    // A new player's confirm button (DFNewAssetMaster's status panel), when the game scene shows it.
    public static DFButton2 ShownNewPlayerButton()
    {
        if (PlayerScenes.Game == null || !PlayerScenes.Game.is_awoken_) return null;
        JObject status = PlayerScenes.Game.FindChild(Core.SecondaryResourceLoader.bxs(131564)).FindChild(Core.SecondaryResourceLoader.bxs(187378));
        DFButton2 button = status.FindChild(Core.SecondaryResourceLoader.bxs(163077)) as DFButton2;
        return button != null && button.IsActiveAndVisible() && button.button_enabled_ && button.GetFrameCallback() != null ? button : null;
    }

    // A tap: the pointer down on the middle of the object's box at its place on the screen (JObject.IsHit) for a
    // frame (a long press: held the seconds given), then up.
    public static void Tap(JObject target, double hold = 0)
    {
        // as a player waits for what slides in to stand still: the frames run until it hasn't moved for a few (10 s
        // at most)
        for (int still = 0, frames = 0; still < 5 && frames < 300; still++, frames++)
        {
            Vector3 at = target.transform.position;
            PlayerLoop.Tick(FrameTime);
            if ((target.transform.position - at).sqrMagnitude > 0f) still = -1;
        }
        Vector2 size = target.GetScaledSize();
        Vector4 o = target.bounding_box_origin_;
        Vector2 p = (Vector2)target.transform.position - new Vector2(size.x * o.x + o.z, size.y * o.y + o.w);
        Console.WriteLine("[player] " + (hold > 0 ? "long press " : "tap ") + target.name + " at (" + p.x + ", " + p.y + ")");
        Input.SetMouse(new Vector3(p.x, p.y, 0f), true);
        for (double held = 0; held <= hold; held += FrameTime) PlayerLoop.Tick(FrameTime);
        Input.SetMouse(new Vector3(p.x, p.y, 0f), false);
        PlayerLoop.Tick(FrameTime);
    }

    // The title's message dialog's button, when the dialog is shown.
    public static DFButton2 ShownDialogButton()
    {
        DFTitleScreen title = PlayerScenes.Title;
        if (title == null) return null;
        JObject dialog = title.FindChild(Core.SecondaryResourceLoader.bxs(190538));
        if (dialog == null || !dialog.IsActiveAndVisible()) return null;
        DFButton2 button = dialog.FindChild(Core.SecondaryResourceLoader.bxs(16525)) as DFButton2;
        return button != null && button.GetFrameCallback() != null ? button : null;
    }

    // Runs frames in real time at the code's frame rate until the condition holds (checked before each
    // frame); taps the start button once when the title shows it, if asked to (and a new player's confirm button
    // when the game scene shows it: the registration's, then the starter choice's and its popup's yes), and (as a
    // player reading it)
    // the button of the title's message dialog when it shows one. False when time ran out (both the seconds of play
    // and of the clock).
    public static bool RunUntil(Func<bool> done, double seconds, bool tapStart, bool answerDialogs)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        bool tapConfirm = tapStart;
        // Every frame is ticked with one FrameTime and next counts those frames, so game time is
        // frames times FrameTime and not the clock. On a slow machine the loop runs on past the
        // seconds until that many frames have played, while Unity's player takes each frame's time
        // from the clock.
        while (clock.Elapsed.TotalSeconds < seconds || next < seconds) // a slow machine still plays the seconds
        {
            if (done()) return true;
            if (Application.QuitRequested) return done();
            DFButton2 start = tapStart ? ShownStartButton() : null;
            if (start != null)
            {
                Tap(start);
                tapStart = false;
                continue;
            }
            JObject popup = tapConfirm && DFOverlay.GetInstance() != null ? DFOverlay.GetInstance().FindChild(Core.SecondaryResourceLoader.bxs(190462)) : null;
            if (popup != null && popup.IsActiveAndVisible() && PlayerScenes.Game.FindChild(Core.SecondaryResourceLoader.bxs(131564)).IsActiveAndVisible())
            {
                Tap(popup.FindChild(Core.SecondaryResourceLoader.bxs(190485)));
                tapConfirm = false;
                continue;
            }
            DFButton2 confirm = tapConfirm ? ShownNewPlayerButton() : null;
            if (confirm != null)
            {
                Tap(confirm);
                continue;
            }
            DFButton2 ok = answerDialogs ? ShownDialogButton() : null;
            if (ok != null)
            {
                JDynamicText text = ok.transform.parent.GetComponent<JObject>().FindByPath(Core.SecondaryResourceLoader.bxs(190933)) as JDynamicText;
                string shown = text != null ? text.GetText() : null;
                Console.WriteLine("[player] the title shows its message dialog" + (string.IsNullOrEmpty(shown) ? string.Empty : ": " + shown));
                Tap(ok);
                continue;
            }
            PlayerLoop.Tick(FrameTime);
            next += FrameTime;
            double wait = next - clock.Elapsed.TotalSeconds;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
        }
        return done();
    }

    // The game scene is up: loaded, and DFGame initialized (it found its masters).
    public static bool InGameScene()
    {
        return Application.loadedLevelName == PlayerScenes.GameScene && PlayerScenes.Game != null
            && PlayerScenes.Game.is_awoken_;
    }

    // The lobby: built and shown, its account buttons showing the player's level.
    public static bool InLobby()
    {
        return InGameScene() && PlayerScenes.Lobby.IsActiveAndVisible() && LobbyLabel(160968, 160991) != string.Empty;
    }

    // A label of the lobby's account buttons (name 160911/160934, level 160968/160991, energy 161012/161037) as it shows.
    public static string LobbyLabel(int button, int group)
    {
        string path = Core.SecondaryResourceLoader.bxs(135911) + "/" + Core.SecondaryResourceLoader.bxs(button) + "/"
            + Core.SecondaryResourceLoader.bxs(group) + "/" + Core.SecondaryResourceLoader.bxs(160955);
        return ((JDynamicText)PlayerScenes.Lobby.FindByPath(path)).GetText() ?? string.Empty;
    }
}

static class Program
{
    static int Main(string[] args)
    {
        bool startServer = true, fresh = false;
        int port = GameServerProcess.DefaultPort;
        double seconds = 60;
        string scene = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--no-server": startServer = false; break;
                case "--new": fresh = true; break;
                case "--port": port = int.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--seconds": seconds = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
                case "--scene": scene = args[++i]; break;
                default:
                    Console.Error.WriteLine("usage: Player [--no-server] [--new] [--port N] [--seconds S] [--scene NAME]");
                    return 2;
            }
        }
        if (!fresh) PlayerHost.UseSeedDevice();
        else if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
        PlayerHost.UseServerPort(port);
        Application.LevelLoadRequested += level => Console.WriteLine("[player] scene " + level);
        GameServerProcess server = startServer ? GameServerProcess.Start(port, true) : null;
        if (server != null) Console.CancelKeyPress += (sender, e) => server.Dispose();
        try
        {
            Console.WriteLine("[player] scene " + (scene ?? PlayerScenes.TitleScene));
            if (scene != null)
            {
                PlayerScenes.Load(scene);
                PlayerHost.RunUntil(() => false, seconds, false, false);
                return 0;
            }
            PlayerScenes.Start();
            bool reached = PlayerHost.RunUntil(PlayerHost.InLobby, seconds, true, true);
            if (reached)
            {
                Console.WriteLine("[player] in the lobby: " + PlayerHost.LobbyLabel(160911, 160934) + ", level "
                    + PlayerHost.LobbyLabel(160968, 160991) + ", energy " + PlayerHost.LobbyLabel(161012, 161037)
                    + " (userkey " + PlayerPrefs.GetString(Core.SecondaryResourceLoader.bxs(177272), string.Empty) + ")");
            }
            else
            {
                Console.WriteLine(Application.QuitRequested ? "[player] the game quit" : PlayerHost.InGameScene() ? "[player] in the game scene, not in the lobby" : "[player] did not reach the game scene");
            }
            return reached ? 0 : 1;
        }
        finally
        {
            if (server != null) server.Dispose();
        }
    }
}
