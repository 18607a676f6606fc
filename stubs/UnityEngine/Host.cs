// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: advances the player loop one frame at a time, clears the
    /// scene, and sets serialized fields as Unity's loader would.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// One frame: Start (not yet started), FixedUpdate, Update, LateUpdate, the particle systems,
        /// coroutines and invokes, then the pending destroys. Objects created during the frame start
        /// next frame.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.BeginFrame(deltaTime);
            MonoBehaviour[] snapshot = Scene.behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
            {
                if (!b.m_started && b.CanRun)
                {
                    b.m_started = true;
                    Messages.Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per Step, with a timestep equal to that Step's delta.
            // Unity instead runs it zero or more times per frame on its own fixed timestep (0.02 s
            // by default), so fixed-rate logic here keeps pace with frames rather than with
            // elapsed time.
            RunPhase(snapshot, "FixedUpdate");
            RunPhase(snapshot, "Update");
            RunPhase(snapshot, "LateUpdate");
            foreach (GameObject go in Scene.objects)
            {
                foreach (Component c in go.m_components)
                {
                    if (go.m_live && c is ParticleSystem ps) ps.Tick(Time.deltaTime);
                }
            }
            // All coroutines and pending Invoke calls advance here, after LateUpdate. Unity
            // resumes coroutines that yielded null or WaitForSeconds after Update and before
            // LateUpdate, so in this stub LateUpdate runs before a coroutine's step for the same
            // frame.
            Loop.Advance();
            Scene.ProcessDestroys();
            Scene.behaviours.RemoveAll(b => b.m_destroyed);
        }

        public static void Steps(int frames, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++)
            {
                Step(deltaTime);
            }
        }

        static void RunPhase(MonoBehaviour[] snapshot, string message)
        {
            foreach (MonoBehaviour b in snapshot)
            {
                if (b.m_started && b.CanRun) Messages.Call(b, message);
            }
        }

        /// <summary>
        /// Drops the whole scene (no messages are sent) and the loop state; resets Time, Random,
        /// Physics2D.gravity, Input and the EventSystem, and the PlayerPrefs cache (reloaded from file).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.objects)
            {
                go.m_destroyed = true;
                go.m_live = false;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            Scene.objects.Clear();
            Scene.behaviours.Clear();
            Scene.destroys.Clear();
            Loop.Clear();
            Time.Reset();
            Random.InitState(Random.DefaultSeed);
            Physics2D.gravity = new Vector2(0f, -9.81f);
            Input.Reset();
            PlayerPrefs.DropCache();
            EventSystems.EventSystem.current = null;
        }

        /// <summary>Sets an instance field (any access, declared on the type or a base), as for [SerializeField].</summary>
        public static void SetField(object target, string fieldName, object value)
        {
            FieldInfo f = FindField(target, fieldName);
            if (value is not null && !f.FieldType.IsInstanceOfType(value) && value is IConvertible)
            {
                Type t = Nullable.GetUnderlyingType(f.FieldType) ?? f.FieldType;
                value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            f.SetValue(target, value);
        }

        public static T GetField<T>(object target, string fieldName) => (T)FindField(target, fieldName).GetValue(target);

        static FieldInfo FindField(object target, string fieldName)
        {
            if (target is null) throw new ArgumentNullException(nameof(target));
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t is not null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(fieldName, flags);
                if (f is not null) return f;
            }
            throw new MissingFieldException(target.GetType().FullName, fieldName);
        }
    }

    /// <summary>Frame time, set by Host.Step.</summary>
    public static class Time
    {
        const float DefaultDelta = 1f / 60f;
        internal static double s_time;
        public static float time => (float)s_time;
        public static float deltaTime { get; private set; } = DefaultDelta;
        public static float fixedDeltaTime { get; set; } = DefaultDelta;
        public static float unscaledDeltaTime { get; private set; } = DefaultDelta;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is dt times timeScale with no upper limit. Unity caps it at
            // Time.maximumDeltaTime (a third of a second by default), so a large Step delta passes
            // straight through here.
            deltaTime = dt * timeScale;
            // This overwrites any value a script assigned to fixedDeltaTime, so an assignment
            // holds only until the next Step, whereas in Unity an assigned fixed timestep
            // persists.
            fixedDeltaTime = dt;
            s_time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0;
            deltaTime = fixedDeltaTime = unscaledDeltaTime = DefaultDelta;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    internal struct PendingDestroy
    {
        public Object obj;
        public double due;
    }

    /// <summary>Every GameObject (scene and prefabs), the behaviours in creation order, pending destroys.</summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();

        internal static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<PendingDestroy> due = destroys.FindAll(d => d.due <= Time.s_time + 1e-6);
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.due <= Time.s_time + 1e-6);
                foreach (PendingDestroy d in due)
                {
                    DestroyNow(d.obj);
                }
            }
        }

        /// <summary>OnDisable then OnDestroy on the affected behaviours, then the object is gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            obj.m_pendingDestroy = true;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.Subtree();
                foreach (GameObject g in tree)
                {
                    g.m_pendingDestroy = true;
                }
                foreach (GameObject g in tree)
                {
                    bool wasLive = g.m_live;
                    g.m_live = false;
                    foreach (Component c in g.m_components.ToArray())
                    {
                        if (wasLive) c.OnLiveChanged(false);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_awoken) Messages.Call(mb, "OnDestroy");
                    }
                }
                go.m_transform.m_parent?.m_children.Remove(go.m_transform);
                go.m_transform.m_parent = null;
                foreach (GameObject g in tree)
                {
                    g.m_destroyed = true;
                    foreach (Component c in g.m_components)
                    {
                        c.m_destroyed = true;
                    }
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                    obj.m_pendingDestroy = false;
                    return;
                }
                if (c.m_gameObject is not null && c.m_gameObject.m_live) c.OnLiveChanged(false);
                if (c is MonoBehaviour mb && mb.m_awoken) Messages.Call(mb, "OnDestroy");
                c.m_gameObject?.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else
            {
                obj.m_destroyed = true;
            }
        }
    }

    /// <summary>Finds and calls message methods by name, as Unity does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name with 0 or 1 parameter, most derived declaration first.</summary>
        static MethodInfo[] Candidates(Type type, string name)
        {
            if (s_cache.TryGetValue((type, name), out MethodInfo[] cached)) return cached;
            var list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) list.Add(m);
                }
            }
            return s_cache[(type, name)] = list.ToArray();
        }

        internal static void Call(MonoBehaviour target, string name)
        {
            foreach (MethodInfo m in Candidates(target.GetType(), name))
            {
                if (m.GetParameters().Length == 0)
                {
                    Invoke(target, m, null);
                    return;
                }
            }
        }

        /// <summary>A one-parameter method taking the value, else a parameterless one.</summary>
        internal static void Send(MonoBehaviour target, string name, object value, bool hasValue)
        {
            MethodInfo[] candidates = Candidates(target.GetType(), name);
            if (hasValue)
            {
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value is null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        Invoke(target, m, new[] { value });
                        return;
                    }
                }
            }
            Call(target, name);
        }

        static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            // DoNotWrapExceptions lets an exception from Start, Update or any other message leave
            // Host.Step directly. That skips the rest of the frame's phases, coroutines, invokes
            // and destroys. Unity logs such an exception and continues with the other behaviours.
            object result = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine && target.m_gameObject.m_live) Loop.Start(target, routine);
        }
    }

    /// <summary>Coroutines and Invoke calls, advanced once per frame after LateUpdate.</summary>
    internal static class Loop
    {
        const double Epsilon = 1e-5;
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int frame;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner, m_root = routine };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Run(c);
            return c;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Run(Coroutine c)
        {
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    // The coroutine is marked done and the exception is rethrown out of
                    // Loop.Advance, or out of the call that started the coroutine, so the rest of
                    // that Advance is skipped. Unity logs a coroutine's exception and stops only
                    // that coroutine.
                    c.m_done = true;
                    throw;
                }
                if (c.m_done) return;
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        c.m_done = true;
                        ResumeWaiters(c);
                    }
                    continue;
                }
                object y = top.Current;
                c.m_waitFor = null;
                c.m_readyTime = 0;
                c.m_readyFrame = Time.frameCount + 1;
                switch (y)
                {
                    case WaitForSeconds w:
                        c.m_readyTime = Time.s_time + w.m_seconds;
                        break;
                    case WaitForEndOfFrame:
                        c.m_readyFrame = Time.frameCount;
                        break;
                    case Coroutine other:
                        c.m_waitFor = other;
                        break;
                    case IEnumerator nested:
                        c.m_stack.Push(nested);
                        continue;
                }
                return;
            }
        }

        /// <summary>Coroutines that yielded the finished one go on at once.</summary>
        static void ResumeWaiters(Coroutine finished)
        {
            foreach (Coroutine w in s_coroutines.ToArray())
            {
                if (!w.m_done && ReferenceEquals(w.m_waitFor, finished) && Time.frameCount >= w.m_readyFrame)
                {
                    w.m_waitFor = null;
                    Run(w);
                }
            }
        }

        internal static void Advance()
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.m_live)
                {
                    c.m_done = true;
                    continue;
                }
                if (Time.frameCount < c.m_readyFrame || Time.s_time + Epsilon < c.m_readyTime || (c.m_waitFor is not null && !c.m_waitFor.m_done))
                    continue;
                Run(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);

            foreach (Invocation inv in s_invokes.ToArray())
            {
                if (inv.owner.m_destroyed)
                {
                    s_invokes.Remove(inv);
                    continue;
                }
                if (!inv.owner.m_gameObject.m_live || Time.frameCount <= inv.frame || Time.s_time + Epsilon < inv.due || !s_invokes.Contains(inv))
                    continue;
                s_invokes.Remove(inv);
                Messages.Call(inv.owner, inv.method);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (ReferenceEquals(c.m_owner, owner)) c.m_done = true;
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_coroutines)
            {
                if (ReferenceEquals(c.m_owner, owner) && c.m_root == routine) c.m_done = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, due = Time.s_time + time, frame = Time.frameCount });
        }

        static bool Matches(Invocation i, MonoBehaviour owner, string method) => ReferenceEquals(i.owner, owner) && (method is null || i.method == method);
        internal static void CancelInvoke(MonoBehaviour owner, string method) => s_invokes.RemoveAll(i => Matches(i, owner, method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => s_invokes.Exists(i => Matches(i, owner, method));

        internal static void Clear()
        {
            s_coroutines.Clear();
            s_invokes.Clear();
        }
    }
}
