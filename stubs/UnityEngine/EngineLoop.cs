// Stand-in for the Unity engine's player loop: frames, time, coroutines, input, deferred destroys and scene loads (no rendering)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s in this stub, unlike Unity, where deltaTime is the
        /// measured length of the previous frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitWhile : YieldInstruction { internal readonly Func<bool> predicate; public WaitWhile(Func<bool> predicate) { this.predicate = predicate; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal object wait;
        internal int stepFrame;
        internal bool done;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Due() => wait switch
        {
            WaitForSeconds _ => EngineLoop.now + 1e-4 >= until,
            WaitWhile w => !w.predicate(),
            Coroutine c => c.done,
            _ => true,
        };

        // Runs the routine to its next yield. Yielding an IEnumerator runs it as a nested coroutine; a coroutine
        // waiting on another one goes on as soon as that one ends.
        internal void Step()
        {
            stepFrame = EngineLoop.frame;
            do
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    foreach (var p in EngineLoop.coroutines.ToArray())
                        if (!p.done && p.wait == this && p.owner.isActiveAndEnabled) EngineLoop.Resume(p);
                    return;
                }
                wait = routine.Current;
                if (wait is WaitForSeconds s) until = EngineLoop.now + s.seconds;
                else if (wait is IEnumerator e) wait = owner.StartCoroutine(e);
            } while (wait is Coroutine c && c.done);
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Space, Return, Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        // Host side: the key reads as pressed during the next Frame().
        public static void PressKey(KeyCode key) => pressed.Add(key);
        internal static void Clear() => pressed.Clear();
    }

    // The host drives the world: Frame() runs one frame of 0.02 s.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool holdAwake;
        internal static int frame;
        internal static double now;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToArray();

        public static void Frame()
        {
            frame++;
            now = frame * 0.02;
            Time.time = (float)now;
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            var all = components.OfType<MonoBehaviour>().ToArray();
            foreach (var m in all)
                if (!m.started && m.awoken && m.isActiveAndEnabled)
                {
                    m.started = true;
                    if (m.Call("Start") is IEnumerator e) m.StartCoroutine(e);
                }
            foreach (var m in all) if (m.started && m.isActiveAndEnabled) m.Call("Update");
            RunCoroutines(false);
            foreach (var m in all) if (m.started && m.isActiveAndEnabled) m.Call("LateUpdate");
            RunCoroutines(true);
            FlushDestroys();
            if (pendingScene != null) { LoadScene(); FlushDestroys(); }
            Input.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Frame();
        }

        // A new world: every object destroyed at once; coroutines, pending work, keys and time cleared (scene builders stay registered).
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) Kill(r.gameObject);
            objects.Clear(); components.Clear(); roots.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            pendingScene = null; holdAwake = false; frame = 0; now = 0; Time.time = 0f;
            Input.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void Resume(Coroutine c)
        {
            try { c.Step(); } catch (Exception e) { c.done = true; LogException(e); }
        }

        // A coroutine whose behaviour is no longer active and enabled (or destroyed) is dropped.
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                // Disabling only the behaviour ends its coroutines in this stub, unlike Unity,
                // where coroutines stop only when the object is deactivated or the behaviour is
                // destroyed.
                if (!c.owner.isActiveAndEnabled) { c.done = true; continue; }
                if ((c.wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.stepFrame == frame)) continue;
                bool due;
                try { due = c.Due(); } catch (Exception e) { c.done = true; LogException(e); continue; }
                if (due) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) Kill(o);
            }
        }

        static void LoadScene()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var r in roots.ToArray()) if (!r.gameObject.keep) Kill(r.gameObject);
            holdAwake = true;
            try { scenes[name](); } finally { holdAwake = false; }
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.TryAwake();
        }

        internal static void AwakeTree(GameObject g)
        {
            if (holdAwake || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) (c as MonoBehaviour)?.TryAwake();
            foreach (var t in g.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) { KillTree(g); g.transform.Detach(); }
            else if (o is Transform) Console.Error.WriteLine("Destroying the transform component is not allowed.");
            else if (o is Component c) { KillComponent(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void KillTree(GameObject g)
        {
            foreach (var t in g.transform.children.ToArray()) KillTree(t.gameObject);
            foreach (var c in g.components.ToArray()) KillComponent(c);
            g.destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
            c.destroyed = true;
        }

        // The most derived parameterless instance method of that name, any access level.
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine(e);
    }
}
