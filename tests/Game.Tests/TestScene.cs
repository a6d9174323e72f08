// Builds a scene on the roots that the player's scenes stand on (PlayerScenes.BuildRoots: "Main Camera" with
// JApplication, "Init" and "JMap"), the children as the player's scene makes them; then runs the engine
// stand-in's player loop.
using System;
using System.IO;
using System.Reflection;
using Boo.Lang;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: OwnDevice]

// Each test a device of its own: persistentDataPath (PlayerPrefs, the tables it keeps) in a fresh folder, which
// goes with the test's scene once it ends (StartHost starts the program on it; CoreTests' locale test sets one of its own).
public sealed class OwnDevice : BeforeAfterTestAttribute
{
    string dir;

    public override void Before(MethodInfo test)
    {
        // A GUID-named folder under the temp path keeps each test's device apart from every other
        // run's.
        dir = Path.Combine(Path.GetTempPath(), "df-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The path is given with a trailing separator, so it names the folder itself.
        Application.persistentDataPath = dir + Path.DirectorySeparatorChar;
    }

    public override void After(MethodInfo test)
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = null;
        // A failing delete is swallowed, so leftover files never fail the test that has just run.
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}

public static class TestScene
{
    public const float Frame = 1f / 30f;

    /// <summary>
    /// Build sets this to the JObject on the roots; it stays null until the first Build.
    /// </summary>
    public static JObject Map;

    public static void Build(Action<GameObject> addChildren)
    {
        PlayerLoop.Reset();
        // Exceptions thrown inside the loop then reach the test and fail it.
        PlayerLoop.ThrowExceptions = true;
        PlayerLoop.BeginScene();
        Map = PlayerScenes.BuildRoots().GetComponent<JObject>();
        addChildren(Map.gameObject);
        PlayerLoop.EndScene();
        // One tick of one Frame, so the scene has run a frame before Build returns.
        PlayerLoop.Tick(Frame);
    }

    // the node at a '/'-separated path under parent as the player's scene makes it (PlayerScenes.Node), the last one a T
    public static T Add<T>(GameObject parent, string path) where T : Component
    {
        // The cast throws InvalidCastException when the node made is not a T.
        return (T)PlayerScenes.Node(parent, typeof(T).Name, path);
    }

    public static T At<T>(Component parent, string path) where T : Component
    {
        return Add<T>(parent.gameObject, path);
    }

    public static void Run(float seconds)
    {
        // The condition is always false, so the host runs for the full number of seconds.
        PlayerHost.RunUntil(() => false, seconds, false, false);
    }
}

// A callback as the code passes them (an ICallable) that counts its calls.
public sealed class Calls : ICallable
{
    public int Count;

    public object Call(object[] args)
    {
        // Each call adds one, whatever the arguments.
        Count++;
        return null;
    }
}
