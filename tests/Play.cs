using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host as a user would, on its own PlayerPrefs file, and drives it with the
/// example's commands. The scripts' statics and the engine are reset first; what the host prints is
/// kept in Output.
/// </summary>
public sealed class Play : IDisposable {
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "wheelie-tests-" + Environment.ProcessId + ".txt");
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	/// <summary>Saved values are set before the start; keep false starts on the previous run's file.</summary>
	public Play(bool fresh = true, params (string key, object value)[] saved) {
		if (fresh) {
			File.Delete(prefsFile);
		}
		PlayerPrefs.filePath = prefsFile;
		foreach (var (key, value) in saved) {
			if (value is string s) {
				PlayerPrefs.SetString(key, s);
			} else if (value is float f) {
				PlayerPrefs.SetFloat(key, f);
			} else {
				PlayerPrefs.SetInt(key, (int)value);
			}
		}
		Engine.Reset();
		PlayerPrefsManager.instance = null;
		SoundMenuManager.instance = null;
		SoundGameManager.instance = null;
		Console.SetOut(output);
		Host.Start();
	}

	public string Output {
		get { return output.ToString(); }
	}

	public PlayerPrefsManager Prefs {
		get { return PlayerPrefsManager.instance; }
	}

	public void Run(params string[] commands) {
		foreach (string command in commands) {
			Host.Execute(command);
		}
	}

	/// <summary>What `show` prints now.</summary>
	public string Show() {
		int start = output.GetStringBuilder().Length;
		Host.Show();
		return output.ToString().Substring(start);
	}

	public static T Get<T>(string name) {
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go.GetComponent<T>();
	}

	public void Dispose() {
		Console.SetOut(console);
		Assert.Empty(Engine.errors);
	}
}
