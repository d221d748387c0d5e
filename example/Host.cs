using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity plays: registers the two scenes, loads the menu and carries out the
/// commands of a user (buttons, keys, scroll views, the physics stand-in's bodies and contacts, time,
/// and printing the screen).
/// </summary>
public static class Host {

	/// <summary>The gear material asset, shared by the upgrade screen and the bikes' wheels.</summary>
	public static readonly PhysicsMaterial2D gearMaterial = new PhysicsMaterial2D("gearMaterial");

	public static readonly string[] vehicles = { "Jobo", "Vintage", "City", "Hybrid", "Ultimate", "Ultra", "Fatbike" };

	public static readonly string[] levels = { "Mountain1", "Mountain2", "Mountain3", "Desert1", "Desert2", "Desert3",
		"Snow1", "Snow2", "Snow3", "Grand Canyon1", "Grand Canyon2", "Grand Canyon3" };

	public static void Start() {
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("GameRunning", GameScene.Build);
		Engine.LoadScene("Menu");
		Engine.Frame();
	}

	public static void Execute(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
				case "click":
					Engine.StartPending();
					Click(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
					break;
				case "key":
					Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true), Number(words[2]));
					break;
				case "scroll":
					Find(words[1]).GetComponent<ScrollRect>().horizontalNormalizedPosition = Number(words[2]);
					Engine.Frame();
					break;
				case "move":
					Move(Find(words[1]), words.Skip(2).Select(Number).ToArray());
					break;
				case "contact":
					Engine.Contact(Find(words[1]), Find(words[2]), Number(words[3]));
					Engine.Run(Number(words[3]));
					break;
				case "trigger":
					Engine.Trigger(Find(words[1]), Find(words[2]));
					Engine.Frame();
					break;
				case "wait":
					Engine.Run(Number(words[1]));
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("Unknown command: " + line);
					break;
			}
		} catch (Exception e) when (e is MissingObject || e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is NullReferenceException) {
			Console.WriteLine(e is MissingObject ? e.Message : "Cannot read the command: " + line);
		}
	}

	class MissingObject : Exception {
		public MissingObject(string name) : base("No active object named " + name) {
		}
	}

	static GameObject Find(string name) {
		return GameObject.Find(name) ?? throw new MissingObject(name);
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A button: calls that public method on the object's scripts, the argument read as its parameter
	/// type; refused when the buttons wired to that method are all hidden or not interactable.
	/// </summary>
	static void Click(GameObject target, string methodName, string argument) {
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
			MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
			if (method != null) {
				Button[] wired = Engine.SceneObjects.SelectMany(go => go.GetComponents<Button>())
					.Where(b => b.onClick.listeners.Any(l => ReferenceEquals(l.Target, script) && l.Method.Name == methodName)).ToArray();
				if (wired.Length > 0 && !wired.Any(b => b.gameObject.activeInHierarchy && b.enabled && b.interactable)) {
					Console.WriteLine("The button " + wired[0].name + " can't be pressed");
					return;
				}
				object[] arguments = argument == null ? null
					: new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				Engine.Invoke(script, method, arguments);
				Engine.Frame();
				return;
			}
		}
		Console.WriteLine("No method " + methodName + " on " + target.name);
	}

	static void Key(KeyCode key, float seconds) {
		Input.SetKey(key, true);
		Engine.Run(seconds);
		Input.SetKey(key, false);
		Engine.Frame();
	}

	/// <summary>Places a body at once: x, y, then optionally its velocity and its angle.</summary>
	static void Move(GameObject target, float[] values) {
		target.transform.position = new Vector3(values[0], values[1], target.transform.position.z);
		if (values.Length >= 4) {
			target.GetComponent<Rigidbody2D>().velocity = new Vector2(values[2], values[3]);
		}
		if (values.Length >= 5) {
			target.transform.eulerAngles = new Vector3(0f, 0f, values[4]);
		}
	}

	/// <summary>
	/// Prints what the screen shows: each window and screen with its visible images and buttons (the
	/// alpha below 1 after a name, and a mark on a button that can't be pressed), visible texts, GUI
	/// labels, sounds playing. The images of no window or screen come first. As a frame is drawn after
	/// its Starts, the pending Starts run first.
	/// </summary>
	public static void Show() {
		Engine.StartPending();
		ILookup<GameObject, string> images = Engine.Objects.Where(Visible).ToLookup(Holder, Describe);
		PrintImages(images[null]);
		foreach (GameObject go in Engine.Objects) {
			string name = go.name.ToLowerInvariant();
			if (IsScreen(go)) {
				Console.WriteLine((name.EndsWith("window") ? "window " : "screen ") + go.name);
				PrintImages(images[go]);
			}
			foreach (Text text in go.GetComponents<Text>().Where(t => t.enabled && t.color.a > 0f && t.text.Length > 0)) {
				Console.WriteLine("text " + go.name + ": " + text.text.Replace("\n", " "));
			}
			foreach (AudioSource source in go.GetComponents<AudioSource>().Where(s => s.isPlaying && s.clip != null)) {
				Console.WriteLine("sound " + source.clip.name);
			}
		}
		foreach (string label in Engine.Labels) {
			Console.WriteLine("label " + label);
		}
	}

	static bool IsScreen(GameObject go) {
		string name = go.name.ToLowerInvariant();
		return name.EndsWith("screen") || name.EndsWith("window");
	}

	/// <summary>An enabled image that is not clear, or a button with no image of its own.</summary>
	static bool Visible(GameObject go) {
		Image image = go.GetComponent<Image>();
		return image != null ? image.enabled && image.color.a > 0f : go.GetComponent<Button>() != null;
	}

	/// <summary>The nearest window or screen above the object, or null.</summary>
	static GameObject Holder(GameObject go) {
		Transform parent = go.transform.parent;
		while (parent != null && !IsScreen(parent.gameObject)) {
			parent = parent.parent;
		}
		return parent == null ? null : parent.gameObject;
	}

	static string Describe(GameObject go) {
		Image image = go.GetComponent<Image>();
		Button button = go.GetComponent<Button>();
		return go.name + (image != null && image.color.a < 1f ? " " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture) : "")
			+ (button != null && !button.interactable ? " (can't press)" : "");
	}

	/// <summary>One line of names, a run such as level0, level1 … level11 written level0-11.</summary>
	static void PrintImages(IEnumerable<string> names) {
		var parts = new List<string>();
		string prefix = null;
		int first = 0, last = 0;
		foreach (string name in names) {
			Match m = Regex.Match(name, @"^(\D+)(\d+)$");
			int number = m.Success ? int.Parse(m.Groups[2].Value) : -2;
			if (m.Success && m.Groups[1].Value == prefix && number == last + 1) {
				parts[parts.Count - 1] = prefix + first + "-" + ++last;
			} else {
				(prefix, first, last) = (m.Success ? m.Groups[1].Value : null, number, number);
				parts.Add(name);
			}
		}
		if (parts.Count > 0) {
			Console.WriteLine("images " + string.Join(", ", parts));
		}
	}
}
