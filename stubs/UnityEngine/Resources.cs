// Stand-in for the Unity engine's Resources.Load. A prefab is read from a sparse prefab file
// (Resources/<path>.prefab beside the program: one object a line, two spaces of indent a level,
// "Name: Component, Component" to add components); a path with no file gives a blank placeholder
// of that name. Textures and sound clips are blank placeholders named after their path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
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
            foreach (string raw in lines)
            {
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart().Length) / 2;
                string[] parts = raw.Trim().Split(':');
                GameObject go = GameObject.NewPlaceholder(parts[0].Trim());
                if (parts.Length > 1)
                    foreach (string typeName in parts[1].Split(','))
                        go.AddComponent(FindType(typeName.Trim()));
                if (depth == 0) root = go;
                else go.transform.AttachTo(stack[depth - 1].transform);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
            }
            return root;
        }

        static Type FindType(string name)
        {
            Type t = typeof(Resources).Assembly.GetType(name) ?? typeof(Resources).Assembly.GetType("UnityEngine." + name);
            if (t == null) throw new ArgumentException("Unknown component in prefab: " + name);
            return t;
        }
    }
}
