// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The world: every object and component in creation order, activation messages, destruction and the frame loop.</summary>
    internal static class Engine
    {
        [ThreadStatic] internal static GameObject constructingFor;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> all = new List<Component>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static bool dirty;
        /// <summary>While a scene is built no Awake/OnEnable runs.</summary>
        internal static bool loading;
        /// <summary>While Instantiate copies a hierarchy no Awake/OnEnable runs.</summary>
        internal static int suspended;

        internal static IEnumerable<GameObject> Objects() { foreach (GameObject g in objects) if (!g.destroyed) yield return g; }
        internal static List<Component> Components() => all.FindAll(c => !c.destroyed);
        internal static void RegisterObject(GameObject g) => objects.Add(g);

        internal static Component Construct(GameObject g, Type type)
        {
            GameObject prev = constructingFor;
            constructingFor = g;
            try { return (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally { constructingFor = prev; }
        }

        internal static Component Attach(GameObject g, Type type)
        {
            Component c = Construct(g, type);
            c.go = g;
            if (c is Transform tr) g.t = tr;
            AddComponentTo(g, c);
            Refresh(c);
            return c;
        }
        internal static void AddComponentTo(GameObject g, Component c) { g.components.Add(c); all.Add(c); }
        internal static void ReplaceComponent(Component old, Component now)
        {
            int i = all.IndexOf(old);
            if (i >= 0) all[i] = now; else all.Add(now);
            old.destroyed = true;
        }

        /// <summary>Pre-order list of a transform and all its descendants.</summary>
        internal static List<Transform> Subtree(Transform root)
        {
            List<Transform> r = new List<Transform>();
            if (root is null) return r;
            Stack<Transform> st = new Stack<Transform>();
            st.Push(root);
            while (st.Count > 0)
            {
                Transform t = st.Pop();
                r.Add(t);
                for (int i = t.children.Count - 1; i >= 0; i--) st.Push(t.children[i]);
            }
            return r;
        }

        internal static void RefreshHierarchy(Transform root)
        {
            if (loading || suspended > 0) return;
            foreach (Transform t in Subtree(root))
                foreach (Component c in t.go.components.ToArray()) Refresh(c);
        }

        /// <summary>Brings a component's messages in line with its state: Awake once when its object is active,
        /// OnEnable when active and enabled, OnDisable when it stops being so; coroutines stop when the object goes inactive.</summary>
        internal static void Refresh(Component c)
        {
            if (loading || suspended > 0 || c.destroyed || c.go == null) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, Messages.For(c).Awake);
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            bool want = active && (!(c is Behaviour b) || b.enabledFlag);
            if (want && !c.enabledCalled)
            {
                c.enabledCalled = true;
                c.enabledFrame = Time.frameCount;
                c.EngineEnabled();
                Messages.Call(c, Messages.For(c).OnEnable);
            }
            else if (!want && c.enabledCalled)
            {
                c.enabledCalled = false;
                c.EngineDisabled();
                Messages.Call(c, Messages.For(c).OnDisable);
            }
            if (!active && c is MonoBehaviour mb) Coroutines.StopAll(mb);
        }

        internal static void QueueDestroy(Object o, float delay) => destroyQueue.Add(new KeyValuePair<Object, double>(o, Time.now + Math.Max(0f, delay)));

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) DestroyObject(g);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) DestroyComponent(c);
            else o.destroyed = true;
        }

        static void DestroyObject(GameObject g)
        {
            List<Transform> sub = Subtree(g.t);
            foreach (Transform t in sub) foreach (Component c in t.go.components.ToArray()) Disable(c);
            foreach (Transform t in sub) foreach (Component c in t.go.components.ToArray()) Finish(c);
            foreach (Transform t in sub) { t.go.destroyed = true; foreach (Component c in t.go.components) c.destroyed = true; }
            g.t.parentT?.children.Remove(g.t);
            dirty = true;
        }

        static void DestroyComponent(Component c)
        {
            Disable(c);
            Finish(c);
            c.destroyed = true;
            c.go.components.Remove(c);
            dirty = true;
        }

        static void Disable(Component c)
        {
            if (!c.enabledCalled || c.destroyed) return;
            c.enabledCalled = false;
            c.EngineDisabled();
            Messages.Call(c, Messages.For(c).OnDisable);
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            if (c.awoken) Messages.Call(c, Messages.For(c).OnDestroy);
        }

        /// <summary>Forgets the whole world without sending any message.</summary>
        internal static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Component c in all) c.destroyed = true;
            objects.Clear();
            all.Clear();
            destroyQueue.Clear();
            Coroutines.Clear();
            dirty = false;
        }

        /// <summary>Awake and OnEnable for every active component, in creation order, once the scene is built.</summary>
        internal static void WakeAll()
        {
            foreach (Component c in all.ToArray()) Refresh(c);
        }

        internal static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();

            Component[] snapshot = all.ToArray();
            foreach (Component c in snapshot)
            {
                if (c.destroyed || c.started || !c.enabledCalled || c.enabledFrame >= Time.frameCount || !(c is MonoBehaviour)) continue;
                c.started = true;
                Messages.Call(c, Messages.For(c).Start);
            }
            // a component switched on during this frame's Updates gets its first Update in the next frame
            List<Component> updating = new List<Component>();
            foreach (Component c in snapshot)
            {
                if (!c.destroyed && c.started && c.enabledCalled) updating.Add(c);
            }
            foreach (Component c in updating)
            {
                if (c.destroyed || !c.enabledCalled) continue;
                Messages.Call(c, Messages.For(c).Update);
            }

            // The frame loop here sends no LateUpdate or FixedUpdate; Unity calls LateUpdate after
            // each frame's Updates and FixedUpdate on its physics steps.
            Coroutines.RunPhase();

            float dt = Time.deltaTime;
            foreach (Component c in all.ToArray())
            {
                if (c.destroyed || !c.enabledCalled) continue;
                try
                {
                    if (c is Animation a) a.Advance(dt);
                    else if (c is AudioSource s) s.Advance(dt);
                }
                catch (Exception e) { Debug.LogException(e); }
            }

            ProcessDestroyQueue();
            Input.EndFrame();
        }

        static void ProcessDestroyQueue()
        {
            for (int guard = 0; guard < 100 && destroyQueue.Count > 0; guard++)
            {
                List<KeyValuePair<Object, double>> ready = destroyQueue.FindAll(p => p.Value <= Time.now + 1e-6);
                if (ready.Count == 0) break;
                destroyQueue.RemoveAll(p => p.Value <= Time.now + 1e-6);
                foreach (KeyValuePair<Object, double> p in ready) DestroyNow(p.Key);
            }
            if (dirty)
            {
                objects.RemoveAll(g => g.destroyed);
                all.RemoveAll(c => c.destroyed);
                dirty = false;
            }
        }
    }

    /// <summary>Finds and calls the message methods (Awake, Start, Update, ...) by name, any visibility, cached per type.</summary>
    internal static class Messages
    {
        internal sealed class Set { public MethodInfo Awake, OnEnable, OnDisable, Start, Update, OnDestroy, OnDrawGizmos; }
        static readonly Dictionary<Type, Set> sets = new Dictionary<Type, Set>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> named = new Dictionary<(Type, string), List<MethodInfo>>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Set For(Component c)
        {
            if (c.messages != null) return c.messages;
            Type t = c.GetType();
            if (!sets.TryGetValue(t, out Set s))
            {
                s = new Set();
                if (c is MonoBehaviour)
                {
                    s.Awake = NoArg(t, "Awake"); s.OnEnable = NoArg(t, "OnEnable"); s.OnDisable = NoArg(t, "OnDisable");
                    s.Start = NoArg(t, "Start"); s.Update = NoArg(t, "Update"); s.OnDestroy = NoArg(t, "OnDestroy");
                    s.OnDrawGizmos = NoArg(t, "OnDrawGizmos");
                }
                sets[t] = s;
            }
            return c.messages = s;
        }

        static MethodInfo NoArg(Type t, string name)
        {
            foreach (MethodInfo m in Candidates(t, name)) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        /// <summary>Methods of that name with at most one parameter, most derived class first, up to MonoBehaviour.</summary>
        static List<MethodInfo> Candidates(Type t, string name)
        {
            if (named.TryGetValue((t, name), out List<MethodInfo> r)) return r;
            r = new List<MethodInfo>();
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !r.Exists(x => SameSignature(x, m)))
                        r.Add(m);
            named[(t, name)] = r;
            return r;
        }
        static bool SameSignature(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
        }

        /// <summary>
        /// Call drops the method's return value, so a message declared to return IEnumerator only
        /// builds its enumerator and runs none of its body; Unity runs a Start declared that way as
        /// a coroutine.
        /// </summary>
        internal static void Call(Component c, MethodInfo m) => Invoke(c, m, null);

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            catch (ArgumentException e) { Debug.LogException(e); return null; }
        }

        /// <summary>SendMessage: a method taking the value (or nothing) is called. Returns whether one was found.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo noArg = null, oneArg = null;
            foreach (MethodInfo m in Candidates(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) noArg = noArg ?? m;
                else if (oneArg == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    oneArg = m;
            }
            MethodInfo pick = value != null ? oneArg ?? noArg : noArg ?? oneArg;
            if (pick == null) return false;
            Invoke(mb, pick, pick.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        /// <summary>Animation event: the parameter passed follows the method's parameter type.</summary>
        internal static bool SendEvent(MonoBehaviour mb, AnimationEvent e)
        {
            foreach (MethodInfo m in Candidates(mb.GetType(), e.functionName))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { Invoke(mb, m, null); return true; }
                Type pt = ps[0].ParameterType;
                object arg = pt == typeof(string) ? e.stringParameter : pt == typeof(float) ? e.floatParameter
                    : pt == typeof(int) ? e.intParameter : pt == typeof(AnimationEvent) ? e
                    : typeof(Object).IsAssignableFrom(pt) ? e.objectReferenceParameter : (object)null;
                if (arg == null && pt.IsValueType) continue;
                Invoke(mb, m, new[] { arg });
                return true;
            }
            return false;
        }
    }

    /// <summary>Running coroutines, resumed after all Updates of a frame.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { foreach (Coroutine c in running) c.finished = true; running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.finished) return;
            if (!more) { c.finished = true; return; }
            object y = c.routine.Current;
            c.wait = y;
            c.child = null;
            if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
            else if (y is CustomYieldInstruction || y is Coroutine) { }
            else if (y is IEnumerator nested) c.wait = c.child = Start(c.owner, nested);
        }

        static bool Ready(Coroutine c)
        {
            if (c.lastFrame >= Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.now >= c.resumeAt - 1e-5;
                case CustomYieldInstruction ci:
                    try { return !ci.keepWaiting; }
                    catch (Exception e) { Debug.LogException(e); return true; }
                case Coroutine k: return k.finished;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void RunPhase()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                if (Ready(c)) Step(c);
            }
            running.RemoveAll(c => c.finished);
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            if (c.child != null) Finish(c.child);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return;
            foreach (Coroutine c in running) if (!c.finished && ReferenceEquals(c.owner, owner) && ReferenceEquals(c.routine, routine)) Finish(c);
        }
        internal static void Stop(MonoBehaviour owner, Coroutine c)
        {
            if (c != null && ReferenceEquals(c.owner, owner)) Finish(c);
        }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running) if (!c.finished && ReferenceEquals(c.owner, owner)) Finish(c);
        }
    }
}
