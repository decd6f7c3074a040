// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): not the engine, only what the game's scripts call, run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static int nextId;
        readonly int id = ++nextId;

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return id; }

        /// <summary>
        /// Unity's ToString gives the name followed by the type in brackets, such as "Player
        /// (UnityEngine.GameObject)"; this stub gives only the name.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Destroyed at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj)
        {
            // Destroying a Component here queues its whole GameObject for removal. Unity removes
            // only that component and leaves the object and its other components in place.
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (!IsNull(go)) EngineHost.toDestroy.Add(go);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            // This marks the root of whatever hierarchy the object sits in. Unity applies
            // DontDestroyOnLoad only to root objects and warns when it is given a child.
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>Copies the object with its children and scripts; references inside the copy
        /// point at the copies, as in Unity.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (Object copy in map.Values)
                if (copy is Component component) Remap(component, map);
            clone.name = source.name + "(Clone)";
            clone.AwakeTree();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            foreach (Component component in source.components)
            {
                Component copy = component is Transform ? go.transform : (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = go;
                if (!(component is Transform)) go.components.Add(copy);
                foreach (FieldInfo field in Serialized(component.GetType()))
                    field.SetValue(copy, field.GetValue(component));
                map[component] = copy;
            }
            go.transform.parentTransform = parent;
            if ((object)parent != null) parent.children.Add(go.transform);
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Serialized(copy.GetType()))
            {
                object value = field.GetValue(copy);
                if (value is Object o && map.TryGetValue(o, out Object mapped))
                    field.SetValue(copy, mapped);
                else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    var copied = (Array)array.Clone();
                    for (int i = 0; i < copied.Length; i++)
                        if (copied.GetValue(i) is Object item && map.TryGetValue(item, out Object mappedItem))
                            copied.SetValue(mappedItem, i);
                    field.SetValue(copy, copied);
                }
            }
        }

        /// <summary>The fields Unity serializes, and so copies: public ones and [SerializeField] ones.</summary>
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        yield return field;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        /// <summary>
        /// This is a plain string comparison, so a tag that was never defined just returns false.
        /// Unity reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Activating the object only runs Awake on scripts that have not woken yet, and
            // deactivating it only stops coroutines. Unlike Unity, no OnEnable or OnDisable
            // message is sent either way.
            if (value) AwakeTree();
            else
                foreach (GameObject go in Tree())
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree())
                    yield return go;
        }

        internal void AwakeTree()
        {
            if (EngineHost.loading || !InScene || !activeInHierarchy) return;
            foreach (GameObject go in Tree())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb) mb.DoAwake();
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && !EngineHost.loading && InScene && activeInHierarchy) mb.DoAwake();
            return c;
        }

        /// <summary>Calls the named method on the object's scripts; with none, logs as Unity does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                    received |= mb.Call(methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal void SendMessageQuietly(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// Setting this only stores the flag. It sends no OnEnable or OnDisable, which Unity does
        /// when a script is enabled or disabled.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();
        internal readonly List<Invocation> invokes = new List<Invocation>();

        internal class Routine
        {
            public IEnumerator body;
            public string name;
            public double until;
            public bool frame;
            public long frameNo;
        }

        internal class Invocation
        {
            public string method;
            public double at, repeat;
        }

        public static void print(object message) { Debug.Log(message); }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls a message on this script; an exception is logged, as Unity's console does.</summary>
        internal bool Call(string name, object arg = null)
        {
            MethodInfo method = Find(GetType(), name);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                EngineHost.LogException(e.InnerException);
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = Find(GetType(), methodName);
            // A name with no matching method makes this throw a NullReferenceException. Unity
            // instead logs that the coroutine couldn't be started.
            var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            var r = new Routine { body = routine, name = methodName };
            routines.Add(r);
            Step(r);
            // The returned handle has no link to the routine. Unlike in Unity, it cannot be passed
            // to StopCoroutine, and yielding it does not wait for that routine to finish.
            return new Coroutine();
        }

        public void StopCoroutine(IEnumerator routine) { routines.RemoveAll(r => r.body == routine); }

        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

        public void StopAllCoroutines() { routines.Clear(); }

        // Runs the routine to its next yield, and notes when it may go on.
        void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { EngineHost.LogException(e); more = false; }
            if (!more || destroyed) { routines.Remove(r); return; }
            // Any yielded value other than WaitForSeconds, including null or a nested Coroutine,
            // waits exactly one frame. Unity waits until a yielded Coroutine has finished.
            r.frame = !(r.body.Current is WaitForSeconds);
            r.frameNo = EngineHost.frameCount;
            r.until = r.frame ? 0 : Time.scaledTime + ((WaitForSeconds)r.body.Current).seconds;
        }

        internal void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && (r.frame ? EngineHost.frameCount > r.frameNo : Time.scaledTime >= r.until - 1e-6))
                    Step(r);
        }

        public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, at = Time.scaledTime + time, repeat = -1 }); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { method = methodName, at = Time.scaledTime + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }

        internal void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.scaledTime < i.at - 1e-6) continue;
                if (i.repeat > 0) i.at += i.repeat;
                else invokes.Remove(i);
                Call(i.method);
            }
        }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
