// Stand-in for the Unity player loop (not Unity's code). This class is the stand-in's own small API, which
// the host uses to load the first scene, run frames, press device keys and quit; the scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineStandIn
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string activeScene, pendingScene;
        internal static bool quitRequested;

        /// <summary>Builds the objects of the named scene; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Called at the end of each frame with its length, for the tween stand-in.</summary>
        internal static event Action<float> FrameEnded;
        /// <summary>True once the game has quit.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Unloads whatever is loaded and loads the first scene.</summary>
        public static void Boot(string firstScene)
        {
            Unload();
            Time.Reset();
            HasQuit = quitRequested = false;
            pendingScene = null;
            Load(firstScene);
        }

        /// <summary>Presses a device key for the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>Runs one frame of the given length; returns true when a new scene was loaded at its end.</summary>
        public static bool Frame(float seconds)
        {
            Time.Advance(seconds);
            StartPending();
            foreach (var b in Live()) Send(b, "FixedUpdate");
            foreach (var b in Live()) Send(b, "Update");
            foreach (var b in Live())
            {
                foreach (var c in b.coroutines.ToList()) if (b.isActiveAndEnabled && !b.destroyed) c.Step();
                b.coroutines.RemoveAll(c => c.done);
            }
            FrameEnded?.Invoke(seconds);
            Input.pressed.Clear();
            if (quitRequested)
            {
                foreach (var b in Live()) Send(b, "OnApplicationQuit");
                Unload();
                HasQuit = true;
                quitRequested = false;
                return false;
            }
            if (pendingScene == null) return false;
            var name = pendingScene;
            pendingScene = null;
            Load(name);
            return true;
        }

        static List<MonoBehaviour> Live() =>
            Objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.started && b.isActiveAndEnabled).ToList();

        // Start runs once before the first Update, also for objects made while others start.
        static void StartPending()
        {
            while (true)
            {
                var pending = Objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>())
                    .Where(b => !b.started && b.awoken && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending.Where(b => !b.destroyed && !b.started))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static void Load(string name)
        {
            Unload();
            activeScene = name;
            SceneBuilder(name);
        }

        static void Unload()
        {
            foreach (var root in Objects.Where(g => g.transform.parent == null).ToList()) Destroy(root);
            Objects.Clear();
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b && component.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (nowActive) Wake(b);
                else if (b.awoken) Send(b, "OnDisable");
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.active) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var c in go.components.ToList()) Destroy(c);
                go.transform.SetParent(null);
                Objects.Remove(go);
                go.destroyed = true;
                return;
            }
            if (o is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                if (component is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                return;
            }
            o.destroyed = true;
        }

        // Messages are found by name on the runtime type and its base types, private ones included.
        static void Send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            var result = method.Invoke(b, null);
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        int resumeFrame;
        float resumeTime;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        // A null yield waits one frame; WaitForSeconds waits that long in game time.
        internal void Step()
        {
            if (done || Time.frameCount < resumeFrame || Time.time < resumeTime) return;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeFrame = Time.frameCount + 1;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
