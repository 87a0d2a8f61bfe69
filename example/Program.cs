// The host's part of the game on the engine stand-in in stubs/: registers the levels (Levels.cs), loads
// level 0, then reads one command a line from standard input until it ends (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Invariant culture makes float.Parse read "0.5" and printed numbers use a dot, whatever
		// the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Register();
		// Load(0) calls the builder at Engine.Levels[0]; if that list is empty it throws, and
		// since this call is outside Run's catch, the program ends.
		Engine.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		// A null separator splits on any whitespace, and removing empty entries turns a blank line
		// into no words, which falls to the empty case.
		string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Missing words (IndexOutOfRangeException), bad numbers and script errors are all caught
		// below, so a bad line only prints a message.
		try {
			switch (a.Length == 0 ? "" : a[0]) {
			case "":
				break;
			case "frames":
				for (int i = int.Parse(a[1]); i > 0; i--)
					Engine.Step();
				break;
			case "key":
				// Step clears keysDown at the end of each frame, so the key counts as pressed
				// during the next frame only.
				Input.keysDown.Add(Enum.Parse<KeyCode>(a[1]));
				break;
			case "axis":
				if (a[1] != "Horizontal" && a[1] != "Vertical")
					throw new ArgumentException("no axis " + a[1]);
				Input.axes[a[1]] = float.Parse(a[2]);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]));
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(a[1]), position = new Vector2(float.Parse(a[2]), float.Parse(a[3])) } };
				break;
			case "click":
				// Only an active object is accepted; OnMouseDown reaches it during the next Step.
				Engine.Click(Find(a[1], true));
				break;
			case "call":
				// Words after the method name become its arguments by position: too few throws,
				// and extra ones are ignored.
				Call(Find(a[1], false), a[2], a.Skip(3).ToArray());
				break;
			case "level":
				// This only marks the level as pending; the next Step loads it after its updates.
				Application.LoadLevel(int.Parse(a[1]));
				break;
			case "show":
				if (a.Length == 1)
					Console.WriteLine("time " + Time.time + ", timeScale " + Time.timeScale + ", gravity " + Physics.gravity + ", volume " + AudioListener.volume);
				else
					Show(Find(a[1], false));
				break;
			default:
				throw new ArgumentException("no command " + a[0]);
			}
		} catch (Exception e) {
			// MethodInfo.Invoke wraps a script's exception in TargetInvocationException, so the
			// inner one carries the script's message.
			Console.WriteLine("? " + line + ": " + (e is TargetInvocationException ? e.InnerException : e).Message);
		}
	}

	// The first object of that name in the scene, an active one first.
	public static GameObject Find(string name, bool activeOnly)
	{
		// If an inactive Ball is listed before an active Ball, the active one is returned; an
		// inactive match is used only when activeOnly is false.
		return Engine.Scene.Find(g => g.name == name && g.activeInHierarchy)
			?? (activeOnly ? null : Engine.Scene.Find(g => g.name == name))
			?? throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + name);
	}

	// Calls the method on each of the object's components that has it, as a UI button's OnClick does.
	static void Call(GameObject obj, string method, string[] args)
	{
		bool found = false;
		foreach (Component c in obj.GetComponents<Component>()) {
			// GetMethod throws AmbiguousMatchException for an overloaded name, and Run reports it
			// like any other error.
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			if (m == null)
				continue;
			found = true;
			// A static method gets a null target; a method found on several components runs once
			// for each, in component order.
			m.Invoke(m.IsStatic ? null : c, m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray());
		}
		if (!found)
			throw new ArgumentException("no method " + method);
	}

	// A number, or an object by name: a component of a scene object, or a clip, sprite or texture.
	static object Argument(string text, Type type)
	{
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		GameObject obj = Engine.Scene.Find(g => g.name == text);
		// A scene object of that name is used only if it has a component of the parameter type;
		// otherwise the assets are searched, and First throws when nothing matches.
		return (object)obj?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? Levels.Assets.First(o => o.name == text && type.IsInstanceOfType(o));
	}

	static void Show(GameObject obj)
	{
		Console.WriteLine(obj.name + (obj.activeInHierarchy ? " active" : " inactive") + " at " + obj.transform.position);
		Renderer r = obj.renderer;
		Material m = r?.sharedMaterials.FirstOrDefault();
		if (r != null)
			Console.WriteLine("  renderer " + (r.enabled ? "on" : "off") + (m == null ? "" : ", " + m.name + " " + m.color + ", texture " + Text(m.mainTexture) + ", offset " + m.mainTextureOffset.x.ToString("F3") + " " + m.mainTextureOffset.y.ToString("F3"))
				+ (r is SpriteRenderer ? ", sprite " + Text(((SpriteRenderer)r).sprite) : ""));
		foreach (Component c in obj.GetComponents<Component>())
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => f.Name + " " + Text(f.GetValue(c)))));
	}

	static string Text(object value)
	{
		if (value is string || value is null)
			return value == null ? "null" : "\"" + value + "\"";
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value).name;
		// A string is also IEnumerable, so strings are handled above; other collections print
		// recursively, e.g. a float array of 1 and 2 gives [1, 2].
		return value is IEnumerable ? "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]" : value.ToString();
	}
}
