// Stand-in for the socket.io client plug-in (SocketIOConnection, a component, and SocketIOMessage) that the
// game's chat uses. It never connects to a remote: Connect() opens a local loop that is Ready at once and
// tells the "connect" handlers; Send/Emit record what the game sends (Sent); Close() tells "disconnect".
// Handlers are registered per event name with On(name, handler); Dispatch hands an incoming event to them.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocketIOMessage
{
    public string eventName;

    public object[] args;

    public SocketIOMessage(string eventName, object[] args)
    {
        this.eventName = eventName;
        this.args = args ?? new object[0];
    }

    public override string ToString()
    {
        return eventName + " " + JsonFx.Json.JsonWriter.Serialize(args);
    }
}

public class SocketIOConnection : MonoBehaviour
{
    public string url;

    public readonly List<SocketIOMessage> Sent = new List<SocketIOMessage>();

    private readonly Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>> handlers =
        new Dictionary<string, List<Action<SocketIOConnection, SocketIOMessage>>>();

    private bool ready;

    public bool Ready
    {
        get { return ready; }
    }

    public void On(string eventName, Action<SocketIOConnection, SocketIOMessage> handler)
    {
        List<Action<SocketIOConnection, SocketIOMessage>> list;
        if (!handlers.TryGetValue(eventName, out list))
        {
            list = new List<Action<SocketIOConnection, SocketIOMessage>>();
            handlers[eventName] = list;
        }
        list.Add(handler);
    }

    public void Connect()
    {
        if (ready)
        {
            return;
        }
        ready = true;
        Dispatch("connect");
    }

    public void Close()
    {
        if (!ready)
        {
            return;
        }
        ready = false;
        Dispatch("disconnect");
    }

    // Sends a plain message; returns its id (its place in Sent).
    public int Send(string message)
    {
        return Record(new SocketIOMessage("message", new object[] { message }));
    }

    public int Emit(string eventName, params object[] args)
    {
        return Record(new SocketIOMessage(eventName, args));
    }

    private int Record(SocketIOMessage message)
    {
        if (!ready)
        {
            return -1;
        }
        Sent.Add(message);
        return Sent.Count;
    }

    public void Dispatch(string eventName, params object[] args)
    {
        List<Action<SocketIOConnection, SocketIOMessage>> list;
        if (!handlers.TryGetValue(eventName, out list))
        {
            return;
        }
        SocketIOMessage message = new SocketIOMessage(eventName, args);
        foreach (Action<SocketIOConnection, SocketIOMessage> handler in list.ToArray())
        {
            handler(this, message);
        }
    }
}
