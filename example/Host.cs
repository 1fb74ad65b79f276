// The host's part: starts a scene, runs frames and feeds the user's typed commands to the game.
using System;
using System.Globalization;
using System.Linq;
using Rooster;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Program.Main overwrites this with the chosen port before Start runs, and Start copies it
    /// into HTTPClientMain, so every ad request goes to the same local server.
    /// </summary>
    public static string ServerUrl = "http://127.0.0.1:5080";

    /// <summary>A fresh engine at the given scene, with PlayerPrefs kept in prefsFile.</summary>
    public static void Start(string scene, string prefsFile)
    {
        // Reset comes first because it clears objects, tweens and pools and opens the prefs file;
        // Load comes last, once Scenes and Resources.Source are set for the builders to use.
        Loop.Reset(prefsFile);
        // These popup flags are statics that Loop.Reset leaves alone, so they are cleared here;
        // otherwise a value from an earlier run would carry into the new engine.
        RoosterPopupExit.IsShow = RoosterPopupUpdate.IsShow = false;
        Loop.Scenes = Scenes.All;
        Resources.Source = Levels.Load;
        HTTPClientMain.Instance.serverUrl = ServerUrl;
        Loop.Load(scene);
    }

    public static void Wait(float seconds)
    {
        // Turns seconds into whole frames, always running at least one and stopping early if the
        // game quits; if Time.deltaTime were 0.02, Wait(1) runs 50 steps and Wait(0) runs one.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)) && !Loop.Quit; i++) Loop.Step();
    }

    public static void Run(string line)
    {
        var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || Loop.Quit) return;
        // Only parse, enum and index errors become a "can't" line (a non-number, an unknown key
        // name, a missing argument); any other exception propagates to the caller.
        try { Command(a, line); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Loop.Print("[host] can't " + line);
        }
    }

    /// <summary>
    /// The third word is a duration, read with the invariant culture so "0.5" parses in any locale;
    /// without it the duration is 0, which Wait still turns into one frame.
    /// </summary>
    static float Seconds(string[] a) { return a.Length > 2 ? float.Parse(a[2], CultureInfo.InvariantCulture) : 0; }

    static void Command(string[] a, string line)
    {
        switch (a[0])
        {
            case "wait": Wait(float.Parse(a[1], CultureInfo.InvariantCulture)); return;
            case "screen": Screen(); return;
            case "key":
                // Only Escape is used as written; other names get Arrow appended, so "key Left
                // 0.5" holds LeftArrow for half a second, while "key Foo" fails in Enum.Parse.
                var key = a[1] == "Escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), a[1] + "Arrow");
                Input.Set(key, true); Wait(Seconds(a)); Input.Set(key, false);
                return;
        }
        var target = a.Length > 1 ? Resolve(a[1]) : null;
        // click skips the visibility test: it sends the named message, OnClick by default, to
        // every script on the object, even one parked off screen, and then runs one frame.
        if (target != null && a[0] == "click") { target.SendMessage(a.Length > 2 ? a[2] : "OnClick"); Wait(0); return; }
        if (target == null || !Visible(target.transform)) { Loop.Print("[host] nothing on screen named " + (a.Length > 1 ? a[1] : "")); return; }
        var button = target.GetComponent<tk2dButton>();
        // Only tap and hold work, and only on a tk2dButton; tap presses, runs one frame and
        // releases, while hold waits the given seconds between press and release.
        if (button == null || (a[0] != "tap" && a[0] != "hold")) { Loop.Print("[host] can't " + line); return; }
        button.Press();
        Wait(a[0] == "hold" ? Seconds(a) : 0);
        button.Release();
    }

    static GameObject Resolve(string name)
    {
        // "Controller/2" picks the second child, counted from 1, of the first active object named
        // Controller; an index out of range gives null, and a non-number fails in int.Parse.
        var parts = name.Split('/');
        var go = GameObject.Find(parts[0]);
        if (go != null && parts.Length > 1)
        {
            int n = int.Parse(parts[1]);
            go = n >= 1 && n <= go.transform.childCount ? go.transform.GetChild(n - 1).gameObject : null;
        }
        return go;
    }

    /// <summary>On screen: no part of it is shrunk to nothing or parked far off the camera.</summary>
    static bool Visible(Transform t)
    {
        // Checks the object and every parent up to the root: zero x scale, world |y| of 7.5 or
        // more, or |x| of 1000 or more hides it, so popups parked at 1500 or 2000 count as hidden.
        for (; t != null; t = t.parent)
            if (t.localScale.x == 0 || Math.Abs(t.position.y) >= 7.5f || Math.Abs(t.position.x) >= 1000) return false;
        return true;
    }

    static void Screen()
    {
        Loop.Print("== " + Loop.Scene);
        foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Scripts on hidden objects and scripts whose Renderer is disabled are skipped;
            // objects without any Renderer are still listed.
            if (!Visible(mb.transform) || (mb.GetComponent<Renderer>() != null && !mb.GetComponent<Renderer>().enabled)) continue;
            string text = mb is tk2dTextMesh tm ? tm.text : mb is UILabel l ? l.text : null;
            string sprite = mb is tk2dSprite s ? s.spriteName : mb is UISprite u ? u.spriteName : null;
            if (text != null) Loop.Print("  " + mb.name + ": \"" + text + "\"");
            if (sprite != null) Loop.Print("  " + mb.name + " [" + sprite + "]");
        }
        // The first CharacterAI found is taken as the player; the sign of its x scale gives the
        // facing direction.
        var player = UnityEngine.Object.FindObjectOfType<CharacterAI>();
        if (player != null)
            Loop.Print("  player " + player.transform.position + " facing " + (player.transform.localScale.x > 0 ? "right" : "left")
                + " " + player.GetComponent<Animator>().state);
    }
}

public static class Program
{
    static void Main(string[] args)
    {
        // AD_SERVER_PORT replaces 5080 only when it parses; the same port goes to the local ad
        // server and to Host.ServerUrl, which must be set before Host.Start copies it.
        int port = int.TryParse(Environment.GetEnvironmentVariable("AD_SERVER_PORT"), out var p) ? p : 5080;
        AdServer.Server.Start(port, AdServer.Server.DataFile, Console.WriteLine);
        Host.ServerUrl = "http://127.0.0.1:" + port;
        // The first argument names the start scene (MenuScene by default), and PLAYERPREFS names
        // the prefs file.
        Host.Start(args.Length > 0 ? args[0] : "MenuScene", Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "player.prefs");
        string line;
        // Reads commands until input ends or the game quits, echoing each one so the output log
        // shows what produced it.
        while (!Loop.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Run(line);
        }
        PlayerPrefs.Save();
    }
}
