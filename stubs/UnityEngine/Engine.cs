// Stand-in of the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour) and of its frame loop: only what the app's scripts call, written from their calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public string name
        {
            get { return this is Component c ? c.gameObject.name : mName; }
            set { if (this is Component c) c.gameObject.name = value; else mName = value; }
        }

        public static void Destroy(Object obj)
        {
            if (obj) Scene.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) Scene.DestroyNow(obj);
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which keeps the target alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override string ToString() { return name; }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property in this stub: setting it calls neither OnEnable nor OnDisable, unlike
        /// Unity, which calls them when the value changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Scene.coroutines.Add(co);
            Scene.Step(co);
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            Scene.invokes.Add(new Scene.Invocation { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Scene.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        readonly Transform mTransform;

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform { go = this };
            components.Add(mTransform);
            Scene.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.parentValue)
                    if (!t.go.activeSelfValue) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            bool after = activeInHierarchy;
            if (before != after) Scene.ActivationChanged(this, after);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            // Where Unity returns null for a missing component, this stub adds one when the type
            // is a concrete component from this assembly.
            Type type = typeof(T);
            if (type.Assembly == typeof(Component).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return (T)(object)AddComponent(type);
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Scene.behaviours.Add(mb);
                if (activeInHierarchy) Scene.Wake(mb);
            }
            return c;
        }

        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>Calls the named method on every script of this object, as Unity's SendMessage does.</summary>
        internal void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is ignored silently here, whereas Unity's SendMessage
            // logs an error by default.
            foreach (var b in Behaviours()) Scene.Call(b, methodName, value);
        }
    }

    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Adds only the parent's world position, without the parent's rotation or scale,
            // whereas Unity applies the parent's whole transform.
            get { return parentValue == null ? localPosition : Vector3.Add(parentValue.position, localPosition, 1); }
            set { localPosition = parentValue == null ? value : Vector3.Add(value, parentValue.position, -1); }
        }

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                bool before = go.activeInHierarchy;
                if (parentValue != null) parentValue.children.Remove(this);
                parentValue = value;
                if (value != null) value.children.Add(this);
                bool after = go.activeInHierarchy;
                if (before != after) Scene.ActivationChanged(go, after);
            }
        }

        public int childCount { get { return children.Count; } }

        /// <summary>The child of that name; as the scene would hold it, an empty one is made when missing.</summary>
        public Transform FindChild(string name)
        {
            // Unity returns null for a missing child; this stub instead creates an active, empty
            // child of that name under this transform.
            foreach (var c in children)
                if (c.go.name == name) return c;
            var child = new GameObject(name).transform;
            child.parent = this;
            return child;
        }

        /// <summary>
        /// For an index past the end, Unity throws; this stub appends empty, unnamed children until
        /// the index exists.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject("").transform.parent = this;
            return children[index];
        }
    }

    /// <summary>The scene and its frame loop: what Unity's player does between the scripts' calls.</summary>
    internal static class Scene
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<WWW> requests = new List<WWW>();
        internal static bool escapePressed;
        internal static string guiPressed;

        internal static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent == null && !o.destroyed).ToList(); }
        }

        internal static void Call(MonoBehaviour b, string method, object arg = null)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != method) continue;
                    var ps = m.GetParameters();
                    object[] args;
                    if (ps.Length == 0) args = new object[0];
                    else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
                    else continue;
                    try { m.Invoke(b, args); }
                    catch (TargetInvocationException e) { Report(e.InnerException); }
                    return;
                }
            }
        }

        /// <summary>Whether the script has the method; with a parameter type, one taking that single parameter.</summary>
        internal static bool HasMethod(MonoBehaviour b, string method, Type parameter = null)
        {
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Any(m => m.Name == method && (parameter == null || m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == parameter)))
                    return true;
            return false;
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine("exception: " + e);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToList())
                foreach (var d in Subtree(c.go)) yield return d;
        }

        /// <summary>Awake/OnEnable or OnDisable for the object and its children that are active themselves.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (var b in go.Behaviours())
            {
                if (active) Wake(b);
                else
                {
                    coroutines.RemoveAll(c => c.owner == b);
                    if (b.enabled && b.awoken) Call(b, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToList())
                if (child.go.activeSelfValue && !child.go.destroyed) ActivationChanged(child.go, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (var o in Subtree(go).ToList())
                {
                    o.destroyed = true;
                    foreach (var c in o.components) Forget(c);
                    objects.Remove(o);
                }
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.enabled && b.awoken && c.go.activeInHierarchy) Call(b, "OnDisable");
                Forget(c);
                c.go.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                behaviours.Remove(b);
                coroutines.RemoveAll(x => x.owner == b);
                invokes.RemoveAll(x => x.owner == b);
            }
        }

        /// <summary>Runs a coroutine up to its next yield.</summary>
        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            try
            {
                if (co.routine.MoveNext())
                {
                    object y = co.routine.Current;
                    co.waitFor = y is WaitForSeconds w ? Time.time + w.seconds : y;
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case float due: return Time.time >= due - 1e-4f;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        /// <summary>One frame: Start, Update, coroutines, invokes, LateUpdate, OnGUI, then the deferred destroys.</summary>
        internal static void Frame()
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.destroyed || !b.enabled || !b.go.activeInHierarchy || b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            RunAll("Update");
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && Ready(co)) Step(co);
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.time < inv.due - 1e-4f) continue;
                invokes.Remove(inv);
                if (!inv.owner.destroyed) Call(inv.owner, inv.method);
            }
            RunAll("LateUpdate");
            RunAll("OnGUI");
            guiPressed = null;
            escapePressed = false;
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            // The frame clock advances a fixed 1/30 s per frame, however long the frame took,
            // whereas Unity's time follows real elapsed time.
            Time.frameTime += 1f / 30f;
        }

        static void RunAll(string method)
        {
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.enabled && b.go.activeInHierarchy && b.started) Call(b, method);
        }

        /// <summary>Waits for the requests in flight, as the player does before each frame.</summary>
        internal static void WaitForRequests()
        {
            foreach (var r in requests.ToList()) r.Wait();
            requests.Clear();
        }

        /// <summary>Sends a message to every script, as Unity does for application events.</summary>
        internal static void Broadcast(string method, object arg = null)
        {
            foreach (var b in behaviours.ToList()) if (!b.destroyed) Call(b, method, arg);
        }

        /// <summary>A copy of the hierarchy with its scripts; references inside it point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = CopyTree(original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            foreach (var go in Subtree(copy).ToList())
                if (go.activeInHierarchy) foreach (var b in go.Behaviours()) Wake(b);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) { go.transform.parentValue = parent; parent.children.Add(go.transform); }
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.go = go;
                go.components.Add(n);
                if (n is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = n;
            }
            foreach (var child in src.transform.children.ToList()) CopyTree(child.go, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            ((Behaviour)dst).enabled = src is Behaviour sb ? sb.enabled : true;
            bool own = src.GetType().Assembly == typeof(Component).Assembly;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!own && !f.IsPublic) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is EventDelegate ed) return ed.Remapped(map);
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
