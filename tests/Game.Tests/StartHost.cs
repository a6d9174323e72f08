// A fresh start of the program for a test: the engine reset, on the test's own device (OwnDevice's folder:
// PlayerPrefs and the project's default.serverinfo pointing at a free 127.0.0.1 port),
// the stand-in game server started as a process on that port (or not: a stopped server), and the player's
// own scene building (PlayerScenes) and frame loop (PlayerHost).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Core;
using UnityEngine;

/// <summary>
/// Builds the fresh start that each test runs in, and tears it down in Dispose. The constructor
/// resets the engine and game state, picks a free port and points the player at it, and seeds the
/// device unless newDevice is set. It then hooks the engine log into Log and starts the server
/// process, with or without a seed file. Tests drive the player through Lobby, TitleMenu, Run and
/// Tap, and read what the server saw through Requests and what the engine logged through Logged.
/// StopServer and StartServer swap the process on the same port in the middle of a test, and
/// Dispose must run so the log handler is removed and the process ends.
/// </summary>
public sealed class StartHost : IDisposable
{
    /// <summary>
    /// Fixed for the host's whole life, so a server started again by StartServer answers at the
    /// address the player already uses.
    /// </summary>
    public readonly int Port;
    /// <summary>
    /// Null while no server runs (startServer false, or after StopServer); Requests then returns an
    /// empty array instead of failing.
    /// </summary>
    public GameServerProcess Server;
    /// <summary>
    /// Filled by OnLog with "type: text" lines; OnLog and Logged both take a lock on the list
    /// itself.
    /// </summary>
    public readonly List<string> Log = new List<string>();

    /// <summary>
    /// seedJson wins over startServer: when a seed is given the server always starts, even with
    /// startServer false.
    /// </summary>
    public StartHost(bool startServer = true, bool newDevice = false, string seedJson = null)
    {
        // Runs before the port and device are set, so nothing from an earlier test's loop or
        // caches carries into this one.
        NewProcess();
        Port = GameServerProcess.FreePort();
        PlayerHost.UseServerPort(Port);
        // With newDevice the device is left as a first install, and tests set their own
        // PlayerPrefs before the start.
        if (!newDevice) PlayerHost.UseSeedDevice();
        // Echo is on whenever the DF_TEST_ECHO variable exists, whatever its value, and the same
        // flag is passed on to the server process.
        Debug.Echo = Environment.GetEnvironmentVariable("DF_TEST_ECHO") != null;
        // Removed again in Dispose; a host that is never disposed keeps collecting log lines.
        Debug.Logged += OnLog;
        if (seedJson != null)
        {
            // Joined by plain concatenation with no separator added, so the file name goes
            // straight after persistentDataPath as it stands.
            string seed = Application.persistentDataPath + "seed.json";
            File.WriteAllText(seed, seedJson);
            // The server reads its players and tables from that file through the "--seed"
            // argument.
            Server = GameServerProcess.Start(Port, Debug.Echo, "--seed", seed);
        }
        else if (startServer)
        {
            Server = GameServerProcess.Start(Port, Debug.Echo);
        }
    }

    private static void NewProcess()
    {
        PlayerLoop.Reset();
        PlayerLoop.ThrowExceptions = false;
        // the game's caches and the player's state as a new process has them (the resets the code makes when it
        // goes back to the title, DFNetwork.OnOverlayConfirmed)
        SpriteCache.pub().__nc555eab45d08845ae9f10d45();
        DataManager.fej().__nc555eab45d08845ae9f10d45();
        PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        PlayerProgress.mbt().SortTrack(null, null); // the last sort picked, which the reset above keeps
        DFTitleScreen.json_data_downloaded_ = false;
        HiveBinder.is_initialized_ = false; // the SDK not yet set up: the title initializes it and signs in again
    }

    // The program started again (a new process) on the same device, with the same server, into the lobby.
    public DFLobbyMaster Restart()
    {
        // Port, Server and the device's PlayerPrefs are kept; only the in-process state is reset
        // before the whole start runs again.
        NewProcess();
        return Lobby();
    }

    private void OnLog(LogType type, string text)
    {
        lock (Log) Log.Add(type + ": " + text);
    }

