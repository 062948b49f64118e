// Stand-in for the Unity engine: textures, materials, shaders, renderers, cameras, particle systems,
// animators, colliders and sound sources. Nothing is drawn; each holds the state the game sets on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader;
        public Color color = Color.white;

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }

        public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
    }

    public class Renderer : Component
    {
        Material _material;

        // Like Unity, reading material gives this renderer its own instance.
        public Material material
        {
            get { return _material ?? (_material = new Material { name = name + " (Instance)" }); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        // The first active camera of the scene.
        public static Camera main
        {
            get
            {
                foreach (GameObject root in GameObject.Roots)
                {
                    Camera c = root.GetComponentInChildren<Camera>();
                    if (c != null) return c;
                }
                return null;
            }
        }

        // The stand-in draws nothing, so world and screen coordinates are the same.
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    // Plays when its object becomes active (playOnAwake) and stops after its duration unless it loops.
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop;
        public float duration = 1f;
        bool playing;
        float startTime;

        public bool isPlaying { get { return playing && (loop || Time.time < startTime + duration); } }

        public void Play() { playing = true; startTime = Time.time; }

        public void Stop() { playing = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class AudioClip : Object { }

    // Plays nothing; it keeps what it plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public abstract class PropertyAttribute : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}

namespace UnityEngine.AI { }

namespace UnityEngine.UI { }
