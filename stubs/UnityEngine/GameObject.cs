// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform t;
        internal bool activeSelfFlag = true;
        string tagValue = "Untagged";
        /// <summary>
        /// Any int is stored as the layer, whereas Unity accepts only layers 0 to 31 and logs an
        /// error for any other value.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = false;
            if (components != null)
                foreach (Type c in components) rect |= c != null && typeof(RectTransform).IsAssignableFrom(c);
            Engine.RegisterObject(this);
            Engine.Attach(this, rect ? typeof(RectTransform) : typeof(Transform));
            if (components != null)
                foreach (Type c in components)
                    if (c != null && !typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
        }
        internal GameObject(bool forClone) { Engine.RegisterObject(this); }

        public Transform transform => t;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform p = t; !ReferenceEquals(p, null); p = p.parentT)
                    if (!p.go.activeSelfFlag) return false;
                return !destroyed;
            }
        }
        /// <summary>
        /// Any string is taken as a tag here, and null becomes "Untagged"; Unity throws a
        /// UnityException for a tag that is not defined in the project.
        /// </summary>
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        /// <summary>
        /// A tag that is not defined simply compares false in this stub, whereas Unity logs an
        /// error for it.
        /// </summary>
        public bool CompareTag(string tag) => tagValue == tag;

        public void SetActive(bool value)
        {
            // On an object already marked destroyed this returns without effect, whereas Unity
            // throws a MissingReferenceException.
            if (activeSelfFlag == value || destroyed) return;
            activeSelfFlag = value;
            Engine.RefreshHierarchy(t);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            // Asking for a Transform gives back the existing one in this stub, whereas Unity logs
            // that such a component is already added and returns null.
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform)) EnsureRectTransform();
                return t;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            return Engine.Attach(this, componentType);
        }

        /// <summary>Swaps the plain Transform for a RectTransform (what Unity does for UI components).</summary>
        internal void EnsureRectTransform()
        {
            if (t is RectTransform) return;
            Transform old = t;
            RectTransform rt = (RectTransform)Engine.Construct(this, typeof(RectTransform));
            rt.lpos = old.lpos; rt.lrot = old.lrot; rt.lscale = old.lscale;
            rt.parentT = old.parentT;
            rt.children.AddRange(old.children);
            foreach (Transform c in rt.children) c.parentT = rt;
            if (!ReferenceEquals(old.parentT, null)) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            components[0] = rt;
            t = rt;
            Engine.ReplaceComponent(old, rt);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T x) r.Add(x);
            return r.ToArray();
        }
        /// <summary>Depth first, on active objects only (unless includeInactive).</summary>
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (Transform tr in Engine.Subtree(t))
                if (includeInactive || tr.go.activeInHierarchy)
                    foreach (Component c in tr.go.components) if (!c.destroyed && c is T x) return x;
            return default;
        }

        /// <summary>Calls the named method (any visibility) on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && c is MonoBehaviour mb)
                    found |= Messages.Send(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        /// <summary>First active object with this name (or "A/B" path).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.Objects())
            {
                if (!g.activeInHierarchy) continue;
                Transform tr = g.t; bool ok = true;
                for (int i = parts.Length - 1; i >= 0 && ok; i--, tr = tr?.parentT)
                    ok = !ReferenceEquals(tr, null) && tr.go.name == parts[i];
                if (ok && (!name.StartsWith("/") || ReferenceEquals(tr, null))) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, whereas Unity throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in Engine.Objects()) if (g.tagValue == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledCalled;
        internal int enabledFrame;
        internal Messages.Set messages;

        protected Component() { go = Engine.constructingFor; }

        public GameObject gameObject => go;
        public Transform transform => go?.t;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.CompareTag(tag);
        internal override string GetName() => go != null ? go.name : "";
        internal override void SetName(string value) { if (go != null) go.name = value; }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        /// <summary>Memberwise copy used by Instantiate (fields are fixed up by the cloner).</summary>
        internal Component CloneRaw() => (Component)MemberwiseClone();
        /// <summary>Lets built-in components give a clone its own internal state.</summary>
        internal virtual void AfterClone() { }
        internal virtual void EngineEnabled() { }
        internal virtual void EngineDisabled() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.Refresh(this); }
        }
        /// <summary>True once OnEnable has run and until OnDisable.</summary>
        public bool isActiveAndEnabled => enabledCalled && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, routine);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
        public static void print(object message) => Debug.Log(message);
    }
}
