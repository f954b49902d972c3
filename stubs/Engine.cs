/*
 * Stand-in for the Unity player loop, for the host that drives it: scenes are built by registered
 * builders, Awake runs once a scene is built (later, when a component joins an active object),
 * then each frame runs Start once, Update, due Invoke calls and coroutines, tweens, and at the end
 * of the frame the destroys and a scene load. Game time moves by a fixed step, so runs repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.05f;
        public static float time;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> routines = new List<Pending>();
        internal static readonly List<DG.Tweening.Tween> tweens = new List<DG.Tweening.Tween>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        static bool building;

        internal class Pending
        {
            public float at;
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
        }

        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        /// <summary>Every object in the scene whose hierarchy is active, parents first.</summary>
        public static IEnumerable<GameObject> AllActive()
        {
            foreach (GameObject root in roots.ToList())
                foreach (GameObject go in Tree(root, true))
                    yield return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
        {
            if (activeOnly && !go.activeSelf) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject d in Tree(child.gameObject, activeOnly))
                    yield return d;
        }

        /// <summary>Drops the scene, timers, tweens and input, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.SelectMany(r => Tree(r, false))) go.destroyed = true;
            roots.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear(); tweens.Clear();
            sceneToLoad = null;
            time = 0;
            Input.Clear();
            Random.Seed(1);
        }

        /// <summary>Builds a scene: Awake waits until the builder is done.</summary>
        public static void Build(Action builder)
        {
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (GameObject root in roots.ToList()) AwakeTree(root);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (GameObject g in Tree(go, true).ToList())
                foreach (Component c in g.components.ToList())
                    if (!c.awoken && !g.destroyed)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                    }
        }

        internal static void FillSerializedLists(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.IsGenericType
                    && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }

        /// <summary>The instance fields of a component's type and its bases, below Object.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null) return m.Invoke(target, args);
            }
            return null;
        }

        static bool Runs(Behaviour b) { return b.enabled && b.gameObject.activeInHierarchy && !b.destroyed; }

        /// <summary>One frame: Start, Update, Invoke, coroutines, tweens, then destroys and scene load.</summary>
        public static void Frame()
        {
            time += FrameTime;
            var behaviours = AllActive().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && Runs(b)) Call(b, "Update");
            foreach (Pending p in invokes.Where(p => p.at <= time + 1e-4f).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) Call(p.owner, p.method);
            }
            foreach (Pending p in routines.Where(p => p.at <= time + 1e-4f).ToList())
            {
                routines.Remove(p);
                if (!p.owner.destroyed && p.owner.gameObject.activeInHierarchy) Step(p);
            }
            foreach (DG.Tweening.Tween t in tweens.ToList())
                if (t.Advance(FrameTime)) tweens.Remove(t);
            EndOfFrame();
            Input.Clear();
        }

        internal static void Step(Pending p)
        {
            if (!p.routine.MoveNext()) return;
            p.at = time + (p.routine.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(p);
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject go)
                {
                    go.transform.SetParent(null);
                    roots.Remove(go);
                    foreach (GameObject g in Tree(go, false)) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();
            if (sceneToLoad == null) return;
            string scene = sceneToLoad;
            Reset();
            Build(sceneBuilders[scene]);
        }

        /// <summary>Runs frames for this many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }
    }
}
