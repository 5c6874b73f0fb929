// Stand-in for the Unity player loop: runs frames (Start, Update, LateUpdate, Invoke, deferred Destroy), keeps the scene roots, feeds keys, touches and focus.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EnginePlayer
    {
        /// <summary>The length of a frame for Run (30 frames a second).</summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Raised every frame before Start and Update (tweens, videos, navigation stand-ins).</summary>
        public static event Action OnFrame;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<PendingDestroy> pendingDestroy = new List<PendingDestroy>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        struct PendingDestroy
        {
            public Object obj;
            public float due;
        }

        class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public double due;
            public float repeat;
        }

        // ---------------- the frame ----------------

        /// <summary>
        /// One frame: time advances by dt, a pending scene load completes, OnFrame, pending Start calls,
        /// Update, Invoke calls that are due, LateUpdate, deferred destroys; then this frame's keys and
        /// touches are cleared.
        /// </summary>
        public static void Step(float dt)
        {
            // Unlike Unity's player loop, a frame here has no FixedUpdate, physics, coroutine or
            // rendering step; only the phases called below run.
            Time.Advance(dt);
            SceneManager.ProcessPendingLoads();
            RaiseOnFrame();
            RunPendingStarts();
            SendToAll("Update");
            RunInvokes();
            SendToAll("LateUpdate");
            ProcessDestroys();
            Input.keysUp.Clear();
            Input.touches = new Touch[0];
        }

        /// <summary>Runs frames of FrameTime for that much game time (stops early if the game quits).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            if (frames < 1 && seconds > 0f) frames = 1;
            for (int i = 0; i < frames && !QuitRequested; i++) Step(FrameTime);
        }

        static void RaiseOnFrame()
        {
            var handlers = OnFrame;
            if (handlers == null) return;
            foreach (Action handler in handlers.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    CoreReflection.ReportException("EnginePlayer.OnFrame (" + handler.Method.DeclaringType + "." + handler.Method.Name + ")", e);
                }
            }
        }

        static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    CoreReflection.Send(mb, "Start");
                }
            }
        }

        /// <summary>Update or LateUpdate on the started, active and enabled behaviours, as they are when the phase begins.</summary>
        static void SendToAll(string message)
        {
            behaviours.RemoveAll(b => b.m_Destroyed);
            var snapshot = new List<MonoBehaviour>();
            foreach (var mb in behaviours)
                if (mb.m_Started && mb.isActiveAndEnabled && CoreReflection.HasMessage(mb, message)) snapshot.Add(mb);
            foreach (var mb in snapshot)
                if (mb.isActiveAndEnabled) CoreReflection.Send(mb, message);
        }

        // ---------------- registry and messages ----------------

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void AddBehaviour(MonoBehaviour mb)
        {
            behaviours.Add(mb);
        }

        /// <summary>The root objects of the active scene and the kept ones (DontDestroyOnLoad), in creation order.</summary>
        public static List<GameObject> Roots
        {
            get
            {
                int active = SceneManager.ActiveHandle;
                var list = new List<GameObject>();
                foreach (var go in roots)
                {
                    if (go.m_Destroyed || go.m_Transform.m_Parent != null) continue;
                    if (go.m_SceneHandle == active || go.m_SceneHandle == SceneManager.DontDestroyOnLoadHandle) list.Add(go);
                }
                return list;
            }
        }

        internal static List<GameObject> RootsOfScene(int handle)
        {
            var list = new List<GameObject>();
            foreach (var go in roots)
                if (!go.m_Destroyed && go.m_SceneHandle == handle) list.Add(go);
            return list;
        }

        /// <summary>
        /// An object by its path of names from a scene root ("UICanvas/Down/_UIGame"), or null; where
        /// several share the path, the first one shown (active) rather than a hidden one. A segment
        /// "Name#N" takes the N-th (from 1) shown child of that name.
        /// </summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var parts = path.TrimStart('/').Split('/');
            // Unity's GameObject.Find returns only active objects; this one falls back to the
            // first hidden match when no shown object has the path, so a caller can get an
            // inactive object back.
            GameObject hidden = null;
            foreach (var root in Roots)
            {
                if (root.name != parts[0]) continue;
                var t = FindShown(root.m_Transform, parts, 1) ?? Transform.FindPath(root.m_Transform, parts, 1);
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                if (t != null && hidden == null) hidden = t.m_GameObject;
            }
            return hidden;
        }

        static Transform FindShown(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            if (parts[i].Length == 0) return FindShown(t, parts, i + 1);
            int mark = parts[i].LastIndexOf('#'), nth;
            string name = parts[i];
            if (mark < 0 || !int.TryParse(name.Substring(mark + 1), out nth)) nth = 0;
            else name = name.Substring(0, mark);
            foreach (var child in t.m_Children)
            {
                if (child.m_GameObject.name != name || !child.m_GameObject.activeSelf) continue;
                if (nth > 0 && --nth > 0) continue;
                var found = FindShown(child, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Brings the behaviours of go and its children in line with their active and enabled state.</summary>
        internal static void Reconcile(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && ReferenceEquals(mb.m_GameObject, go)) ReconcileComponent(mb);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (!child.m_Destroyed && ReferenceEquals(child.m_Parent, go.m_Transform)) Reconcile(child.m_GameObject);
        }

        /// <summary>Awake the first time its object is active in a scene; OnEnable/OnDisable as it turns on or off.</summary>
        internal static void ReconcileComponent(MonoBehaviour mb)
        {
            var go = mb.m_GameObject;
            if (!mb.m_Destroyed && !mb.m_Awoken && go.IsLive && go.activeInHierarchy)
            {
                mb.m_Awoken = true;
                CoreReflection.Send(mb, "Awake");
            }
            bool on = !mb.m_Destroyed && mb.m_Awoken && !mb.m_Disabled && go.IsLive && go.activeInHierarchy;
            if (on && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                CoreReflection.Send(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartQueued)
                {
                    mb.m_StartQueued = true;
                    pendingStart.Add(mb);
                }
            }
            else if (!on && mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                CoreReflection.Send(mb, "OnDisable");
            }
        }

        // ---------------- Invoke ----------------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { behaviour = mb, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.behaviour, mb));
        }

        static void RunInvokes()
        {
            double now = Time.time + 1e-5;
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                var mb = inv.behaviour;
                if (mb.m_Destroyed)
                {
                    invokes.Remove(inv);
                    continue;
                }
                if (inv.due > now) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat;
                else invokes.Remove(inv);
                if (mb.m_GameObject.IsLive && mb.m_GameObject.activeInHierarchy)
                    CoreReflection.CallByName(mb, inv.method);
            }
        }

        // ---------------- Destroy ----------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new PendingDestroy { obj = obj, due = Time.time + Math.Max(0f, delay) });
        }

        static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                float now = Time.time + 1e-5f;
                var due = pendingDestroy.FindAll(p => p.due <= now);
                if (due.Count == 0) return;
                pendingDestroy.RemoveAll(p => p.due <= now);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        /// <summary>
        /// A GameObject: OnDisable then OnDestroy on the behaviours of it and its children, detached,
        /// marked destroyed. A component: the same for that one.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go != null)
            {
                bool live = go.IsLive;
                var all = new List<GameObject>();
                CollectTree(go, all);
                foreach (var g in all) g.m_Dying = true;
                if (live)
                {
                    foreach (var g in all)
                        foreach (var c in g.m_Components.ToArray())
                        {
                            var mb = c as MonoBehaviour;
                            if (mb != null && mb.m_EnableCalled)
                            {
                                mb.m_EnableCalled = false;
                                CoreReflection.Send(mb, "OnDisable");
                            }
                        }
                    foreach (var g in all)
                        foreach (var c in g.m_Components.ToArray())
                        {
                            var mb = c as MonoBehaviour;
                            if (mb != null && mb.m_Awoken && !mb.m_Destroyed) CoreReflection.Send(mb, "OnDestroy");
                        }
                }
                var t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else RemoveRoot(go);
                t.m_Parent = null;
                foreach (var g in all)
                {
                    foreach (var c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                        if (c is MonoBehaviour) CancelInvoke((MonoBehaviour)c);
                    }
                    g.m_Destroyed = true;
                }
                return;
            }
            // Unity refuses to destroy a Transform and logs an error; here the call is dropped
            // with no message.
            if (obj is Transform) return;
            var comp = obj as Component;
            if (comp != null)
            {
                var mb = comp as MonoBehaviour;
                if (mb != null && comp.m_GameObject != null && comp.m_GameObject.IsLive)
                {
                    if (mb.m_EnableCalled)
                    {
                        mb.m_EnableCalled = false;
                        CoreReflection.Send(mb, "OnDisable");
                    }
                    if (mb.m_Awoken) CoreReflection.Send(mb, "OnDestroy");
                }
                if (mb != null) CancelInvoke(mb);
                if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
                comp.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.m_Transform.m_Children) CollectTree(child.m_GameObject, all);
        }

        // ---------------- input and focus ----------------

        /// <summary>A key released during the next frame (Escape is Android's back).</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysUp.Add(key);
        }

        /// <summary>The touches that the next frame sees.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches ?? new Touch[0];
        }

        /// <summary>The application gains or loses focus: OnApplicationFocus, then OnApplicationPause(!focus), on the active enabled behaviours.</summary>
        public static void Focus(bool focus)
        {
            behaviours.RemoveAll(b => b.m_Destroyed);
            foreach (var message in new[] { "OnApplicationFocus", "OnApplicationPause" })
            {
                var snapshot = behaviours.FindAll(b => b.isActiveAndEnabled && CoreReflection.HasMessage(b, message));
                foreach (var mb in snapshot)
                    if (mb.isActiveAndEnabled) CoreReflection.Send(mb, message, message == "OnApplicationFocus" ? focus : !focus);
            }
        }

        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }
    }
}
