// Builds a scene on the roots that the player's scenes stand on (PlayerScenes.BuildRoots: "Main Camera" with
// JApplication, "Init" and "JMap"), the children as the player's scene makes them; then runs the engine
// stand-in's player loop.
using System;
using Boo.Lang;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestScene
{
    public const float Frame = 1f / 30f;

    public static JObject Map;

    public static void Build(Action<GameObject> addChildren)
    {
        PlayerLoop.Reset();
        PlayerLoop.ThrowExceptions = true;
        PlayerLoop.BeginScene();
        Map = PlayerScenes.BuildRoots().GetComponent<JObject>();
        addChildren(Map.gameObject);
        PlayerLoop.EndScene();
        PlayerLoop.Tick(Frame);
    }

    // the node at a '/'-separated path under parent as the player's scene makes it (PlayerScenes.Node), the last one a T
    public static T Add<T>(GameObject parent, string path) where T : Component
    {
        return (T)PlayerScenes.Node(parent, typeof(T).Name, path);
    }

    public static T At<T>(Component parent, string path) where T : Component
    {
        return Add<T>(parent.gameObject, path);
    }

    public static void Run(float seconds)
    {
        PlayerLoop.Run((int)Math.Ceiling(seconds / Frame), Frame);
    }
}

// A callback as the code passes them (an ICallable) that counts its calls.
public sealed class Calls : ICallable
{
    public int Count;

    public object Call(object[] args)
    {
        Count++;
        return null;
    }
}
