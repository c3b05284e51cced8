// Stand-in for Unity's player loop (Unity is not available here): the frame the host steps, the scene roots, messages, the IMGUI pass, and the main-thread task scheduler.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        // The data folder (Unity's persistentDataPath), chosen by the host: PlayerPrefs and the device id live there.
        public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static bool InternetReachable { get; set; } = true;

        public static bool IsEditor { get; set; }

        private static readonly DateTime s_StartUtc = DateTime.UtcNow;
        private static double s_SimSeconds;

        // Real UTC at start plus the simulated seconds since start.
        public static DateTime UtcNow => s_StartUtc.AddSeconds(s_SimSeconds);

        // Raised once a frame, after coroutines and before LateUpdate.
        public static event Action Tick;

        // Called by Application.Quit.
        public static Action Quit { get; set; }

        private static readonly List<GameObject> s_Roots = new List<GameObject>();

        // The scene's root objects, in order.
        public static List<GameObject> Roots => s_Roots;

        // "A/B/C" by names from a scene root, inactive objects included.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            // Inactive objects are searched too, unlike Unity's GameObject.Find, which returns
            // only active objects.
            foreach (var root in s_Roots.ToArray())
            {
                var found = FindIn(root.transform, parts, 0);
                if (found != null) return found.gameObject;
            }
            return null;
        }

        private static Transform FindIn(Transform t, string[] parts, int i)
        {
            if (t.name != parts[i]) return null;
            if (i == parts.Length - 1) return t;
            foreach (var c in t.m_Children.ToArray())
            {
                var found = FindIn(c, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        // Calls a message method (SendMessage rules) on every script of the active scene objects.
        public static void Broadcast(string message, object arg = null)
        {
            Run(() =>
            {
                foreach (var root in s_Roots.ToArray())
                    foreach (var go in Subtree(root))
                    {
                        if (go.m_Destroyed || !go.activeInHierarchy) continue;
                        foreach (var c in go.m_Components.ToArray())
                            if (!c.m_Destroyed) Messages.Send(c, message, arg);
                    }
            });
        }

        // Input for the next frame.
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_PendingMouseDown = new HashSet<int>(), s_PendingMouseUp = new HashSet<int>();
        internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static HashSet<int> s_MouseDown = new HashSet<int>(), s_MouseUp = new HashSet<int>();

        public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

        public static void SetMouseButton(int button, bool down)
        {
            if (down) s_PendingMouseDown.Add(button);
            else s_PendingMouseUp.Add(button);
        }

        public static Vector3 MousePosition { get; set; }

        // IMGUI: the button the host pressed (its GUI.Button returns true on the next OnGUI pass), and what the last pass drew.
        internal static string s_GuiPress;

        public static List<(string Text, bool Button)> GuiControls { get; private set; } = new List<(string Text, bool Button)>();

        public static void PressGuiButton(string text) { s_GuiPress = text; }

        // ---- the main-thread scheduler ----

        private sealed class MainScheduler : TaskScheduler
        {
            private readonly ConcurrentQueue<Task> m_Queue = new ConcurrentQueue<Task>();
            internal Thread m_Thread;

            protected override void QueueTask(Task task) { m_Queue.Enqueue(task); }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
                => Thread.CurrentThread == m_Thread && s_InScheduler && TryExecuteTask(task);

            protected override IEnumerable<Task> GetScheduledTasks() => m_Queue.ToArray();

            public override int MaximumConcurrencyLevel => 1;

            internal void Drain()
            {
                while (m_Queue.TryDequeue(out var task)) TryExecuteTask(task);
            }
        }

        private sealed class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                Task.Factory.StartNew(() => d(state), CancellationToken.None, TaskCreationOptions.None, s_Scheduler);
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        private static readonly MainScheduler s_Scheduler = new MainScheduler();
        private static readonly MainContext s_Context = new MainContext();
        private static bool s_InScheduler;

        // Runs the action on the main scheduler (so tasks continued from it queue there), then drains the queue.
        // For the host's own calls into the game between frames (taps, typing), as Unity delivers input inside a frame;
        // Step may be called inside it (each frame still drains its queue).
        public static void Run(Action action)
        {
            if (s_InScheduler)
            {
                action();
                s_Scheduler.Drain();
                return;
            }
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(s_Context);
            s_Scheduler.m_Thread = Thread.CurrentThread;
            s_InScheduler = true;
            try
            {
                var task = Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, s_Scheduler);
                s_Scheduler.Drain();
                if (task.IsFaulted) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            }
            finally
            {
                s_InScheduler = false;
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        // ---- the frame ----

        private static bool s_InFrame;
        private static bool s_PastEndOfFrame;

        // One frame of dt seconds (real time; game time is scaled by Time.timeScale).
        public static void Step(float dt) { Run(() => Frame(dt)); }

        private static void Frame(float dt)
        {
            s_InFrame = true;
            s_PastEndOfFrame = false;
            try
            {
                s_SimSeconds += dt;
                Time.Advance(dt);
                s_KeysDown = new HashSet<KeyCode>(s_PendingKeys);
                s_PendingKeys.Clear();
                s_MouseDown = new HashSet<int>(s_PendingMouseDown);
                s_MouseUp = new HashSet<int>(s_PendingMouseUp);
                s_PendingMouseDown.Clear();
                s_PendingMouseUp.Clear();

                RunStarts();
                foreach (var c in Snapshot(s_Updaters))
                    if (c.m_Started && c.m_Enabled && !c.m_Destroyed) Guard(c.m_Messages.Update);
                RunInvokes();
                RunCoroutines(false);
                foreach (Action handler in Tick?.GetInvocationList() ?? Array.Empty<Delegate>()) Guard(handler);
                foreach (var c in Snapshot(s_LateUpdaters))
                    if (c.m_Started && c.m_Enabled && !c.m_Destroyed) Guard(c.m_Messages.LateUpdate);
                RunGui();
                s_PastEndOfFrame = true;
                RunCoroutines(true);
                RunDestroys();
                s_Updaters.RemoveAll(c => c.m_Destroyed);
                s_LateUpdaters.RemoveAll(c => c.m_Destroyed);
                s_GuiCallers.RemoveAll(c => c.m_Destroyed);
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // The OnGUI pass, once a frame (Unity's layout and event passes in one): the GUI calls record what they draw.
        private static void RunGui()
        {
            GuiControls = new List<(string Text, bool Button)>();
            foreach (var c in Snapshot(s_GuiCallers))
                if (c.m_Started && c.m_Enabled && !c.m_Destroyed) Guard(c.m_Messages.OnGUI);
            s_GuiPress = null;
        }

        private static Component[] Snapshot(List<Component> list) => list.ToArray();

        // Runs a callback, logging its exception as Unity does, so the rest of the frame goes on.
        internal static void Guard(Action action)
        {
            if (action == null) return;
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Timers due within this much of the current time count as due (float delays against a summed clock).
        private const double Epsilon = 1e-6;

        // The frame after the current one (between frames: the next frame to run).
        private static int NextFrame => Time.frameCount + 1;

        // ---- lifecycle ----

        private static readonly List<Component> s_Updaters = new List<Component>();
        private static readonly List<Component> s_LateUpdaters = new List<Component>();
        private static readonly List<Component> s_GuiCallers = new List<Component>();
        private static readonly List<Component> s_StartPending = new List<Component>();

        // Awake (once), then OnEnable if the component is switched on; the object is active in the hierarchy.
        internal static void Wake(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                c.m_Messages = MessageSet.For(c);
                if (c.m_Messages.Update != null) s_Updaters.Add(c);
                if (c.m_Messages.LateUpdate != null) s_LateUpdaters.Add(c);
                if (c.m_Messages.OnGUI != null) s_GuiCallers.Add(c);
                Guard(c.m_Messages.Awake);
            }
            if (!c.m_Destroyed && !c.m_Enabled && c.IsSwitchedOn && c.gameObject.activeInHierarchy) Enable(c);
        }

        private static void Enable(Component c)
        {
            c.m_Enabled = true;
            if (!c.m_Started) s_StartPending.Add(c);
            Guard(c.m_Messages.OnEnable);
        }

        private static void Disable(Component c)
        {
            c.m_Enabled = false;
            Guard(c.m_Messages.OnDisable);
        }

        // A Behaviour's enabled flag changed while its object is active.
        internal static void Refresh(Behaviour b)
        {
            if (b.enabled)
            {
                if (!b.m_Awoken) Wake(b);
                else if (!b.m_Enabled) Enable(b);
            }
            else if (b.m_Enabled) Disable(b);
        }

        private static void RunStarts()
        {
            var pending = s_StartPending.ToArray();
            s_StartPending.Clear();
            foreach (var c in pending)
            {
                if (c.m_Destroyed || c.m_Started || !c.m_Enabled) continue;
                c.m_Started = true;
                Guard(c.m_Messages.Start);
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.gameObject);
                foreach (var child in t.m_Children) Walk(child);
            }
            Walk(go.transform);
            return list;
        }

        // After a change that may switch the object's activeInHierarchy (it was `was` before).
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        // The object became active in the hierarchy: wake what is now active below it (parents first).
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        // The object became inactive in the hierarchy: OnDisable below it, and its coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (var o in Subtree(go))
            {
                foreach (var c in o.m_Components.ToArray())
                {
                    if (c.m_Enabled) Disable(c);
                    if (c is MonoBehaviour mb) StopCoroutines(mb);
                }
            }
        }

        // ---- scene roots ----

        internal static void AddRoot(GameObject go) { s_Roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static void MoveRoot(GameObject go, bool first)
        {
            if (!s_Roots.Remove(go)) return;
            if (first) s_Roots.Insert(0, go);
            else s_Roots.Add(go);
        }

        // ---- destroy ----

        private struct PendingDestroy
        {
            public Object Target;
            public double Time;
            public int Frame;
        }

        private static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_PendingDestroys.Add(new PendingDestroy
            {
                Target = obj,
                Time = Time.timeD + t,
                Frame = s_InFrame && !s_PastEndOfFrame ? Time.frameCount : NextFrame,
            });
        }

        private static void RunDestroys()
        {
            Predicate<PendingDestroy> isDue = p => p.Frame <= Time.frameCount && p.Time <= Time.timeD + Epsilon;
            var due = s_PendingDestroys.FindAll(isDue);
            s_PendingDestroys.RemoveAll(isDue);
            foreach (var p in due) DestroyNow(p.Target);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        private static readonly HashSet<Object> s_Dying = new HashSet<Object>(ReferenceEqualityComparer.Instance);

        private static void DestroyGameObject(GameObject go)
        {
            if (!s_Dying.Add(go)) return;
            try
            {
                var all = new List<GameObject>(Subtree(go));
                foreach (var o in all)
                    foreach (var c in o.m_Components.ToArray())
                        if (c.m_Enabled) Disable(c);
                foreach (var o in all)
                {
                    foreach (var c in o.m_Components.ToArray())
                    {
                        StopScheduled(c);
                        if (c.m_Awoken && !c.m_Destroyed) Guard(c.m_Messages.OnDestroy);
                    }
                }
                var parent = go.transform.m_Parent;
                if (parent != null) parent.m_Children.Remove(go.transform);
                else RemoveRoot(go);
                foreach (var o in all)
                {
                    foreach (var c in o.m_Components) c.m_Destroyed = true;
                    o.m_Destroyed = true;
                }
            }
            finally
            {
                s_Dying.Remove(go);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (!s_Dying.Add(c)) return;
            try
            {
                if (c.m_Enabled) Disable(c);
                StopScheduled(c);
                if (c.m_Awoken) Guard(c.m_Messages.OnDestroy);
                c.gameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            finally
            {
                s_Dying.Remove(c);
            }
        }

        // A dying script's coroutines and pending Invokes end with it.
        private static void StopScheduled(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        // ---- Invoke ----

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public int Frame;
            public bool Cancelled;
        }

        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.timeD + time, Frame = NextFrame });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (var e in s_Invokes)
                if (e.Owner == (object)owner && (method == null || e.Method == method)) e.Cancelled = true;
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        private static void RunInvokes()
        {
            foreach (var e in s_Invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
                if (e.Frame > Time.frameCount || e.Time > Time.timeD + Epsilon) continue;
                e.Cancelled = true;
                var m = Messages.Find(e.Owner.GetType(), e.Method, 0);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Guard(() => Messages.Invoke(m, e.Owner, null));
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- coroutines ----

        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        /// <summary>
        /// Nothing here checks that the owner's object is active. The routine runs to its first
        /// yield anyway, and RunCoroutines drops it on its next pass. Unity instead refuses to
        /// start a coroutine on an inactive object and logs an error.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            Advance(co);
            if (!co.m_Done) s_Coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines)
                if (co.m_Owner == (object)owner) co.m_Done = true;
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        private static void Advance(Coroutine co)
        {
            while (true)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other && other.m_Done) continue;
                co.m_Wait = y;
                co.m_ResumeFrame = NextFrame;
                if (y is WaitForSeconds w) co.m_ResumeTime = Time.timeD + w.m_Seconds;
                if (y is WaitForEndOfFrame && s_InFrame && !s_PastEndOfFrame) co.m_ResumeFrame = Time.frameCount;
                return;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (co.m_ResumeFrame > Time.frameCount) continue;
                if ((co.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready = co.m_Wait switch
                {
                    WaitForSeconds _ => Time.timeD + Epsilon >= co.m_ResumeTime,
                    Coroutine other => other.m_Done,
                    _ => true,
                };
                if (ready) Advance(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }
    }
}
