// Stand-in for the Unity engine's object model: objects, game objects, components, transforms and copying (no rendering)
// A GameObject starts with a plain Transform; AddComponent<RectTransform>() swaps it for a RectTransform
// (same parent, children, sibling place and local values), as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    public class Object
    {
        [NonSerialized] string m_Name = "";
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override string ToString() => name;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object x, Object y)
        {
            if (x is null) return y is null || y.destroyed;
            if (y is null) return x.destroyed;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, position, rotation);

        public static void Destroy(Object obj) { if (obj != null) EngineLoop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) => EngineLoop.Kill(obj);
        /// <summary>
        /// This stub walks up from any object and marks its root as kept. Unity accepts only a root
        /// object, or a component on one, and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keep = true;
        }

        // ---- copying (Instantiate) ----
        static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // Here, objects that are neither game objects nor components get a shallow
            // MemberwiseClone, so reference fields such as lists stay shared. Unity copies their
            // serialized data instead.
            if (src is null) return (Object)original.MemberwiseClone();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var comps = new List<Component>();
            var root = CopyTree(src, null, map, comps);
            root.name = src.name + "(Clone)";
            foreach (var c in comps) CopyFields(c, map[c], c.GetType(), map);
            if (parent != null) { root.transform.m_Parent = parent; parent.children.Add(root.transform); }
            else EngineLoop.roots.Add(root.transform);
            if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
            EngineLoop.AwakeTree(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> comps)
        {
            var g = new GameObject(s.name, false) { tag = s.tag };
            g.m_Active = s.activeSelf;
            map[s] = g;
            foreach (var c in s.components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
                comps.Add(c);
            }
            g.transform.m_Parent = parent;
            parent?.children.Add(g.transform);
            foreach (var ch in s.transform.children) CopyTree(ch.gameObject, g.transform, map, comps);
            return g;
        }

        internal static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        // Serialized List<T> fields left null become empty lists (as the engine's serializer does).
        internal static void FillLists(object o)
        {
            foreach (var f in Fields(o.GetType()))
                if (IsList(f.FieldType) && f.GetValue(o) == null) f.SetValue(o, Activator.CreateInstance(f.FieldType));
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            foreach (var f in Fields(type))
            {
                var v = MapValue(f.GetValue(from), map);
                if (v == null && IsList(f.FieldType)) v = Activator.CreateInstance(f.FieldType);
                f.SetValue(to, v);
            }
        }

        static object MapValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                // Here, delegates and unrecognised reference types are passed through as they are,
                // so the copy shares them. Unity does not serialize such fields, so its copy
                // leaves them at the values a fresh instance has.
                case string _: case Delegate _: return v;
                case UnityEventBase e: return e.CopyFor(map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(MapValue(a.GetValue(i), map), i);
                    return arr;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) list.Add(MapValue(x, map));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, t, map);
                return n;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keep, m_Active = true;

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// This stub accepts any string as a tag. Unity throws when a tag is set that is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name = "New Game Object") : this(name, true) { }
        internal GameObject(string name, bool sceneRoot)
        {
            this.name = name;
            EngineLoop.objects.Add(this);
            if (!sceneRoot) return;
            Attach(new Transform());
            EngineLoop.roots.Add(transform);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
            EngineLoop.components.Add(c);
            if (c is Transform t) transform = t;
        }

        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !destroyed && m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            if (value) EngineLoop.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren(typeof(T)) is T t ? t : default;
        // Self first, then depth-first pre-order; only active objects are searched.
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in transform.children)
            {
                c = ch.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (var ch in g.transform.children) Collect(ch.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return type == transform.GetType() ? transform : transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
            var c = (Component)Activator.CreateInstance(type, true);
            FillLists(c);
            Attach(c);
            (c as MonoBehaviour)?.TryAwake();
            return c;
        }

        // Calls the named parameterless method (any access level) on every component that has it.
        public void SendMessage(string methodName)
        {
            // Here, nothing happens when no component has the method, whereas Unity's default
            // options log an error for a message with no receiver. Unity also does not send
            // messages to inactive objects, which this stub does not check.
            foreach (var c in components.ToArray())
            {
                var m = EngineLoop.Find(c.GetType(), methodName);
                if (m == null || c.destroyed) continue;
                try { m.Invoke(c, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        internal void TryAwake()
        {
            if (awoken || destroyed || EngineLoop.holdAwake || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
        }

        // Runs a lifecycle method found by reflection; an exception is logged and play goes on, as in the engine.
        internal object Call(string method)
        {
            var m = EngineLoop.Find(GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(this, null); }
            catch (TargetInvocationException e) { EngineLoop.LogException(e.InnerException); return null; }
        }
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Quaternion m_Rotation = Quaternion.identity;
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            // Here, worldPositionStays keeps only the world position. Unity also keeps world
            // rotation and scale by adjusting the local values.
            var world = position;
            Detach();
            m_Parent = p;
            if (p != null) p.children.Add(this); else EngineLoop.roots.Add(this);
            if (worldPositionStays) position = world;
            EngineLoop.AwakeTree(gameObject);
        }
        internal void Detach()
        {
            if (m_Parent is null) EngineLoop.roots.Remove(this); else m_Parent.children.Remove(this);
            m_Parent = null;
        }

        internal Transform ReplaceWith(Transform n)
        {
            n.m_LocalPosition = m_LocalPosition; n.m_LocalScale = m_LocalScale; n.m_Rotation = m_Rotation;
            n.m_Parent = m_Parent; n.children = children;
            var siblings = m_Parent is null ? EngineLoop.roots : m_Parent.children;
            siblings[siblings.IndexOf(this)] = n;
            foreach (var ch in children) ch.m_Parent = n;
            var g = gameObject;
            g.components.Remove(this);
            destroyed = true;
            g.Attach(n);
            g.components.Remove(n);
            g.components.Insert(0, n);
            return n;
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        // Translation only: position = parent.position + localPosition.
        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent is null ? value : value - m_Parent.position;
        }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Quaternion rotation { get => m_Rotation; set => m_Rotation = value; }
        /// <summary>
        /// rotation and localEulerAngles share one stored set of angles, so a parent's rotation
        /// never affects a child's, unlike Unity. The angles also come back as given: -90 stays
        /// -90, where Unity reports 270.
        /// </summary>
        public Vector3 localEulerAngles { get => m_Rotation.eulerAngles; set => m_Rotation = Quaternion.Euler(value.x, value.y, value.z); }
        /// <summary>
        /// Here, an index out of range throws ArgumentOutOfRangeException from the list. Unity
        /// throws a UnityException instead.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public Transform root { get { var t = this; while (!(t.m_Parent is null)) t = t.m_Parent; return t; } }
    }

    public class RectTransform : Transform { }
}
