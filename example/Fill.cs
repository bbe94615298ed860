// The example's builder helpers: make objects and fill a component's unset public references with fresh children.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Fill
{
	/// <summary>A new object under parent; under a RectTransform (or with ui) it gets a RectTransform.</summary>
	public static GameObject Obj(string name, Transform parent = null, bool ui = false, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = ui || parent is RectTransform ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	public static RectTransform Rect(string name, Transform parent) { return (RectTransform)Obj(name, parent, true).transform; }

	public static CanvasGroup Group(string name, Transform parent, float alpha)
	{
		var g = Obj(name, parent, true).AddComponent<CanvasGroup>();
		g.alpha = alpha;
		return g;
	}

	/// <summary>A child "Label" with a Text, the first child of c's object.</summary>
	public static Text Label(Component c, string text = "")
	{
		var t = Obj("Label", c.transform, true).AddComponent<Text>();
		t.transform.SetAsFirstSibling();
		t.text = text;
		return t;
	}

	public static void Pulse(params Component[] cs) { foreach (var c in cs) c.gameObject.AddComponent<pulsetween>(); }

	public static void Move(Transform to, params Component[] cs) { foreach (var c in cs) c.transform.SetParent(to, false); }

	public static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	static readonly Type[] assets = { typeof(Sprite), typeof(AudioClip), typeof(AnimationClip), typeof(GUISkin) };

	static bool Fillable(Type t)
	{
		return t == typeof(GameObject) || assets.Contains(t) || typeof(Component).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine");
	}

	static object Make(Type t, string name, Transform under)
	{
		if (assets.Contains(t)) { var a = (UnityEngine.Object)Activator.CreateInstance(t); a.name = name; return a; }
		bool ui = t == typeof(RectTransform) || t == typeof(CanvasGroup) || t.Namespace == "UnityEngine.UI";
		GameObject go = Obj(name, under, ui);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
		return go.AddComponent(t);
	}

	/// <summary>
	/// Fills every unset public engine reference of c (GameObject, UI and other components, placeholder art) with a
	/// fresh child named after the field. lens gives array lengths as "field:n ..." (others get empty arrays);
	/// where picks a field's parent by name (null: c's object).
	/// </summary>
	public static T Refs<T>(T c, string lens = "", Func<string, Transform> where = null) where T : Component
	{
		var len = lens.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(':')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.IsDefined(typeof(HideInInspector), true)) continue;
			Transform under = (where == null ? null : where(f.Name)) ?? c.transform;
			Type t = f.FieldType;
			if (t.IsArray && Fillable(t.GetElementType()))
			{
				var old = (Array)f.GetValue(c);
				if (old != null && old.Length > 0) continue;
				int n = len.TryGetValue(f.Name, out int k) ? k : 0;
				Array a = Array.CreateInstance(t.GetElementType(), n);
				for (int i = 0; i < n; i++) a.SetValue(Make(t.GetElementType(), f.Name + i, under), i);
				f.SetValue(c, a);
			}
			else if (Fillable(t) && f.GetValue(c) == null)
				f.SetValue(c, Make(t, f.Name, under));
		}
		return c;
	}

	/// <summary>Sets a field or property by name (for Inspector data of classes written elsewhere).</summary>
	public static void Set(object o, string member, object value)
	{
		var t = o.GetType();
		var f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (f != null) f.SetValue(o, value); else t.GetProperty(member).SetValue(o, value);
	}
}
