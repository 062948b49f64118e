// Stand-in for the Unity engine (UnityEngine.Object): names, destruction with Unity's "destroyed equals
// null" rule, Instantiate as a deep copy of a hierarchy and its components, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Destroy acts at once: it disables the object, sends OnDestroy, removes it from its parent
    /// and the roots, and marks it destroyed in the same call, where Unity waits until the end of
    /// the frame. DontDestroyOnLoad does nothing here, unlike Unity, which keeps the object across
    /// scene loads.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o == null); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = copy is Component c ? c.gameObject : copy as GameObject;
            if (go != null) go.transform.SetParent(parent, false);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return CloneHierarchy(go);
            if (original is Component c)
            {
                GameObject copy = CloneHierarchy(c.gameObject);
                return copy.GetComponent(c.GetType());
            }
            Object o = (Object)original.MemberwiseClone();
            return o;
        }

        static GameObject CloneHierarchy(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component comp && !(comp is Transform)) RemapFields(comp, map);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            GameObject.RegisterRoot(copy);
            if (copy.activeSelf) copy.Activate();
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.placeholder = source.placeholder;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.ResetEngineState(copy);
                copy.Components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.Children)
                CopyObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void RemapFields(Component comp, Dictionary<Object, Object> map)
        {
            for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object value = f.GetValue(comp);
                    if (value == null) continue;
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
                    }
                    else if (value is Array arr && !(value is string))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(comp, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(comp, copy);
                    }
                }
            }
        }
    }
}
