// Test support: one test at a time (env vars are process-wide); each test gets a fresh GAME_DATA, captured output and,
// on request, the server stand-in on a free loopback port.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();
    GameServer.Server server;

    // A new process starts with the game's static fields at their initial values; the tests run many games in one
    // process, so each test puts them back to the values seen before any game code ran.
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
    static GameTest()
    {
        foreach (var t in typeof(Reference).Assembly.GetTypes())
            if (!t.ContainsGenericParameters)
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral) initial[f] = Copy(f.GetValue(null));
    }
    static object Copy(object v) => v is Array a ? a.Clone()
        : v is IList && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), v) : v;

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Engine.Out = Output;
        Engine.Reset();
        UnityEngine.Random.InitState(1); // the same board each run: a test may not meet a block it did not place
        foreach (var kv in initial) kv.Key.SetValue(null, Copy(kv.Value));
    }

    protected static int Gold => PlayerPrefs.GetInt("Gold");

    // A PNG's width and height, from its header.
    protected static (int, int) PngSize(string file)
    {
        var b = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, b.Take(4));
        return (System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20)));
    }

    protected void Boot() => Host.Boot();

    protected string Run(params string[] commands)
    {
        int start = Output.GetStringBuilder().Length;
        foreach (var c in commands) Host.Execute(c);
        return Output.ToString().Substring(start);
    }

    protected void WithServer()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        server = new GameServer.Server(port);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
        server?.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        Engine.Reset();
        Engine.Out = null;
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
