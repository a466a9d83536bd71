// Stand-in for the Unity engine (not Unity itself): time, input, camera, a box raycast, renderers,
// lights, animation, audio, player prefs, resources and level loading, each as plain state with no
// rendering, physics or sound device behind it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static bool mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class Camera : Behaviour
    {
        public float near = 0.3f;
        public float fieldOfView = 60;
        public int pixelWidth = 800, pixelHeight = 600;

        // The enabled camera tagged "MainCamera" in the scene.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) {
                    if (c.enabled && c.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        public static Camera mainCamera => main;

        private float Focal => pixelHeight / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(pixelWidth / 2f + v.x / v.z * Focal, pixelHeight / 2f + v.y / v.z * Focal, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 local = new Vector3((s.x - pixelWidth / 2f) / Focal, (s.y - pixelHeight / 2f) / Focal, 1);
            Vector3 direction = transform.rotation * local;
            return new Ray(transform.position + direction * near, direction);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // The nearest enabled box collider of the scene that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
                Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center;
                Vector3 d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++) {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                    float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float half = (i == 0 ? box.size.x : i == 1 ? box.size.y : box.size.z) / 2;
                    if (Math.Abs(di) < 1e-9f) {
                        if (Math.Abs(oi) > half) far = -1;
                        continue;
                    }
                    float t1 = (-half - oi) / di, t2 = (half - oi) / di;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (box.enabled && near <= far && near < hit.distance) {
                    hit = new RaycastHit { collider = box, distance = near };
                }
            }
            return hit.collider != null;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); }

        public void SetColor(string name, Color color) { colors[name] = color; }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : new Color(0, 0, 0, 0);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material _material;

        public Material material { get { return _material ??= new Material(); } set { _material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }

    public class Light : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public float range = 10;
        public float intensity = 1;
    }

    // Clips have no frames here: a clip that is played runs for `length` seconds of game time.
    public class Animation : Behaviour
    {
        public float length = 1;
        [NonSerialized] private float end = -1;

        public bool isPlaying => Time.time < end;
        public void Play() { end = Time.time + length; }
        public bool Play(string animation) { Play(); return true; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // No sound device: a source that plays keeps time, so what plays and for how long can be read.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        [NonSerialized] private bool playing;
        [NonSerialized] private float from;

        public bool isPlaying => playing && (loop || clip == null || Time.realtimeSinceStartup < from + clip.length);
        public void Play() { PlayDelayed(0); }
        public void PlayDelayed(float delay) { playing = true; from = Time.realtimeSinceStartup + delay; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
        public static void Save() { }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.prefabs.TryGetValue(path, out GameObject go) ? go : null;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // Carried out at the end of the frame, or at once outside one.
        public static void LoadLevel(string name)
        {
            if (Host.inFrame) {
                Host.levelToLoad = name;
            } else {
                Host.Load(name);
            }
        }
    }
}
