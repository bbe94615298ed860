// The example's commands: one typed line does what a player (or the engine) would do, runs the frames, and tells
// what a player would read: texts that changed or came into view, and the printed lines (logs, URLs, stand-ins).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Seconds of frames run after a tap, a key or an event, so its tweens and short delays play out.</summary>
	public const float Settle = 0.5f;
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
	const BindingFlags Tappable = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
	/// <summary>What only a paid purchase or the game's own code reaches: the grants and the purse.</summary>
	static readonly HashSet<string> Refused = new HashSet<string>
	{
		"InAppPurchases.UnlockProducts", "IAPUI.PurchaseCompleteGems", "MainMenuTalvorix.PurchesedSlot", "CharacterUI.UnlockABag",
		"TownUI.RemovedAds", "TownUI.BoughtEXPBoosterPack", "TownUI.BoughtEXPBoosterPackFirstTime",
		"InventorySystem.AddGold", "InventorySystem.AddGems", "InventorySystem.RemoveGold", "InventorySystem.RemoveGems",
	};
	/// <summary>The billing listener and the billing stand-in: none of their members is a player's tap.</summary>
	static readonly HashSet<string> RefusedTypes = new HashSet<string> { "PlayServicesBillingEventListener_HC", "GoogleIAB", "GoogleIABManager" };
	/// <summary>The main menu's taps on a save slot, refused while that slot's purchase cover is up.</summary>
	static readonly HashSet<string> SlotTaps = new HashSet<string> { "CharacterSelected", "RenameButtonPress", "CharacterDelete" };
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	static Dictionary<Component, string> shown = new Dictionary<Component, string>();
	static int printed;

	public static void Reset() { shown.Clear(); printed = 0; }

	public static string Execute(string line)
	{
		string[] p = (line ?? "").Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return "";
		try
		{
			switch (p[0])
			{
				case "wait": Need(p, 2, "wait <seconds>"); return Run(float.Parse(p[1], Inv));
				case "press": Need(p, 2, "press <button>"); EngineHost.PressButton(p[1]); return Run(Settle);
				case "axis":
					Need(p, 3, "axis <h> <v>");
					EngineHost.SetAxis("Horizontal", float.Parse(p[1], Inv));
					EngineHost.SetAxis("Vertical", float.Parse(p[2], Inv));
					return Run(Settle);
				case "swipe":
					// Pointer down at the first x, up at the second on the next frame, halfway up the screen.
					Need(p, 3, "swipe <from x> <to x>");
					EngineHost.SetMousePosition(new Vector3(float.Parse(p[1], Inv), Screen.height / 2, 0));
					EngineHost.PressMouseButton(0);
					EngineHost.Step();
					EngineHost.SetMousePosition(new Vector3(float.Parse(p[2], Inv), Screen.height / 2, 0));
					return Run(Settle);
				case "call": Need(p, 3, "call <object> <Component>.<Method> [arg]"); return Call(p);
				case "set": Need(p, 4, "set <object> <Component>.<member> <value>"); return SetMember(p);
				case "event":
					Need(p, 3, "event <object> <method> [arg]");
					GameObject g = Find(p[1]);
					if (g.GetComponents<Component>().Any(c => IsRefused(c.GetType(), p[2]))) return Refusal;
					var menu = g.GetComponent<MainMenuTalvorix>();
					if (menu != null && Covered(menu, p[2], p.Length > 3 ? p[3] : null) is string covered) return covered;
					if (p.Length > 3) g.SendMessage(p[2], int.TryParse(p[3], out int n) ? n : (object)p[3]); else g.SendMessage(p[2]);
					return Run(Settle);
				case "show": Need(p, 2, "show <object>"); return Show(Find(p[1]), 0);
				case "scene":
					return "scene " + Application.loadedLevel + ", time " + Time.time.ToString("0.0", Inv) + " s, timeScale " + Time.timeScale.ToString(Inv) + ": "
						+ string.Join(", ", EngineHost.SceneObjects().Where(o => o.transform.parent == null).Select(o => o.name)) + "\n";
				case "prefs":
					var kv = EngineHost.Prefs().ToDictionary(x => x.Key, x => x.Value);
					if (kv.Count == 0) return "(nothing saved)\n";
					return string.Concat(kv.Keys.Where(k => !k.EndsWith(".sig")).OrderBy(k => k, StringComparer.Ordinal)
						.Select(k => k + " = " + System.Convert.ToString(kv[k], Inv) + (kv.ContainsKey(k + ".sig") ? " (signed)" : "") + "\n"));
				case "quit": return "bye\n";
				default: return "unknown command: " + p[0] + " (wait, call, set, press, axis, swipe, event, show, scene, prefs, quit)\n";
			}
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			return "error: " + e.Message + "\n" + Run(0);
		}
	}

	const string Refusal = "refused: only a paid purchase or the game itself grants this\n";

	static bool IsRefused(Type type, string member)
	{
		return Chain(type).Any(t => Refused.Contains(t.Name + "." + member) || RefusedTypes.Contains(t.Name) && t.GetMembers(All).Any(m => m.Name == member));
	}

	/// <summary>The refusal of a tap on menu slot n (1 or 2) while its purchase cover PurchaseSlots[n-1] is up, else null.</summary>
	static string Covered(MainMenuTalvorix menu, string method, string arg)
	{
		if (!SlotTaps.Contains(method) || !int.TryParse(arg, out int n) || n < 1 || n > 2) return null;
		GameObject cover = menu.PurchaseSlots[n - 1];
		return cover != null && cover.activeSelf ? "refused: slot " + n + " is covered until it is bought\n" : null;
	}

	static void Need(string[] p, int n, string usage) { if (p.Length < n) throw new Exception("usage: " + usage); }

	/// <summary>The first live scene object with that name (a clone also answers to its prefab's name).</summary>
	static GameObject Find(string name)
	{
		var all = EngineHost.SceneObjects().ToList();
		return all.FirstOrDefault(o => o.name == name) ?? all.FirstOrDefault(o => o.name == name + "(Clone)") ?? throw new Exception("no object named " + name);
	}

	/// <summary>The component named comp (or deriving from it) on the object; a type name as object means its static members.</summary>
	static object Target(string obj, string comp, out Type type)
	{
		if (!EngineHost.SceneObjects().Any(o => o.name == obj || o.name == obj + "(Clone)") && obj == comp)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(comp)).FirstOrDefault(t => t != null) ?? throw new Exception("no type named " + comp);
			return null;
		}
		GameObject g = Find(obj);
		Component c = g.GetComponents<Component>().FirstOrDefault(x => Chain(x.GetType()).Any(t => t.Name == comp)) ?? throw new Exception(obj + " has no " + comp);
		type = c.GetType();
		return c;
	}

	static IEnumerable<Type> Chain(Type t) { for (; t != null; t = t.BaseType) yield return t; }

	static string Call(string[] p)
	{
		string[] cm = p[2].Split('.');
		if (cm.Length != 2) throw new Exception("write the method as <Component>.<Method>");
		if (RefusedTypes.Contains(cm[0])) return Refusal;
		object target = Target(p[1], cm[0], out Type type);
		if (IsRefused(type, cm[1])) return Refusal;
		if (target is MainMenuTalvorix menu && Covered(menu, cm[1], p.Length > 3 ? p[3] : null) is string covered) return covered;
		int argc = p.Length > 3 ? 1 : 0;
		// A button's event reaches public methods only, and no property or event accessor.
		MethodInfo m = Chain(type).SelectMany(t => t.GetMethods(Tappable)).FirstOrDefault(x => x.Name == cm[1] && !x.IsSpecialName && x.GetParameters().Length == argc)
			?? throw new Exception(cm[0] + " has no public method " + cm[1] + " with " + argc + " argument" + (argc == 1 ? "" : "s"));
		if (target == null && !m.IsStatic) throw new Exception("no object named " + p[1]);
		object r = m.Invoke(m.IsStatic ? null : target, argc == 0 ? null : new[] { Convert(p[3], m.GetParameters()[0].ParameterType) });
		if (r is IEnumerator e && target is MonoBehaviour mb) { mb.StartCoroutine(e); r = null; }
		return (r == null ? "" : "= " + Text(r) + "\n") + Run(Settle);
	}

	static string SetMember(string[] p)
	{
		string[] cm = p[2].Split('.');
		if (cm.Length != 2) throw new Exception("write the member as <Component>.<member>");
		object target = Target(p[1], cm[0], out Type type);
		// A player changes only what a UI control holds: a toggle, a slider, an input field.
		if (!(target is Selectable)) return "refused: set reaches only the values of UI controls (toggle, slider, input field)\n";
		FieldInfo f = Chain(type).Select(t => t.GetField(cm[1], Tappable & ~BindingFlags.Static)).FirstOrDefault(x => x != null);
		if (f != null) f.SetValue(target, Convert(p[3], f.FieldType));
		else
		{
			PropertyInfo pr = Chain(type).Select(t => t.GetProperty(cm[1], Tappable & ~BindingFlags.Static)).FirstOrDefault(x => x != null && x.GetSetMethod() != null)
				?? throw new Exception(cm[0] + " has no public member " + cm[1]);
			pr.SetValue(target, Convert(p[3], pr.PropertyType));
		}
		return Run(Settle);
	}

	static object Convert(string s, Type t)
	{
		if (t == typeof(string) || t == typeof(object)) return s;
		if (t.IsEnum) return Enum.Parse(t, s, true);
		if (t == typeof(DateTime)) return DateTime.Parse(s, Inv);
		if (t.IsArray)
		{
			string[] parts = s.Split(',');
			Array a = Array.CreateInstance(t.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++) a.SetValue(Convert(parts[i].Trim(), t.GetElementType()), i);
			return a;
		}
		return System.Convert.ChangeType(s, t, Inv);
	}

	static string Text(object o)
	{
		if (o is string s) return s;
		if (o is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
		return System.Convert.ToString(o, Inv);
	}

	// ---- what is on screen ----

	/// <summary>Runs the frames of that many seconds and tells what was printed and which texts changed or came into view
	/// (a text counts once it has shown the same value two frames running, so objects not started yet do not count).</summary>
	public static string Run(float seconds)
	{
		var last = new Dictionary<Component, string>();
		var order = new List<Component>();
		var prev = new Dictionary<Component, string>();
		for (int i = 0, frames = (int)Math.Round(seconds * 30); i < frames; i++)
		{
			EngineHost.Step();
			var now = new Dictionary<Component, string>();
			foreach (Component c in Readables())
			{
				string v = now[c] = Value(c);
				if (!prev.TryGetValue(c, out string pv) || pv != v) continue;
				if (!last.ContainsKey(c)) order.Add(c);
				last[c] = v;
			}
			prev = now;
		}
		var sb = new StringBuilder();
		for (; printed < EngineHost.Output.Count; printed++) sb.Append("log: ").Append(EngineHost.Output[printed]).Append('\n');
		foreach (Component c in order)
			if (last[c].Length > 0 && (!shown.TryGetValue(c, out string before) || before != last[c]))
				sb.Append(Name(c)).Append(": ").Append(last[c].Replace("\n", " / ")).Append('\n');
		var next = new Dictionary<Component, string>();
		foreach (var c in Readables())
			if (last.TryGetValue(c, out string v) || shown.TryGetValue(c, out v)) next[c] = v;
		shown = next;
		return sb.ToString();
	}

	static IEnumerable<Component> Readables()
	{
		foreach (GameObject g in EngineHost.SceneObjects())
		{
			if (!g.activeInHierarchy) continue;
			Component c = (Component)g.GetComponent<Text>() ?? g.GetComponent<InputField>();
			if (c != null && Visible(c)) yield return c;
		}
	}

	static string Value(Component c) { return c is Text t ? t.text ?? "" : ((InputField)c).text ?? ""; }

	/// <summary>Shown: enabled, opaque, not inside a faded-out canvas group, a zero-scaled panel or one parked off screen.</summary>
	static bool Visible(Component c)
	{
		if (c is Text t && (!t.enabled || t.color.a < 0.01f)) return false;
		for (Transform t2 = c.transform; t2 != null; t2 = t2.parent)
		{
			var g = t2.GetComponent<CanvasGroup>();
			if (Math.Abs(t2.localScale.x) < 0.001f || g != null && g.alpha < 0.01f) return false;
			// A panel parked a screen height away (closed shops and menus slide there) is off screen.
			if (t2 is RectTransform r && Math.Abs(r.anchoredPosition.y) >= 1000) return false;
		}
		return true;
	}

	static string Name(Component c)
	{
		string n = c.name == "Label" && c.transform.parent != null ? c.transform.parent.name : c.name;
		return n.Replace("(Clone)", "");
	}

	// ---- show ----

	static string Show(GameObject g, int depth)
	{
		var sb = new StringBuilder();
		string pad = new string(' ', depth * 2);
		Vector3 pos = g.transform.position;
		sb.Append(pad).Append(g.name).Append(g.activeSelf ? "" : " (inactive)").Append(" at (").Append(F(pos.x)).Append(", ").Append(F(pos.y)).Append(", ").Append(F(pos.z)).Append(")\n");
		foreach (Component c in g.GetComponents<Component>())
			if (!(c is Transform)) sb.Append(pad).Append("  - ").Append(Describe(c)).Append('\n');
		if (depth < 2)
			foreach (Transform ch in g.transform) sb.Append(Show(ch.gameObject, depth + 1));
		return sb.ToString();
	}

	static string F(float f) { return f.ToString("0.##", Inv); }

	static string Col(Color c) { return "(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }

	static string Describe(Component c)
	{
		switch (c)
		{
			case Text t: return "Text \"" + t.text + "\" color " + Col(t.color);
			case InputField i: return "InputField \"" + i.text + "\"";
			case Image i: return "Image color " + Col(i.color) + " sprite " + (i.sprite ? i.sprite.name : "none") + " fill " + F(i.fillAmount);
			case RawImage r: return "RawImage color " + Col(r.color);
			case Toggle t: return "Toggle isOn " + t.isOn;
			case Slider s: return "Slider value " + F(s.value);
			case Selectable s: return c.GetType().Name + " interactable " + s.interactable;
			case CanvasGroup g: return "CanvasGroup alpha " + F(g.alpha);
			case AudioSource a: return "AudioSource " + (a.isPlaying ? "playing " : "stopped ") + (a.clip ? a.clip.name : "") + " volume " + F(a.volume) + " time " + F(a.time);
			case Camera cam: return "Camera pixelRect " + cam.pixelRect;
			case ParticleSystem ps: return "ParticleSystem " + (ps.isPlaying ? "playing" : "stopped") + (ps.enableEmission ? "" : " (emission off)");
			case CharacterStats s: return Fields(c) + " HP=" + s.GetHP() + "/" + s.MaxHP + " MP=" + s.GetMP() + "/" + s.MaxMP;
			case EnemyCounter e: return "EnemyCounter killed " + e.GetTotalEnemiesKilled() + " of " + e.GetTotalEnemiesInLevel();
			case InventorySystem i: return "InventorySystem gold " + i.GetGold() + " gems " + i.GetGems() + " bag [" + string.Join(", ", i.GetInventoryList().Select(x => x.name)) + "]";
		}
		return string.IsNullOrEmpty(c.GetType().Namespace) ? Fields(c) : c.GetType().Name;
	}

	/// <summary>A game component's plain Inspector values.</summary>
	static string Fields(Component c)
	{
		var sb = new StringBuilder(c.GetType().Name);
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if ((f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) && !f.Name.StartsWith("BASE_") && !f.Name.StartsWith("show"))
				sb.Append(' ').Append(f.Name).Append('=').Append(System.Convert.ToString(f.GetValue(c), Inv));
		return sb.ToString();
	}
}
