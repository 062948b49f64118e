// The console host: does Unity's part and no more. It builds the first scene (a root "GameManager"
// holding GameManager and UnityAdsHelper), runs frames, and reads commands from standard input:
//   click NAME|PATH        fires the NGUI click of an active object
//   type NAME|PATH TEXT    types TEXT into an input
//   drag X1 Y1 X2 Y2       presses at (X1,Y1), moves to (X2,Y2) and releases
//   wait SECONDS           runs that much game time
//   screen                 prints the active labels, sprites, textures, inputs and buttons of the open panels
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const int SettleFrames = 90;
    // A person does not click twice within the panels' click interval.
    const int MinFrames = 12;

    public static int Main()
    {
        GameObject root = new GameObject("GameManager");
        root.AddComponent<GameManager>();
        root.AddComponent<UnityAdsHelper>();
        Settle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (parts[0])
                {
                    case "quit":
                        return 0;
                    case "wait":
                        Frame.Run(float.Parse(parts[1], CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        PrintScreen();
                        break;
                    case "click":
                        UICamera.Notify(FindObject(parts[1]), "OnClick", null);
                        break;
                    case "type":
                        FindObject(parts[1]).GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : "";
                        break;
                    case "drag":
                        Drag(line.Split(' '));
                        break;
                    default:
                        Console.WriteLine("unknown command: " + parts[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Settle();
        }
        return 0;
    }

    // Runs frames until nothing is waiting any more, or a short limit passes.
    static void Settle()
    {
        for (int i = 0; i < SettleFrames; i++)
        {
            Frame.Step();
            if (i >= MinFrames && Frame.Idle && NetMsgControl.MsgTypeTempDict.Count == 0 && !TweenPlaying()) break;
        }
    }

    static bool TweenPlaying()
    {
        foreach (GameObject go in AllActive())
            foreach (UITweener tw in go.GetComponents<UITweener>())
                if (tw.enabled) return true;
        return false;
    }

    static void Drag(string[] args)
    {
        Vector3 from = new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture), 0);
        Vector3 to = new Vector3(float.Parse(args[3], CultureInfo.InvariantCulture), float.Parse(args[4], CultureInfo.InvariantCulture), 0);
        Input.SetPointer(from, true);
        Frame.Step();
        const int steps = 10;
        for (int i = 1; i <= steps; i++)
        {
            Input.SetPointer(Vector3.Lerp(from, to, i / (float)steps), true);
            Frame.Step();
        }
        Input.SetPointer(to, false);
        Frame.Step();
    }

    static IEnumerable<GameObject> AllActive()
    {
        Stack<Transform> stack = new Stack<Transform>();
        foreach (GameObject root in Frame.SceneRoots()) stack.Push(root.transform);
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            if (!t.gameObject.activeInHierarchy) continue;
            // A panel faded out shows nothing of what is under it.
            UIPanel[] panels = t.gameObject.GetComponents<UIPanel>();
            if (panels.Length > 0 && panels[0].alpha <= 0) continue;
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
    }

    static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // An active object by its unique name, or by the end of its path ("Panel/Button").
    static GameObject FindObject(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in AllActive())
        {
            string path = PathOf(go);
            if (go.name == name || path == name || path.EndsWith("/" + name)) found.Add(go);
        }
        if (found.Count == 0) throw new ArgumentException("no active object " + name);
        if (found.Count > 1) throw new ArgumentException(name + " is ambiguous: " + PathOf(found[0]) + ", " + PathOf(found[1]));
        return found[0];
    }

    // Lists what the objects carry; it asks with GetComponents, which never adds a component to a
    // placeholder.
    static void PrintScreen()
    {
        foreach (GameObject go in AllActive())
        {
            string path = PathOf(go);
            foreach (UILabel label in go.GetComponents<UILabel>()) Console.WriteLine("  " + path + " [label] " + label.text);
            foreach (UISprite sprite in go.GetComponents<UISprite>()) Console.WriteLine("  " + path + " [sprite] " + sprite.spriteName);
            foreach (UITexture tex in go.GetComponents<UITexture>()) Console.WriteLine("  " + path + " [texture] " + (tex.mainTexture == null ? "" : tex.mainTexture.name));
            foreach (UIInput input in go.GetComponents<UIInput>()) Console.WriteLine("  " + path + " [input] " + input.value);
            foreach (UIEventListener l in go.GetComponents<UIEventListener>())
                if (l.onClick != null) Console.WriteLine("  " + path + " [button]");
        }
    }
}
