// Stand-in for Unity's runtime services (Time, Input, KeyCode, Application, RuntimePlatform, Debug,
// Resources, TextAsset, PlayerPrefs, Screen, GUI): only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		/// <summary>0.02 inside FixedUpdate, timeScale / 60 in Update.</summary>
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public enum KeyCode {
		A, D, X, Z, Escape
	}

	/// <summary>The host holds keys; down and up are true in the frame the key changed.</summary>
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> previous = new HashSet<KeyCode>();

		public static void SetKey(KeyCode key, bool down) {
			if (down) {
				held.Add(key);
			} else {
				held.Remove(key);
			}
		}

		internal static void EndFrame() {
			previous.Clear();
			previous.UnionWith(held);
		}

		internal static void Release() {
			held.Clear();
			previous.Clear();
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(string name) {
			KeyCode key = Key(name);
			return held.Contains(key) && !previous.Contains(key);
		}

		public static bool GetKeyUp(string name) {
			KeyCode key = Key(name);
			return !held.Contains(key) && previous.Contains(key);
		}

		/// <summary>No axis is bound on this host.</summary>
		public static float GetAxis(string axisName) {
			return 0f;
		}

		static KeyCode Key(string name) {
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}
	}

	public enum RuntimePlatform {
		LinuxPlayer, WindowsPlayer, Android, IPhonePlayer
	}

	public static class Application {
		public static int targetFrameRate;

		/// <summary>A desktop player other than Windows, so the keyboard controls work.</summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object {
		public TextAsset(byte[] bytes) {
			this.bytes = bytes;
		}

		public byte[] bytes { get; }
	}

	/// <summary>
	/// An asset the host registered under the path, else Resources/&lt;path&gt;.txt beside the program
	/// as a TextAsset, else null.
	/// </summary>
	public static class Resources {
		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object {
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type) {
			if (Engine.assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) {
				return asset;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file)) {
				return new TextAsset(File.ReadAllBytes(file));
			}
			return null;
		}
	}

	/// <summary>Kept in one text file (key, kind and value a line), written on every change.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;
		static string path = "PlayerPrefs.txt";

		public static string filePath {
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(path)) {
						foreach (string[] row in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(r => r.Length == 3)) {
							values[row[0]] = row[1] == "i" ? int.Parse(row[2], CultureInfo.InvariantCulture)
								: row[1] == "f" ? float.Parse(row[2], CultureInfo.InvariantCulture) : (object)row[2];
						}
					}
				}
				return values;
			}
		}

		static void Set(string key, object value) {
			Values[key] = value;
			Save();
		}

		public static void Save() {
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, value);
		}

		public static void SetFloat(string key, float value) {
			Set(key, value);
		}

		public static void SetString(string key, string value) {
			Set(key, value);
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum TextAnchor {
		LowerRight
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Labels drawn in OnGUI are kept for the host's screen until the next frame's OnGUI.</summary>
	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) {
			Engine.labels.Add(text);
		}
	}
}
