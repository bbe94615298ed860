// Stands in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, yield instructions and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity warns when given an object that is not a root; this stub gives no warning and
            // marks the root of the object's hierarchy instead.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var res = new List<Object>();
            foreach (var go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) res.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) res.Add(c);
            }
            var arr = (Object[])Array.CreateInstance(type, res.Count);
            for (int i = 0; i < arr.Length; i++) arr[i] = res[i];
            return arr;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enableSent;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        /// <summary>
        /// An undefined tag simply compares false here, whereas Unity reports an error for a tag
        /// that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        internal virtual bool IsOn { get { return true; } }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (go != null && !destroyed) EngineHost.EnabledChanged(this);
            }
        }
        internal override bool IsOn { get { return on; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var r = Messages.Call(this, methodName, value == null ? null : new[] { value }) as IEnumerator;
            return r == null ? null : StartCoroutine(r);
        }
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(p => p.owner == this); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
        public bool IsInvoking() { return EngineHost.invokes.Any(p => p.owner == this); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float due;
        internal bool done;
    }
    public class AsyncOperation : YieldInstruction
    {
        internal int level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }


    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }

    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Methods of that name, most derived first; a derived method hides the base's with the same parameter count.
        internal static MethodInfo[] Find(Type t, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((t, name), out var found)) return found;
                var list = new List<MethodInfo>();
                for (var b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
                    foreach (var m in b.GetMethods(Flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(x => x.GetParameters().Length == m.GetParameters().Length))
                            list.Add(m);
                return cache[(t, name)] = list.ToArray();
            }
        }

        internal static MethodInfo Pick(Component c, string name, object[] args)
        {
            var ms = Find(c.GetType(), name);
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                if (args != null && ps.Length == 1 && (args[0] == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(args[0]))) return m;
            }
            foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
            return null;
        }

        internal static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

        // Calls the message; exceptions are logged and recorded, as the engine does. Returns what the method returned.
        internal static object Call(Component c, string name, object[] args)
        {
            var m = Pick(c, name, args);
            if (m == null) return null;
            return Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { EngineHost.Fail(e); return null; }
        }

        // A message as the engine sends it: Start may be a coroutine.
        internal static void Send(Component c, string name, object arg = null)
        {
            var r = Call(c, name, arg == null ? null : new[] { arg });
            if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
        }
    }
}
