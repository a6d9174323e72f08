// Builds a scene as the title scene holds it: "Main Camera" with JApplication (and its tk2dCamera), the
// "Init" root and "JMap" under it, the children as GameObjects with JObject components; then runs the
// engine stand-in's player loop.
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
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>();
        camera.AddComponent<JApplication>();
        GameObject init = new GameObject("Init");
        init.AddComponent<JObject>();
        Map = Add<JObject>(init, "JMap");
        addChildren(Map.gameObject);
        PlayerLoop.EndScene();
        PlayerLoop.Tick(Frame);
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g.AddComponent<T>();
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
