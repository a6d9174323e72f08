// The host's stand-in (the part of Unity that loads scenes): starts the stand-in game server
// (GameServer.dll, copied beside the player) as a child process on 127.0.0.1, echoes its lines, and stops it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public sealed class GameServerProcess : IDisposable
{
    // The port that the project's server_info resource names.
    public const int DefaultPort = 18090;

    public readonly int Port;
    // Every line that the server printed (one per request: action, body, status, answer).
    public readonly List<string> Lines = new List<string>();
    public bool Echo = true;
    private readonly Process process;

    private GameServerProcess(int port, Process process)
    {
        Port = port;
        this.process = process;
    }

    // A port that nobody listens on now.
    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static GameServerProcess Start(int port, bool echo, params string[] extraArgs)
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        ProcessStartInfo info = new ProcessStartInfo(DotnetHost());
        info.ArgumentList.Add(dll);
        info.ArgumentList.Add("--port");
        info.ArgumentList.Add(port.ToString());
        foreach (string a in extraArgs) info.ArgumentList.Add(a);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.WorkingDirectory = AppContext.BaseDirectory;
        Process p = Process.Start(info);
        GameServerProcess server = new GameServerProcess(port, p);
        server.Echo = echo;
        ManualResetEventSlim listening = new ManualResetEventSlim();
        p.OutputDataReceived += (s, e) =>
        {
            if (e.Data == null) return;
            lock (server.Lines) server.Lines.Add(e.Data);
            if (e.Data.Contains("listening")) listening.Set();
            if (server.Echo) Console.WriteLine("[server] " + e.Data);
        };
        p.ErrorDataReceived += (s, e) =>
        {
            if (e.Data != null) Console.WriteLine("[server] " + e.Data);
        };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
        for (int i = 0; i < 200 && !listening.IsSet && !p.HasExited; i++) listening.Wait(50);
        if (!listening.IsSet)
        {
            server.Dispose();
            throw new InvalidOperationException("the game server did not start on port " + port);
        }
        return server;
    }

    // The dotnet host that runs this program (or the one that the dotnet CLI names, else the one on the PATH).
    static string DotnetHost()
    {
        string host = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH");
        if (!string.IsNullOrEmpty(host)) return host;
        string self = Environment.ProcessPath;
        if (self != null && Path.GetFileNameWithoutExtension(self) == "dotnet") return self;
        return "dotnet";
    }

    public string[] Snapshot()
    {
        lock (Lines) return Lines.ToArray();
    }

    public void Dispose()
    {
        try
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
        }
        catch (InvalidOperationException)
        {
        }
        process.Dispose();
    }
}