    public static string S(int offset)
    {
        return SecondaryResourceLoader.bxs(offset);
    }

    // The server's lines (action, body, status, answer) of the requests with this action.
    public string[] Requests(string action)
    {
        // Matching on the action plus a space keeps "get_session" from also counting the
        // "get_session_ko" lines.
        return Server == null ? new string[0] : Server.Snapshot().Where(l => l.StartsWith(action + " ")).ToArray();
    }

    public bool Logged(string text)
    {
        // Substring match over every line logged since the host started, or since a test last
        // cleared Log.
        lock (Log) return Log.Any(l => l.Contains(text));
    }

    public bool Run(Func<bool> done, double seconds = 15, bool tapStart = false)
    {
        // Returns false when done has not held within the given seconds; tapStart is passed
        // through and the last flag is always false here.
        return PlayerHost.RunUntil(done, seconds, tapStart, false);
    }

    // The title up to its start menu (the start button shown).
    public DFTitleScreen TitleMenu()
    {
        PlayerScenes.Start();
        // Throws rather than returning false, so a test that uses TitleMenu stops at this step
        // with this message.
        if (!Run(() => PlayerHost.ShownStartButton() != null)) throw new TimeoutException("the title did not show its menu");
        return PlayerScenes.Title;
    }

    // The start into the lobby, as the player plays it: the title, its start tapped (and a new player's confirm),
    // the game scene, the lobby built and shown.
    public DFLobbyMaster Lobby()
    {
        PlayerScenes.Start();
        // Allows 30 seconds with the start tapped, twice Run's default, since the whole start from
        // title to lobby happens inside this one wait.
        if (!PlayerHost.RunUntil(PlayerHost.InLobby, 30, true, false)) throw new TimeoutException("the start did not reach the lobby");
        return PlayerScenes.Lobby;
    }

    // The shipped seed (stubs/GameServer/seed.json) with its first player past the UI tutorials that the lobby runs
    // until they are done (DFUITutorial.RunPendingSequence; else the first holds the lobby's focus) and its keys set
    // to JSON values: "gems", "10", ...
    public static string Seed(params string[] keyValues)
    {
        // seed.json is read from the test output folder (AppContext.BaseDirectory), so the file
        // has to be copied there.
        JsonObject seed = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        JsonObject player = (JsonObject)((JsonArray)seed["players"])[0];
        player["tutorials"] = JsonNode.Parse("[\"intro\",\"party\",\"magiclab\",\"fusion\",\"userelease\",\"fusion_board\",\"pvp\",\"spec_tow\",\"sandbox\"]");
        // Pairs are a key and then JSON text: ("gems", "10") sets the number 10 and ("nickname",
        // "\"X\"") sets a string. A key without a value is skipped, and a "tutorials" pair
        // replaces the list set just above.
        for (int i = 0; i + 1 < keyValues.Length; i += 2) player[keyValues[i]] = JsonNode.Parse(keyValues[i + 1]);
        return seed.ToJsonString();
    }

    // A message dialog (a JObject under the title or the overlay) is shown; its button is tapped.
    public static bool Shown(JObject o)
    {
        return o != null && o.IsActiveAndVisible();
    }

    public void Tap(JObject button, double hold = 0)
    {
        PlayerHost.Tap(button, hold);
    }

    public void StartServer()
    {
        // No seed argument is passed here, even when the host was started with one.
        Server = GameServerProcess.Start(Port, Debug.Echo);
    }

    public void StopServer()
    {
        // Safe to call twice: the second call finds Server null and does nothing.
        if (Server != null) Server.Dispose();
        Server = null;
    }

    public void Dispose()
    {
        Debug.Logged -= OnLog;
        StopServer();
        PlayerLoop.Reset();
        // the player's state and the tables back to a new process's, as the tests that build their own scene expect
        SpriteCache.pub().__nc555eab45d08845ae9f10d45();
        DataManager.fej().__nc555eab45d08845ae9f10d45();
        PlayerProgress.mbt().__n01ba4719c80b6fe911b091a7();
        // Echo is left on after each test, whatever DF_TEST_ECHO said when the host started.
        Debug.Echo = true;
    }
}
