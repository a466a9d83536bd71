// The host's part of the stand-in for the Unity engine. Unity does this itself, so none of it is Unity
// API: it runs the frames (Awake, Start, Update, then the destroys), sets the frame's input, holds
// prefabs as assets under Resources paths, and builds a scene by name when a level is loaded.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static bool inFrame;
        internal static string levelToLoad;

        /// <summary>Builds the scene of the level name given, after the old scene is cleared.</summary>
        public static Action<string> Loader;

        /// <summary>Holds a built object as an asset under a Resources path: its behaviours never run.</summary>
        public static void Prefab(string path, GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>()) {
                scene.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components) {
                    if (c is MonoBehaviour mb) behaviours.Remove(mb);
                }
            }
            prefabs[path] = go;
        }

        /// <summary>The input of the next frame: the mouse, its left button going down or up, keys going down.</summary>
        public static void SetInput(Vector3 mousePosition, bool mouseDown, bool mouseUp, params KeyCode[] keysDown)
        {
            Input.mousePosition = mousePosition;
            Input.mouseDown = mouseDown;
            Input.mouseUp = mouseUp;
            Input.keysDown.UnionWith(keysDown);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            inFrame = true;
            foreach (MonoBehaviour mb in behaviours.ToArray()) {
                if (!mb.awoken && mb != null) Awake(mb);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray()) {
                if (!mb.started && mb.enabled && mb != null) {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray()) {
                if (mb.started && mb.enabled && mb != null) Call(mb, "Update");
            }
            foreach (Object obj in destroyQueue.ToArray()) DestroyNow(obj);
            destroyQueue.Clear();
            inFrame = false;
            Input.mouseDown = Input.mouseUp = false;
            Input.keysDown.Clear();
            if (levelToLoad != null) {
                string name = levelToLoad;
                levelToLoad = null;
                Load(name);
            }
        }

        internal static void Load(string name)
        {
            foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            Application.loadedLevelName = name;
            Loader?.Invoke(name);
        }

        internal static void Added(MonoBehaviour mb, bool awakeNow)
        {
            behaviours.Add(mb);
            if (awakeNow) Awake(mb);
        }

        private static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        private static readonly ConditionalWeakTable<Type, Dictionary<string, MethodInfo>> methods = new();

        // The message as the most derived class declares it, private or not.
        private static void Call(MonoBehaviour mb, string message)
        {
            Dictionary<string, MethodInfo> known = methods.GetOrCreateValue(mb.GetType());
            if (!known.TryGetValue(message, out MethodInfo method)) {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                known[message] = method;
            }
            method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is Component c) {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform t in go.GetComponentsInChildren<Transform>()) {
                t.gameObject.destroyed = true;
                scene.Remove(t.gameObject);
                foreach (Component part in t.gameObject.components) {
                    part.destroyed = true;
                    if (part is MonoBehaviour mb) behaviours.Remove(mb);
                }
            }
            go.transform.SetParent(null);
        }
    }
}
