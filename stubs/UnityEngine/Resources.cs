// Stand-in for the Unity engine's Resources.Load. A prefab is read from a sparse prefab file
// (Resources/<path>.prefab beside the program: one object a line, two spaces of indent a level,
// "Name: Component, Component" to add components, "Component(field=Child|Child)" to give a
// GameObject[] field the objects of those names under it); a path with no file gives a blank placeholder
// of that name. Textures and sound clips are blank placeholders named after their path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Each texture or sound clip request makes a new object, even for the same path, where Unity
    /// returns the same loaded asset. These requests never look at the disk, so any path yields
    /// one, where Unity returns null for a path with no asset. Prefabs, in contrast, are read once
    /// and cached per path string.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (path.StartsWith("Texture/")) return Load<Texture>(path);
            return LoadPrefab(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(Texture).IsAssignableFrom(typeof(T)))
                return new Texture2D(2, 2) { name = Path.GetFileName(path) } as T;
            if (typeof(T) == typeof(AudioClip))
                return new AudioClip { name = Path.GetFileName(path) } as T;
            return LoadPrefab(path) as T;
        }

        static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string file = Path.Combine(Folder, path + ".prefab");
            prefab = File.Exists(file) ? ReadPrefab(File.ReadAllLines(file)) : GameObject.NewPlaceholder(Path.GetFileName(path));
            prefabs[path] = prefab;
            return prefab;
        }

        static GameObject ReadPrefab(string[] lines)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<Action> links = new List<Action>();
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart().Length) / 2;
                string[] parts = raw.Trim().Split(':');
                GameObject go = GameObject.NewPlaceholder(parts[0].Trim());
                if (parts.Length > 1)
                    foreach (string entry in parts[1].Split(','))
                    {
                        string[] typeAndLinks = entry.Trim().TrimEnd(')').Split('(');
                        Component c = go.AddComponent(FindType(typeAndLinks[0].Trim()));
                        if (typeAndLinks.Length > 1)
                            foreach (string link in typeAndLinks[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                            {
                                string[] field = link.Split('=');
                                links.Add(() => c.GetType().GetField(field[0]).SetValue(c, Array.ConvertAll(field[1].Split('|'), n => FindUnder(c.transform, n))));
                            }
                    }
                if (depth == 0) root = go;
                else go.transform.AttachTo(stack[depth - 1].transform);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
            }
            foreach (Action link in links) link();
            return root;
        }

        static GameObject FindUnder(Transform parent, string name)
        {
            foreach (Transform child in parent.Children)
            {
                GameObject found = child.name == name ? child.gameObject : FindUnder(child, name);
                if (found != null) return found;
            }
            return null;
        }

        static Type FindType(string name)
        {
            Type t = typeof(Resources).Assembly.GetType(name) ?? typeof(Resources).Assembly.GetType("UnityEngine." + name);
            if (t == null) throw new ArgumentException("Unknown component in prefab: " + name);
            return t;
        }
    }
}
