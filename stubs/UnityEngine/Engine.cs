// Stands in for the Unity engine's runtime: the host API (EngineHost), the frame loop, scenes, coroutines, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
    public static class EngineHost
    {
        public static bool InternetReachable;
        public static bool EchoToConsole = true;
        public static readonly List<string> Output = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal class Pending { public Component owner; public string method; public float due, repeat; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>(), animEvents = new List<Pending>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly List<Component> pendingAwake = new List<Component>();
        internal static int live, building;
        static int pendingLevel = -1;
        static AsyncOperation pendingAsync;
        static double clock, unscaledClock;
        const float Eps = 1e-4f;

        // ---- host API ----
        public static void Reset()
        {
            live++;
            try
            {
                foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.par == null && !g.IsAsset) DestroyNow(g);
                foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                foreach (var o in resources.Values) if (!ReferenceEquals(o, null)) o.destroyed = true;
                objects.Clear(); scenes.Clear(); resources.Clear(); routines.Clear(); invokes.Clear(); animEvents.Clear();
                asyncOps.Clear(); doomed.Clear(); pendingAwake.Clear();
                pendingLevel = -1; pendingAsync = null;
                Physics.ignored.Clear(); Physics.touching.Clear();
                PlayerPrefs.Clear();
                clock = unscaledClock = 0;
                Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0; Time.timeScale = 1;
                Input.buttons.Clear(); Input.axes.Clear(); Input.mousePosition = Vector3.zero;
                InternetReachable = false;
                Application.loadedLevel = 0;
                GUI.skin = null;
            }
            finally { live--; }
            Output.Clear(); Exceptions.Clear();
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        public static GameObject CreatePrefab(string name) { return new GameObject(name) { assetRoot = true }; }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }
        public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(seconds / Time.frameLength - Eps)); }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void PressButton(string name) { Input.Get(name).queued = true; }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
        public static void PressMouseButton(int button) { PressButton("mouse" + button); }

        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToArray(); }
        public static IEnumerable<KeyValuePair<string, object>> Prefs() { return PlayerPrefs.All().ToArray(); }

        public static void Print(string line)
        {
            Output.Add(line);
            if (EchoToConsole) Console.WriteLine(line);
        }

        // ---- the frame ----
        public static void Step()
        {
            live++;
            try
            {
                Flush();
                float dt = Time.frameLength;
                unscaledClock += dt; Time.unscaledDeltaTime = dt; Time.unscaledTime = (float)unscaledClock;
                Time.deltaTime = dt * Time.timeScale; clock += Time.deltaTime; Time.time = (float)clock;
                Time.frameCount++;
                Input.NextFrame();
                foreach (var c in Live()) if (Alive(c) && !c.started) { c.started = true; Messages.Send(c, "Start"); }
                Broadcast("Update");
                // Physics.Simulate runs exactly once per Step, after Update. Unity steps physics
                // on its own fixed timestep before Update, possibly several times or not at all in
                // a frame.
                Physics.Simulate();
                RunPending(invokes, p => Messages.Call(p.owner, p.method, null));
                RunRoutines();
                RunPending(animEvents, p => { if (p.owner.IsOn && p.owner.gameObject.activeInHierarchy) p.owner.gameObject.SendMessage(p.method); });
                Broadcast("LateUpdate");
                Broadcast("OnGUI");
                EndOfFrame();
            }
            finally { live--; }
        }

        static bool Alive(Component c) { return !c.destroyed && !c.go.destroyed && c.awoken && c.IsOn && c.go.activeInHierarchy; }

        static List<Component> Live()
        {
            var list = new List<Component>();
            foreach (var g in objects) if (!g.destroyed && g.activeInHierarchy && !g.IsAsset) list.AddRange(g.components);
            return list;
        }

        static void Broadcast(string msg)
        {
            foreach (var c in Live()) if (Alive(c) && c.started && Messages.Has(c, msg)) Messages.Send(c, msg);
        }

        static void RunPending(List<Pending> list, Action<Pending> run)
        {
            foreach (var p in list.ToArray())
            {
                if (!list.Contains(p)) continue;
                if (!p.owner) { list.Remove(p); continue; }
                if (Time.time + Eps < p.due) continue;
                if (p.repeat > 0) p.due += p.repeat; else list.Remove(p);
                run(p);
            }
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.ToArray())
                if (Time.time + Eps >= d.due) { doomed.Remove(d); DestroyNow(d.obj); }
            foreach (var op in asyncOps.ToArray())
            {
                // Progress climbs a fixed 0.3 per EndOfFrame, capped at 0.9, whatever the scene
                // holds. Only one load becomes pendingLevel at a time. Unity's progress follows
                // real loading, though it likewise stops at 0.9 while allowSceneActivation is
                // false.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation && pendingLevel < 0) { asyncOps.Remove(op); pendingLevel = op.level; pendingAsync = op; }
            }
            if (pendingLevel >= 0)
            {
                int l = pendingLevel;
                pendingLevel = -1;
                LoadNow(l);
                if (pendingAsync != null) { pendingAsync.progress = 1f; pendingAsync.isDone = true; pendingAsync = null; }
            }
        }

        // ---- scenes ----
        internal static void RequestLevel(int index) { if (live == 0) LoadNow(index); else pendingLevel = index; }

        static void LoadNow(int index)
        {
            live++;
            try
            {
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && g.tr.par == null && !g.IsAsset && !g.keepOnLoad) DestroyNow(g);
                Application.loadedLevel = index;
                if (scenes.TryGetValue(index, out var build))
                {
                    building++;
                    try { build(); } catch (Exception e) { Fail(e); }
                    finally { building--; }
                }
                else Debug.LogError("Level " + index + " is not registered");
                Flush();
            }
            finally { live--; }
        }

        // ---- activation and messages ----
        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(Component c)
        {
            if (c.go.IsAsset) return;
            // Outside a frame (live is 0) or while a scene is being built, Awake and OnEnable wait
            // for the next Flush, which runs at the start of the next Step or at the end of
            // LoadNow. Unity runs Awake inside AddComponent when the object is active.
            if (live == 0 || building > 0) pendingAwake.Add(c);
            else if (c.go.activeInHierarchy) Wake(c);
        }

        static void Flush()
        {
            live++;
            try
            {
                var list = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (var c in list) if (!c.destroyed && !c.go.destroyed && !c.go.IsAsset && c.go.activeInHierarchy) Wake(c);
            }
            finally { live--; }
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
            }
            if (c.IsOn && !c.enableSent && !c.destroyed && c.go.activeInHierarchy)
            {
                c.enableSent = true;
                Messages.Send(c, "OnEnable");
            }
        }

        static IEnumerable<GameObject> Chain(GameObject g)
        {
            yield return g;
            foreach (var t in g.tr.children.ToArray()) if (t.gameObject.self) foreach (var x in Chain(t.gameObject)) yield return x;
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now == was || g.IsAsset) return;
            live++;
            try
            {
                foreach (var o in Chain(g).ToArray())
                    foreach (var c in o.components.ToArray())
                    {
                        if (c.destroyed) continue;
                        if (now)
                        {
                            if (!c.awoken && building > 0) pendingAwake.Add(c); else Wake(c);
                        }
                        else
                        {
                            routines.RemoveAll(r => r.owner == c);
                            if (c.enableSent) { c.enableSent = false; Messages.Send(c, "OnDisable"); }
                        }
                    }
            }
            finally { live--; }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.go.IsAsset || !b.go.activeInHierarchy) return;
            if (b.enabled && !b.enableSent) { b.enableSent = true; Messages.Send(b, "OnEnable"); }
            else if (!b.enabled && b.enableSent) { b.enableSent = false; Messages.Send(b, "OnDisable"); }
        }

        internal static void SendAll(GameObject g, string msg, object arg)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed && c.awoken) Messages.Send(c, msg, arg);
        }

        internal static void Fail(Exception e)
        {
            Exceptions.Add(e);
            var m = new System.Diagnostics.StackTrace(e, false).GetFrames().FirstOrDefault()?.GetMethod();
            Print("Exception: " + e.GetType().Name + ": " + e.Message + (m == null ? "" : " (in " + m.DeclaringType?.Name + "." + m.Name + ")"));
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, method = routine.GetType().Name };
            int lt = co.method.IndexOf('<'), gt = co.method.IndexOf('>');
            if (lt >= 0 && gt > lt) co.method = co.method.Substring(lt + 1, gt - lt - 1);
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.stack.Count == 0) { co.done = true; routines.Remove(co); return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; routines.Remove(co); return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.due = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return co.frame < Time.frameCount && Time.time + Eps >= co.due;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return co.frame < Time.frameCount;
            }
        }

        static void RunRoutines()
        {
            foreach (var co in routines.ToArray())
            {
                if (!routines.Contains(co)) continue;
                if (!co.owner || co.owner.go.destroyed) { routines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t)
        {
            if (!obj) return;
            // With no frame in progress (live is 0), a zero delay destroys the object right away.
            // This shortcut exists only in the stub: Unity always defers Destroy to the end of the
            // current frame's update, as the doomed list does here for calls made inside a frame.
            if (live == 0 && t <= 0) DestroyNow(obj);
            else doomed.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj || obj.dying) return;
            live++;
            try
            {
                if (obj is GameObject g)
                {
                    var all = new List<GameObject>();
                    Tree(g, all);
                    foreach (var o in all) { o.dying = true; foreach (var c in o.components) c.dying = true; }
                    foreach (var o in all) foreach (var c in o.components.ToArray()) if (c.enableSent) { c.enableSent = false; Messages.Send(c, "OnDisable"); }
                    foreach (var o in all) foreach (var c in o.components.ToArray()) if (c.awoken) Messages.Send(c, "OnDestroy");
                    if (g.tr.par != null) g.tr.par.children.RemoveAll(x => ReferenceEquals(x, g.tr));
                    foreach (var o in all)
                    {
                        o.destroyed = true;
                        foreach (var c in o.components) { c.destroyed = true; Forget(c); }
                    }
                    var gone = new HashSet<object>(all, ReferenceEqualityComparer.Instance);
                    objects.RemoveAll(gone.Contains);
                }
                else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
                else if (obj is Component c)
                {
                    c.dying = true;
                    if (c.enableSent) { c.enableSent = false; Messages.Send(c, "OnDisable"); }
                    if (c.awoken) Messages.Send(c, "OnDestroy");
                    c.destroyed = true;
                    c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                    Forget(c);
                }
                else obj.destroyed = true;
            }
            finally { live--; }
        }

        static void Tree(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var t in g.tr.children) Tree(t.gameObject, all);
        }

        static void Forget(Component c)
        {
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(p => p.owner == c);
            animEvents.RemoveAll(p => p.owner == c);
            pendingAwake.Remove(c);
        }

        // ---- instantiate ----
        internal static void WakeClone(GameObject root, List<Component> comps)
        {
            if (root.IsAsset) return;
            if (building > 0) { pendingAwake.AddRange(comps); return; }
            live++;
            try
            {
                foreach (var o in Chain(root).ToArray())
                    foreach (var c in o.components.ToArray())
                        if (!c.destroyed && o.activeInHierarchy) Wake(c);
            }
            finally { live--; }
        }
    }

    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var n = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, n, map);
                n.name = original.name + "(Clone)";
                return n;
            }
            var pairs = new List<(Component, Component)>();
            var root = CopyTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            root.tr.lp = pos ?? src.tr.position;
            root.tr.lr = rot ?? src.tr.rotation;
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            EngineHost.WakeClone(root, pairs.Select(p => p.Item2).ToList());
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = s.tr is RectTransform ? new GameObject(s.name, typeof(RectTransform)) : new GameObject(s.name);
            g.tag = s.tag; g.layer = s.layer; g.self = s.self;
            map[s] = g; map[s.tr] = g.tr;
            g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
            pairs.Add((s.tr, g.tr));
            if (parent != null) { g.tr.par = parent; parent.children.Add(g.tr); }
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var t in s.tr.children.ToArray()) if (!t.gameObject.destroyed) CopyTree(t.gameObject, g.tr, map, pairs);
            return g;
        }

        static bool StandIn(Type t) { return t.Assembly == Stubs; }

        static void CopyFields(object a, object b, Dictionary<object, object> map)
        {
            if (a is Behaviour ba) ((Behaviour)b).enabled = ba.enabled;
            // Fields of the stub's own classes are all copied, private state included. Game
            // classes get only the fields that pass Serialized. The walk stops at the base engine
            // types, so their bookkeeping, such as awoken or enableSent, starts fresh on the
            // clone.
            for (var t = a.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (StandIn(t) ? !f.IsLiteral : Serialized(f))
                        f.SetValue(b, Convert(f.GetValue(a), map, StandIn(t), 0));
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            // A private field marked only with HideInInspector counts as serialized here and is
            // copied on Instantiate. Unity does not serialize such a field, so a clone there keeps
            // the field's initial value.
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !f.IsDefined(typeof(HideInInspector), false)) return false;
            return Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && StandIn(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType()) && !Collection(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]) && !Collection(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static bool Collection(Type t) { return t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static object Convert(object v, Dictionary<object, object> map, bool standIn, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && StandIn(t)) return v;
            if (depth > 10) return null;
            if (v is Array arr)
            {
                var n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(Convert(arr.GetValue(i), map, standIn, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) n.Add(Convert(x, map, standIn, depth + 1));
                return n;
            }
            if (standIn && v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) n[e.Key] = Convert(e.Value, map, standIn, depth + 1);
                return n;
            }
            if (!standIn && !Serializable(t)) return v;
            if (typeof(Delegate).IsAssignableFrom(t) || t.Namespace != null && t.Namespace.StartsWith("System")) return v;
            var c = t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null
                ? (t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t))
                : Activator.CreateInstance(t, true);
            for (var b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                foreach (var f in b.GetFields(Fields))
                    if (!f.IsStatic && !f.IsLiteral && (standIn || Serialized(f) || t.IsValueType && !f.IsNotSerialized))
                        f.SetValue(c, Convert(f.GetValue(v), map, standIn, depth + 1));
            return c;
        }
    }
}
