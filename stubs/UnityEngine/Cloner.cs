// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate: copies a whole hierarchy (objects, children, components memberwise), then points every field
    /// that refers to something inside the original hierarchy at the copy's counterpart. Arrays and List&lt;T&gt;
    /// are copied, [Serializable] plain classes are deep-copied the same way, UnityEvents get remapped listeners.
    /// Anything outside the hierarchy (other objects, assets) stays shared.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, Transform parent, bool hasPose, Vector3 pos, Quaternion rot, bool worldStays)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : original is Component c ? c.go : null;
            if (source == null) return original.CloneAsset();

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.suspended++;
            try
            {
                root = CopyObject(source, null, map);
                Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                foreach (object v in new List<object>(map.Values))
                    if (v is Component comp && !(comp is Transform))
                    {
                        FixFields(comp, comp.GetType(), map, copies);
                        comp.AfterClone();
                    }
                root.name = source.name + "(Clone)";
                Transform st = source.t, rt = root.t;
                rt.lpos = hasPose ? pos : st.position;
                rt.lrot = hasPose ? rot : st.rotation;
                rt.lscale = st.lscale;
                if (!(parent is null))
                {
                    if (hasPose || worldStays) rt.SetParent(parent, true);
                    else { rt.lpos = st.lpos; rt.lrot = st.lrot; rt.SetParent(parent, false); }
                }
            }
            finally { Engine.suspended--; }
            Engine.RefreshHierarchy(root.t);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyObject(GameObject src, Transform parentCopy, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(true) { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            go.name = src.name;
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component k = c.CloneRaw();
                k.go = go;
                k.destroyed = false;
                k.awoken = k.started = k.enabledCalled = false;
                k.NewId();
                if (k is Transform kt)
                {
                    go.t = kt;
                    kt.children = new List<Transform>();
                    kt.parentT = parentCopy;
                    parentCopy?.children.Add(kt);
                }
                Engine.AddComponentTo(go, k);
                map[c] = k;
            }
            foreach (Transform child in src.t.children) CopyObject(child.go, go.t, map);
            return go;
        }

        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out FieldInfo[] r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type k = t; k != null && k != typeof(object) && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(Flags))
                    if (!f.FieldType.IsValueType && f.FieldType != typeof(string) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral)
                        list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        static void FixFields(object obj, Type type, Dictionary<object, object> map, Dictionary<object, object> copies)
        {
            foreach (FieldInfo f in Fields(type))
            {
                object v = f.GetValue(obj);
                object nv = Fix(v, map, copies);
                if (!ReferenceEquals(v, nv)) f.SetValue(obj, nv);
            }
        }

        static object Fix(object v, Dictionary<object, object> map, Dictionary<object, object> copies)
        {
            if (v == null || v is string || v is Delegate) return v;
            if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : v;
            if (copies.TryGetValue(v, out object done)) return done;
            if (v is UnityEventBase ev) return copies[v] = ev.CloneRemapped(map);
            Type t = v.GetType();
            if (v is Array arr)
            {
                Array na = (Array)arr.Clone();
                copies[v] = na;
                Type et = t.GetElementType();
                if (arr.Rank == 1 && !et.IsValueType && et != typeof(string))
                    for (int i = 0; i < na.Length; i++) na.SetValue(Fix(arr.GetValue(i), map, copies), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                copies[v] = nl;
                bool refs = !t.GetGenericArguments()[0].IsValueType;
                foreach (object item in (IList)v) nl.Add(refs ? Fix(item, map, copies) : item);
                return nl;
            }
            // Every field of a [Serializable] plain object is copied, including private fields
            // without [SerializeField], and each original gets a single copy, so two fields that
            // held the same instance still share one copy here; Unity's Instantiate goes through
            // serialization, which copies no non-serialized field and gives each field its own
            // copy of a plain object.
            if (IsPlainSerializable(t))
            {
                object c = memberwiseClone.Invoke(v, null);
                copies[v] = c;
                FixFields(c, t, map, copies);
                return c;
            }
            // A value of any other reference type, such as a Dictionary or HashSet, stays shared
            // between the original and the copy; Unity does not serialize such fields, so its
            // clone does not receive the original's instance.
            return v;
        }

        /// <summary>A [Serializable] class of the game (not an engine object, not a framework type).</summary>
        static bool IsPlainSerializable(Type t) =>
            t.IsClass && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Cloner).Assembly
            && !(t.Namespace ?? "").StartsWith("System");
    }
}
