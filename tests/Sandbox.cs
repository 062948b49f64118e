using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Puts the game on a fresh sandbox filled from res/, loads the tables, and starts the server
// stand-ins on a test seed.
public static class Sandbox
{
    public static string Res = Path.Combine(AppContext.BaseDirectory, "res");

    public static void Fresh(string seedFile = "seed.json", bool filled = true)
    {
        Restart();
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dir;
        if (filled)
        {
            CopyDir(Res, dir);
            Run(TableParser.LoadAllTableBySandBox());
        }
        string seed = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", seedFile));
        GameServer.Start(seed, 7);
        LoginCenter.Start(seed);
        NetMsgControl.MsgTypeTempDict.Clear();
    }

    // A new run of the game on the same device and servers: an empty scene, every Singleton anew.
    public static void Restart()
    {
        Frame.Clear();
        EditMode.alreadyDrag = CheckMode.IsChange = false;
        NewEditView.CheckBack = -1;
        NewEditView.laskClickPos = 1;
        typeof(EventDispatcher).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        foreach (Type t in typeof(UIMgr).Assembly.GetTypes())
        {
            if (t.IsAbstract || t.IsGenericTypeDefinition || t.GetConstructor(Type.EmptyTypes) == null || !t.IsClass) continue;
            Type singleton = typeof(Singleton<>).MakeGenericType(t);
            try { singleton.GetMethod("Release").Invoke(null, null); } catch (ArgumentException) { }
        }
    }

    public static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    public static void Run(IEnumerator routine)
    {
        while (routine.MoveNext()) { }
    }

    // One frame of the game: the engine, then the network and the panels as GameManager ticks them.
    public static void Tick(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Frame.Step();
            Singleton<NetMsgControl>.Instance.Update();
            Singleton<UIMgr>.Instance.Update();
        }
    }

    // Gives a battle's mode its moves one at a time, each played out, then a few frames more.
    public static void Steer(BaseMode mode, params int[] moves)
    {
        foreach (int m in moves)
        {
            mode.orders.Add(m);
            for (int i = 0; i < 300 && (mode.orders.Count > 0 || mode.state != CheckModeState.waitDecision) && mode.canControl; i++)
                Tick();
        }
        Tick(3);
    }

    public static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no active " + name);
        UICamera.Notify(go, "OnClick", null);
        Frame.Run(APanelBase.ClickInterval);
    }

    // Enters the game server as the seed's account uid and loads its role.
    public static void LoginAs(long uid)
    {
        // The game's root, switched off so that it builds no login screen of its own.
        GameObject root = new GameObject("GameManager");
        root.AddComponent<GameManager>().enabled = false;
        root.AddComponent<UnityAdsHelper>();
        bool isNew;
        string text;
        GameServer.Instance.Enter(uid, out isNew, out text);
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, null, true);
        Tick(2);
    }
}
