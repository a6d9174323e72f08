// Stand-in for the socket.io client plug-in (SocketIOConnection, a component, and SocketIOMessage) that the
// game's chat uses, and for the chat server at its url (the game server's stand-in, whose state holds the notice and
// who is signed in: GET <url>/socket.io/). Connect() asks it: reached, the connection is Ready at once, tells the
// "connect" handlers and hands the server's notice, if any, to "notice" (sender, "", text); not reached, it tells
// "connect_failed". Send/Emit record what the game sends (Sent); a "context" emit joins that context, and a line
// emitted as "_conmsg" comes back as "conmsg" (the sender's name: the player signed in when it is sent, "0", the line)
// to every open connection to the same server in the sender's context, the sender included.
// Handlers are registered per event name with On(name, handler); Dispatch hands an incoming event to them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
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

    // the open connections (the chat server's view of them) and this one's context
    private static readonly List<SocketIOConnection> open = new List<SocketIOConnection>();
    private string context;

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
        string notice;
        try
        {
            notice = Ask("notice");
        }
        catch (Exception)
        {
            Dispatch("connect_failed");
            return;
        }
        ready = true;
        open.Add(this);
        Dispatch("connect");
        if (!string.IsNullOrEmpty(notice)) Dispatch("notice", "system", "", notice);
    }

    // the chat server's value of a key: "name", the player signed in now (the game keeps its socket across the title,
    // through a logout or a transfer to another player), or "notice"
    private string Ask(string key)
    {
        using (HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
        using (JsonDocument chat = JsonDocument.Parse(http.GetStringAsync(url + "/socket.io/").Result))
        {
            return chat.RootElement.GetProperty(key).GetString();
        }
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
        string[] first = message.args.Length > 0 ? message.args[0] as string[] : null;
        if (message.eventName == "context" && first != null) context = first[0];
        if (message.eventName == "_conmsg" && first != null)
        {
            open.RemoveAll(c => !c);
            string name = Ask("name");
            foreach (SocketIOConnection c in open.ToArray())
            {
                if (c.ready && c.url == url && c.context == context) c.Dispatch("conmsg", name, "0", first[0]);
            }
        }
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
