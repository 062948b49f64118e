// Stand-in for the Unity engine's player loop: Frame.Step advances game time and runs Start,
// Update and the coroutines of every active behaviour, as one frame of the engine does. Only the
// console host and the tests call it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Frame
    {
        public const float DefaultDelta = 1f / 30f;

        static readonly List<System.Action> posted = new List<System.Action>();

        // Runs an action at the start of the next frame (messages from the Java side arrive so).
        public static void Post(System.Action action)
        {
            posted.Add(action);
        }

        public static void Step(float delta = DefaultDelta)
        {
            Time.Advance(delta);
            System.Action[] messages = posted.ToArray();
            posted.Clear();
            foreach (System.Action message in messages) message();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in GameObject.Roots.ToArray())
                if (root.activeSelf) root.CollectInChildren(behaviours, false);
            foreach (MonoBehaviour mb in behaviours)
                if (mb.isActiveAndEnabled && !mb.destroyed) mb.Tick();
            foreach (MonoBehaviour mb in behaviours)
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!co.finished && co.Ready) co.MoveNext();
            Input.EndFrame();
        }

        // True when no coroutine is running and no message is waiting for the next frame.
        public static bool Idle
        {
            get
            {
                if (posted.Count > 0) return false;
                foreach (GameObject root in GameObject.Roots)
                    foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>())
                        if (mb.coroutines.Count > 0) return false;
                return true;
            }
        }

        public static GameObject[] SceneRoots()
        {
            return GameObject.Roots.ToArray();
        }

        // Runs frames until the given game time has passed.
        public static void Run(float seconds, float delta = DefaultDelta)
        {
            float end = Time.time + seconds;
            while (Time.time < end) Step(delta);
        }

        // Drops every object of the scene (tests start from an empty scene).
        public static void Clear()
        {
            foreach (GameObject root in GameObject.Roots.ToArray()) root.DestroyNow();
            GameObject.Roots.Clear();
            posted.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            realtimeSinceStartup += delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }
    }
}
