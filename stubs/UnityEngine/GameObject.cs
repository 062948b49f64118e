// Stand-in for the Unity engine: GameObject with its components, active state that sends
// OnEnable/OnDisable, look-ups by name, and the placeholder rule for prefabs that have no asset
// (a placeholder answers a missing child with a new blank child and a missing component with a new one).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in one list with its Transform first, plus a static list of
    /// scene roots. SetActive, SetParent and Instantiate compare activeInHierarchy before and after
    /// a change, then send enable calls down the tree, parent before children. Disable calls go
    /// children first. Objects built from a prefab file or as placeholders stay out of the scene
    /// until cloned.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal bool placeholder;
        internal bool inScene;

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inSceneNow)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.ResetEngineState(this);
            Components.Add(transform);
            if (inSceneNow) RegisterRoot(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!inScene || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }

        internal static GameObject NewPlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.placeholder = true;
            return go;
        }

        internal GameObject NewPlaceholderChild(string childName)
        {
            GameObject child = NewPlaceholder(childName);
            child.transform.AttachTo(transform);
            child.SetInScene(inScene);
            return child;
        }

        internal static void RegisterRoot(GameObject go)
        {
            go.SetInScene(true);
            if (go.transform.parent == null && !Roots.Contains(go)) Roots.Add(go);
        }

        internal void SetInScene(bool value)
        {
            inScene = value;
            foreach (Transform child in transform.Children) child.gameObject.SetInScene(value);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            bool after = activeInHierarchy;
            if (!before && after) Activate();
            else if (before && !after) Deactivate();
        }

        // Sends Awake/OnEnable to every behaviour that has just become active in the hierarchy.
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in Components.ToArray())
            {
                if (c is Behaviour b) b.OnBecameActive();
                else if (c is ParticleSystem ps && ps.playOnAwake) ps.Play();
            }
            foreach (Transform child in transform.Children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (Transform child in transform.Children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            foreach (Component c in Components.ToArray())
                if (c is Behaviour b) b.OnBecameInactive();
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivate();
            foreach (Transform child in transform.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in Components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.SendEngineMessage("OnDestroy");
                c.destroyed = true;
            }
            if (transform.parent != null) transform.parent.Children.Remove(transform);
            Roots.Remove(this);
            destroyed = true;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && activeInHierarchy) b.OnBecameInactive();
            if (c is MonoBehaviour mb) mb.SendEngineMessage("OnDestroy");
            Components.Remove(c);
            c.destroyed = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.ResetEngineState(this);
            Components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.OnBecameActive();
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in Components)
                if (type.IsInstanceOfType(c)) return c;
            // Unlike Unity, whose GetComponent gives null for a type the object lacks, a
            // placeholder adds one and returns it. An interface or abstract type still gives null.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in Components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || !inScene)
                foreach (Component c in Components)
                    if (type.IsInstanceOfType(c)) return c;
            foreach (Transform child in transform.Children)
            {
                Component c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        internal void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy || !inScene)
                foreach (Component c in Components)
                    if (c is T t) list.Add(t);
            foreach (Transform child in transform.Children)
                child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too. Unity's GetComponentInParent without
            // includeInactive skips components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.Components)
                    if (c is T found) return found;
            return default(T);
        }

        // Finds an active object in the scene by name or by a path of names ("Root/Child").
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Roots.ToArray())
            {
                if (!root.activeSelf) continue;
                if (parts.Length == 1)
                {
                    GameObject found = root.FindActiveByName(parts[0]);
                    if (found != null) return found;
                }
                else if (root.name == parts[0])
                {
                    Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        GameObject FindActiveByName(string n)
        {
            if (!activeSelf) return null;
            if (name == n) return this;
            foreach (Transform child in transform.Children)
            {
                GameObject found = child.gameObject.FindActiveByName(n);
                if (found != null) return found;
            }
            return null;
        }

        // Unity's SendMessage: calls the named method on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in Components.ToArray())
                if (c is MonoBehaviour mb) mb.SendEngineMessage(methodName, value);
        }
    }
}
