// The host's input: turns a typed line into the click, trigger contact, drag, key press or frames that
// a player's action makes in Unity.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		if (w[0] == "frames")
		{
			for (int i = int.Parse(w[1]); i > 0; i--) EngineHost.Frame(0.02f);
			return;
		}
		if (w[0] == "key")
		{
			EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			return;
		}
		if (w[0] == "show")
		{
			GameObject root = Find(w.Length > 1 ? w[1] : "UI");
			if (root == null || !Shown(root)) Console.WriteLine(root == null ? "nothing is named " + w[1] : w[1] + " is not shown");
			else
			{
				Transform top = root.transform;
				while (top.parent != null) top = top.parent;
				Show(root, "", top.GetComponent<Canvas>() == null);
			}
			return;
		}
		bool click = w[0] != "enter" && w[0] != "exit" && w[0] != "drop";
		string name = click ? w[0] : w.Length > 1 ? w[1] : "";
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("nothing is named " + name);
			return;
		}
		if (w[0] == "drop")
		{
			GameObject panel = w.Length > 2 ? Find(w[2]) : null;
			if (panel == null || !Call(panel, "OnDrop", new PointerEventData { pointerDrag = go }))
				Console.WriteLine("nothing takes a drop there");
		}
		else if (!click)
		{
			GameObject player = Find("FPSController");
			if (w[0] == "enter") player.transform.position = go.transform.position;
			if (!EngineHost.Trigger(player, go, w[0] == "enter")) Console.WriteLine(name + " has no trigger");
		}
		else if (w.Length < 2 || !Call(go, w[1], w.Length > 2 ? w[2] : null) && !Field(go, w[1], w.Length > 2 ? w[2] : null))
			Console.WriteLine("no method or field " + (w.Length > 1 ? w[1] : "") + " on " + name);
	}

	// An active object by name (a "(Clone)" suffix may be left out) or by an "A/B" path; else an inactive one.
	public static GameObject Find(string path)
	{
		string[] p = path.Split('/');
		var found = EngineHost.Objects.Where(g => Matches(g.transform, p, p.Length - 1)).ToList();
		return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
	}

	static bool Matches(Transform t, string[] p, int i)
	{
		if (i < 0) return true;
		return t != null && (t.name == p[i] || t.name.Replace("(Clone)", "") == p[i]) && Matches(t.parent, p, i - 1);
	}

	// A click: the first public method of that name, on a component or the object itself, whose
	// parameter the argument converts to.
	static bool Call(GameObject go, string method, object arg)
	{
		foreach (object target in go.GetComponents<Component>().Cast<object>().Concat(new object[] { go }))
			foreach (MethodInfo m in target.GetType().GetMethods().Where(m => m.Name == method)
				.OrderBy(m => m.GetParameters().Any(p => p.ParameterType == typeof(string))))
			{
				ParameterInfo[] ps = m.GetParameters();
				object value = null;
				if (ps.Length != (arg == null ? 0 : 1) || (arg != null && !Convert(arg, ps[0].ParameterType, out value))) continue;
				try { m.Invoke(target, ps.Length == 0 ? null : new[] { value }); }
				catch (Exception e) { EngineHost.LogException(e, target.GetType().Name + "." + method); }
				EngineHost.EndOfAction();
				return true;
			}
		return false;
	}

	// The inspector's part: a public field of that name on a component is set to the argument, or printed.
	static bool Field(GameObject go, string name, string arg)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(name);
			object value = null;
			if (f == null || (arg != null && !Convert(arg, f.FieldType, out value))) continue;
			if (arg != null) f.SetValue(c, value);
			else Console.WriteLine(c.GetType().Name + "." + name + " = " + System.Convert.ToString(f.GetValue(c), CultureInfo.InvariantCulture));
			return true;
		}
		return false;
	}

	static bool Convert(object arg, Type type, out object value)
	{
		value = arg;
		if (type.IsInstanceOfType(arg)) return true;
		string s = arg as string;
		if (s == null) return false;
		try
		{
			if (type.IsEnum) value = Enum.Parse(type, s, true);
			else if (type == typeof(int) || type == typeof(float) || type == typeof(bool)) value = System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
			else return false;
			return true;
		}
		catch (Exception) { return false; }
	}

	// The screen: each shown object under root, with its text and its picture, or else where it is.
	static void Show(GameObject go, string indent, bool world)
	{
		Text text = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		Console.WriteLine(indent + go.name + (text != null && text.enabled ? " \"" + text.text.TrimEnd() + "\"" : "")
			+ (image != null && image.enabled && image.sprite != null ? " [" + image.sprite.name + "]" : "")
			+ (world ? " at " + go.transform.position : ""));
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (ShownHere(child)) Show(child, indent + "  ", world);
		}
	}

	// Shown: it and its parents are shown here.
	static bool Shown(GameObject go)
	{
		return ShownHere(go) && (go.transform.parent == null || Shown(go.transform.parent.gameObject));
	}

	// Shown here: active, not scaled to nothing, and not a disabled Canvas.
	static bool ShownHere(GameObject go)
	{
		Canvas canvas = go.GetComponent<Canvas>();
		return go.activeSelf && go.transform.localScale.x != 0 && (canvas == null || canvas.enabled);
	}
}
