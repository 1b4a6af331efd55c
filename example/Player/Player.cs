// The console player: it does the host's part for the game's scripts (builds a scene's objects,
// runs frames, passes on the user's taps and the physics and animation events).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line from standard input and prints what each command did.
/// </summary>
public static class Player
{
	/// <summary>Builds the named scene; any scene but Home has the pet screen made first (one frame
	/// of it), so that a pet is chosen.</summary>
	public static void Start(string scene = "Home")
	{
		// Scenes.Build is handed to the engine before any scene is loaded.
		Engine.SceneBuilder = Scenes.Build;
		if (scene != "Home")
		{
			Engine.Load("Home");
			Engine.Frame();
		}
		Engine.Load(scene);
	}

	public static int Main(string[] args)
	{
		// The first argument, if given, names the scene to start in.
		Start(args.Length > 0 ? args[0] : "Home");
		string line;
		// Stops at end of input or at a line that reads quit once trimmed.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (line.Trim().Length == 0) continue;
			// An ArgumentException, such as one from Find or Convert, prints only its message. Any
			// other error prints in full, unwrapped from the TargetInvocationException of a
			// reflected call, so the script's own error shows.
			try { Console.Write(Execute(line)); }
			catch (ArgumentException e) { Console.WriteLine("error: " + e.Message); }
			catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e)); }
		}
		// Player prefs are saved once, on exit.
		PlayerPrefs.Save();
		return 0;
	}

	/// <summary>Runs one command; returns what it did.</summary>
	public static string Execute(string line)
	{
		// The line must hold a word. A missing argument throws IndexOutOfRangeException, which
		// Main reports through its general catch.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var result = words[0] switch
		{
			"frames" => Frames(int.Parse(words[1])),
			"click" => Click(words[1]),
			"send" => Send(words[1], words[2], words.Length > 3 ? words[3] : null),
			"pointer" => Pointer(words[1], words[2]),
			"rest" => Rest(words[1]),
			"show" => words.Length > 1 ? Show(words[1]) : Show(),
			"prefs" => string.Concat(PlayerPrefs.All.Select(p => p.Key + " = " + Format(p.Value) + "\n")),
			_ => "unknown command: " + words[0] + "\n",
		};
		// Every command ends the frame, an unknown one too. A command that throws skips this step.
		Engine.EndOfFrame();
		return result;
	}

	static string Frames(int n)
	{
		// A count of zero or less runs no frames but still reports the time.
		for (int i = 0; i < n; i++) Engine.Frame();
		return $"ran {n} frames, time {Time.time:0.00} s\n";
	}

	/// <summary>NAME is an active object's name; NAME#2 the second active object of that name.</summary>
	public static GameObject Find(string name)
	{
		var parts = name.Split('#');
		// "Card#3" gives index 2, so two matches are skipped and the third active Card is
		// returned. Without "#", the first is returned.
		int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
		var go = Engine.Objects.Where(o => o.activeInHierarchy && o.name == parts[0]).Skip(index).FirstOrDefault();
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static string Click(string name)
	{
		// A click happens only if the object has a Button that is interactable and enabled, with
		// nonzero lossy scale on x and y.
		var button = Find(name).GetComponent<Button>();
		if (button == null) return name + " has no button\n";
		if (!button.interactable || !button.enabled) return name + " is not interactable\n";
		var scale = button.transform.lossyScale;
		// A parent scaled to zero, for example, hides its buttons from clicks.
		if (scale.x == 0 || scale.y == 0) return name + " cannot be seen\n";
		button.onClick.Invoke();
		return "clicked " + name + "\n";
	}

	/// <summary>Calls METHOD on the components of NAME, as a UI event, an animation event or the
	/// physics engine does.</summary>
	static string Send(string name, string method, string arg)
	{
		var go = Find(name);
		var sb = new StringBuilder();
		// Every argument is made before any method runs, so a refused one runs nothing.
		var calls = go.GetComponents<Component>()
			.Select(c => (c, m: c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))))
			.Where(x => x.m != null)
			.Select(x => (x.c, x.m, args: arg == null ? new object[0] : new[] { Convert(arg, x.m.GetParameters()[0].ParameterType) }))
			.ToList();
		// Components run in GetComponents order. Every component with a matching method gets one
		// call and one line of output.
		foreach (var (c, m, args) in calls)
		{
			m.Invoke(c, args);
			sb.Append($"sent {method} to {name} ({c.GetType().Name})\n");
		}
		// If no component has a method of that name and arity, nothing runs.
		return sb.Length > 0 ? sb.ToString() : $"{name} has no {method}\n";
	}

	static object Convert(string arg, Type type)
	{
		// Plain values are parsed first. A float is read in invariant culture, so "0.5" always
		// means one half.
		if (type == typeof(string)) return arg;
		if (type == typeof(int)) return int.Parse(arg);
		if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
		if (type == typeof(bool)) return bool.Parse(arg);
		if (type.IsEnum) return Enum.Parse(type, arg);
		// Any other type is taken as an object name, so it needs an active object of that name
		// even if the type then fails.
		var other = Find(arg);
		if (type == typeof(GameObject)) return other;
		// A Collision or Collision2D wraps the named object, as the physics engine hands it to a
		// handler.
		if (type == typeof(Collision)) return new Collision(other);
		if (type == typeof(Collision2D)) return new Collision2D(other);
		var component = other.GetComponent(type);
		if (component == null) throw new ArgumentException($"{arg} cannot be handed over as {type.Name}");
		return component;
	}

	static string Pointer(string x, string y)
	{
		// Sets the pointer's screen position with z at 0, in invariant culture.
		Input.mousePosition = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture), 0);
		return $"pointer at {Input.mousePosition}\n";
	}

	static string Rest(string name)
	{
		var go = Find(name);
		var rb = go.GetComponent<Rigidbody>();
		// Velocity is cleared on whichever 3D or 2D body exists. With neither, the command still
		// reports rest.
		if (rb != null) rb.velocity = Vector3.zero;
		var rb2 = go.GetComponent<Rigidbody2D>();
		if (rb2 != null) rb2.velocity = Vector2.zero;
		return name + " is at rest\n";
	}

	static string Show()
	{
		var sb = new StringBuilder("scene " + Engine.SceneName + "\n");
		// Lists enabled Text on active objects only, then every GUI label.
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var text = go.GetComponent<Text>();
			if (text != null && text.enabled) sb.Append($"  {go.name}: {text.text}\n");
		}
		foreach (var label in GUI.labels) sb.Append($"  GUI: {label.text}\n");
		return sb.ToString();
	}

	static string Show(string name)
	{
		var parts = name.Split('#');
		// Inactive objects count here, with active ones first, because false orders before true.
		// So "Card#2" is the second Card in that order.
		var named = Engine.Objects.Where(o => o.name == parts[0]).OrderBy(o => !o.activeInHierarchy);
		var go = named.Skip(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).FirstOrDefault();
		// Unlike Find, a missing object gives a message, not an exception.
		if (go == null) return "no object " + name + "\n";
		var t = go.transform;
		var sb = new StringBuilder($"{go.name}: active {go.activeInHierarchy}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}\n");
		foreach (var c in go.GetComponents<Component>())
		{
			// The first matching case wins. Components not listed give null and print nothing.
			var line = c switch
			{
				Text x => $"text \"{x.text}\"" + (x.enabled ? "" : " (hidden)") + $" color {x.color}",
				Image x => $"image {(x.sprite ? x.sprite.name : "none")} color {x.color} fill {x.fillAmount:0.###}" + (x.enabled ? "" : " (hidden)"),
				Button x => $"button interactable {x.interactable}",
				AudioSource x => $"audio {(x.clip ? x.clip.name : "none")} playing {x.isPlaying} time {x.time:0.##} volume {x.volume:0.##} enabled {x.enabled}",
				ParticleSystem x => $"particles playing {x.isPlaying} count {x.particleCount}",
				UIPopupList x => $"popup value {x.value} of {string.Join(", ", x.items)}",
				Animator x => $"animator trigger {x.lastTrigger} " + string.Join(" ", x.integers.Select(i => i.Key + "=" + i.Value)),
				Camera x => $"camera enabled {x.enabled}",
				Light x => $"light intensity {x.intensity:0.##}",
				SpriteRenderer x => $"sprite {(x.sprite ? x.sprite.name : "none")} color {x.color} enabled {x.enabled}",
				_ => null,
			};
			if (line != null) sb.Append("  " + line + "\n");
		}
		return sb.ToString();
	}

	/// <summary>
	/// Invariant culture, so floats in prefs print with a dot.
	/// </summary>
	static string Format(object value) => System.Convert.ToString(value, CultureInfo.InvariantCulture);
}
