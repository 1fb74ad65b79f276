// Test helper: a fresh engine for each test, driven through the host's commands, with an ad server
// stand-in on a free loopback port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
    readonly List<string> serverLines = new List<string>();
    readonly HttpListener server;
    protected readonly string Path = System.IO.Path.GetTempFileName();
    protected readonly List<string> Lines = new List<string>();

    protected Game()
    {
        File.Delete(Path);
        Loop.Print = Lines.Add;
        int port = FreePort();
        server = AdServer.Server.Start(port, AdServer.Server.DataFile, l => { lock (serverLines) serverLines.Add(l); });
        Host.ServerUrl = "http://127.0.0.1:" + port;
    }

    public void Dispose()
    {
        server.Stop();
        File.Delete(Path);
    }

    protected static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    protected List<string> ServerLines { get { lock (serverLines) return serverLines.ToList(); } }

    /// <summary>Starts at a scene with the given PlayerPrefs, runs the commands and returns what was printed since.</summary>
    protected List<string> Start(string scene, params string[] commands)
    {
        int from = Lines.Count;
        Host.Start(scene, Path);
        Run(commands);
        return Lines.Skip(from).ToList();
    }

    protected List<string> Run(params string[] commands)
    {
        int from = Lines.Count;
        foreach (var c in commands) Host.Run(c);
        return Lines.Skip(from).ToList();
    }

    protected static void Set(string key, int value) { PlayerPrefs.SetInt(key, value); }

    /// <summary>Starts a level as the level select does, sound and music on, tutorial skipped.</summary>
    protected void Level(int level, params string[] commands)
    {
        Host.Start("LevelScene", Path);
        PlayerPrefs.SetInt(SoundManager.MUSIC_KEY, 1);
        PlayerPrefs.SetInt(SoundManager.SOUND_KEY, 1);
        GameUtils.PassLevel(level);
        Run("wait 0.6", "click Grid/" + level);
        if (level == 1) Run("tap ButtonSkipTutorial");
        Run(commands);
    }

    protected static T Find<T>(string name) { var g = GameObject.Find(name); return g == null ? default(T) : g.GetComponent<T>(); }
    protected static string Text(string name) { return Find<tk2dTextMesh>(name)?.text ?? Find<UILabel>(name)?.text; }
    protected static Transform Player { get { return UnityEngine.Object.FindObjectOfType<CharacterAI>()?.transform; } }

    /// <summary>Moves the player next to x, as walking there would.</summary>
    protected void Teleport(float x) { MapManager.GetInstance.player.transform.position = new Vector3(x, 0.5f); Run("wait 0.04"); }
}
