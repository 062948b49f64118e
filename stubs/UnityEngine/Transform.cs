// Stand-in for the Unity engine: Transform, the hierarchy (parent, children, Find by name or path)
// and position, rotation and scale. World position is the parent's position plus the local one.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, parent rotation and scale play no part: position only adds up local positions,
    /// and rotation reads and writes localRotation. SetSiblingIndex works only under a parent,
    /// where Unity also reorders root objects.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index) { return Children[index]; }

        public void SetSiblingIndex(int index)
        {
            _parent.Children.Remove(this);
            _parent.Children.Insert(index, this);
        }

        public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }

        internal void AttachTo(Transform p)
        {
            _parent = p;
            p.Children.Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == _parent) return;
            GameObject go = gameObject;
            bool before = go.activeInHierarchy;
            Vector3 world = position;
            if (_parent != null) _parent.Children.Remove(this);
            else GameObject.Roots.Remove(go);
            _parent = p;
            if (p != null)
            {
                p.Children.Add(this);
                go.SetInScene(p.gameObject.inScene);
            }
            else if (go.inScene) GameObject.Roots.Add(go);
            if (worldPositionStays) position = world;
            bool after = go.activeInHierarchy;
            if (!before && after) go.Activate();
            else if (before && !after) go.Deactivate();
        }

        // Finds a child by name, or a descendant by a path of names ("A/B/C"). A placeholder
        // answers a name it lacks with a new blank child of that name.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.Children)
                    if (child.gameObject.name == part) { next = child; break; }
                if (next == null && current.gameObject.placeholder)
                    next = current.gameObject.NewPlaceholderChild(part).transform;
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }
}
