// Stands in for the Unity engine: GameObject (components, tag, layer, active state, messages, finding).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool self = true, assetRoot, keepOnLoad;
        /// <summary>
        /// Any string is stored here, even a tag that is not defined, whereas Unity throws when an
        /// undefined tag is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            this.components.Add(tr);
            EngineHost.Register(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        internal bool IsAsset { get { return tr.root.gameObject.assetRoot; } }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            EngineHost.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (t == typeof(RectTransform) || t == typeof(Transform))
            {
                if (t == typeof(RectTransform) && !(tr is RectTransform)) tr.ReplaceWithRect();
                return tr;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            EngineHost.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            Collect(this, res, includeInactive);
            return res.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> res, bool all)
        {
            if (!all && !g.activeInHierarchy) return;
            res.AddRange(g.components.OfType<T>());
            foreach (var ch in g.tr.children) Collect(ch.gameObject, res, all);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool any = false;
            var args = value == null ? null : new[] { value };
            if (activeInHierarchy && !destroyed)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && Messages.Pick(c, methodName, args) != null)
                    {
                        any = true;
                        Messages.Call(c, methodName, args);
                    }
            if (!any)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static IEnumerable<GameObject> Active() { return EngineHost.SceneObjects().Where(g => g.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined just matches nothing and gives null in this stub, unlike
        /// Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(g => g.tag == tag).ToArray(); }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            // Unlike Unity, no MeshRenderer is added, and Plane and Quad both get a box collider
            // and a 1-by-1 bound in x and z; Unity gives them a MeshCollider, makes Plane 10 by 10
            // and lays Quad in the x-y plane.
            g.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, type == PrimitiveType.Quad || type == PrimitiveType.Plane ? new Vector3(1, 0, 1) : Vector3.one) };
            if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>().radius = 0.5f;
            else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) g.AddComponent<CapsuleCollider>();
            else g.AddComponent<BoxCollider>();
            return g;
        }
    }

    /// <summary>
    /// Unity's Cube, value 3, has no member here.
    /// </summary>
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Plane = 4, Quad = 5 }
}
