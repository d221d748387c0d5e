// Stand-in for the Unity player loop and scene manager: the host registers scenes and assets and
// drives frames; messages (Awake, Start, FixedUpdate, Update, OnGUI, collisions and triggers) are found
// by name on the scripts, in the order of engine rules 1 to 7 of shared/design.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<string> labels = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(GameObject a, GameObject b, int lastFrame)> contacts = new List<(GameObject, GameObject, int)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool loading;
		internal static string nextScene;
		static double fixedTime;
		static int frame;

		/// <summary>Exceptions thrown by scripts; like Unity, the loop logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		public static string sceneName;
		public static bool quit;

		public static IEnumerable<GameObject> Objects {
			get { return objects.Where(go => !go.destroyed && go.activeInHierarchy); }
		}

		/// <summary>Every object of the scene, active or not.</summary>
		public static IEnumerable<GameObject> SceneObjects {
			get { return objects.Where(go => !go.destroyed); }
		}

		public static IEnumerable<string> Labels {
			get { return labels; }
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Makes a GameObject (with its children) or another asset loadable by Resources.Load; the
		/// object leaves the scene and gets no messages.
		/// </summary>
		public static void RegisterAsset(string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject go) {
				MarkAsset(go);
			}
		}

		static void MarkAsset(GameObject go) {
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) {
				MarkAsset(child.gameObject);
			}
		}

		internal static void Created(GameObject go) {
			objects.Add(go);
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad, builds the scene with no Awake, then
		/// runs Awake on every active script and carries out the Destroys those asked for, as Unity
		/// does before the scene is first drawn. Start comes with the next frame.
		/// </summary>
		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.Log("The host has no scene named " + name);
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent is null && !go.dontDestroy) {
					Kill(go);
				}
			}
			contacts.Clear();
			sceneName = name;
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				Wake(go);
			}
			KillDoomed();
		}

		internal static void Activated(GameObject go) {
			if (loading || go.isAsset || !go.activeInHierarchy) {
				return;
			}
			Wake(go);
			foreach (Transform child in go.transform.children.ToArray()) {
				Activated(child.gameObject);
			}
		}

		static void Wake(GameObject go) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (!mb.awoken && go.activeInHierarchy && !go.destroyed) {
					mb.awoken = true;
					Call(mb, "Awake");
				}
			}
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !quit; i++) {
				Frame();
			}
		}

		/// <summary>
		/// One frame of 1/60 s: pending Starts, the fixed steps of scaled time (each followed by the
		/// physics move and the contacts), Update, OnGUI, then deferred destroys and scene loads.
		/// </summary>
		public static void Frame() {
			frame++;
			StartPending();
			if (Time.timeScale > 0f) {
				fixedTime += Time.timeScale / 60.0;
				while (fixedTime >= 0.02 - 1e-6) {
					fixedTime -= 0.02;
					Time.deltaTime = 0.02f;
					Send("FixedUpdate", null);
					Physics();
				}
			}
			Time.deltaTime = Time.timeScale / 60f;
			Send("Update", null);
			labels.Clear();
			Send("OnGUI", null);
			foreach (AudioSource source in objects.SelectMany(go => go.components.OfType<AudioSource>()).ToArray()) {
				source.Advance(1f / 60f);
			}
			KillDoomed();
			Input.EndFrame();
			if (nextScene != null) {
				string scene = nextScene;
				nextScene = null;
				LoadScene(scene);
			}
		}

		/// <summary>The Starts that are due, as a frame runs them before it takes a user's input.</summary>
		public static void StartPending() {
			Send("Start", null);
		}

		static void Physics() {
			foreach (GameObject go in Objects.ToArray()) {
				foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>()) {
					body.transform.position = body.transform.position + (Vector3)(body.velocity * 0.02f);
				}
			}
			foreach (var contact in contacts.ToArray()) {
				if (contact.lastFrame < frame) {
					contacts.Remove(contact);
				} else {
					Collide(contact.a, contact.b, "OnCollisionStay2D");
				}
			}
		}

		/// <summary>
		/// The two objects touch: OnCollisionEnter2D now, OnCollisionStay2D on every fixed step of the
		/// next seconds.
		/// </summary>
		public static void Contact(GameObject a, GameObject b, float seconds) {
			Collide(a, b, "OnCollisionEnter2D");
			contacts.Add((a, b, frame + (int)Math.Round(seconds * 60f)));
		}

		static void Collide(GameObject a, GameObject b, string message) {
			if (a && b && a.activeInHierarchy && b.activeInHierarchy) {
				Send(a, message, new Collision2D(b));
				Send(b, message, new Collision2D(a));
			}
		}

		/// <summary>OnTriggerEnter2D between the two, unless either collider is disabled.</summary>
		public static void Trigger(GameObject a, GameObject b) {
			Collider2D ca = a.GetComponent<Collider2D>();
			Collider2D cb = b.GetComponent<Collider2D>();
			if (ca && cb && ca.enabled && cb.enabled) {
				Send(a, "OnTriggerEnter2D", cb);
				Send(b, "OnTriggerEnter2D", ca);
			}
		}

		static void Send(string message, object argument) {
			foreach (GameObject go in objects.ToArray()) {
				Send(go, message, argument);
			}
		}

		static void Send(GameObject go, string message, object argument) {
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (go.destroyed || mb.destroyed || !go.activeInHierarchy || (!mb.enabled && argument == null)) {
					continue;
				}
				if (!mb.started && mb.enabled) {
					mb.started = true;
					Call(mb, "Start");
				}
				if (message != "Start" && go.activeInHierarchy) {
					Call(mb, message, argument);
				}
			}
		}

		/// <summary>Calls a script's method by name, public or not; an exception is logged, as Unity does.</summary>
		public static void Call(Component target, string message, params object[] arguments) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method)) {
				for (Type t = type; t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				}
				methods[(type, message)] = method;
			}
			if (method != null) {
				Invoke(target, method, method.GetParameters().Length == 0 ? null : new[] { arguments.FirstOrDefault() });
			}
		}

		public static void Invoke(Component target, MethodInfo method, object[] arguments) {
			try {
				method.Invoke(target, arguments);
			} catch (TargetInvocationException e) {
				errors.Add(e.InnerException);
				Debug.Log("Exception in " + target.GetType().Name + "." + method.Name + ": " + e.InnerException);
			}
		}

		static void KillDoomed() {
			foreach (Object o in doomed.ToArray()) {
				Kill(o);
			}
			doomed.Clear();
		}

		static void Kill(Object o) {
			if (o is GameObject go) {
				go.destroyed = true;
				objects.Remove(go);
				foreach (Transform child in go.transform.children.ToArray()) {
					Kill(child.gameObject);
				}
				go.transform.SetParent(null);
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Forgets every object, asset, contact, input and time setting (for tests).</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				Kill(go);
			}
			assets.Clear();
			doomed.Clear();
			contacts.Clear();
			errors.Clear();
			nextScene = null;
			quit = false;
			fixedTime = 0;
			Time.timeScale = 1f;
			Input.Release();
			Social.Active = new SocialPlatforms.Local();
			GooglePlayGames.PlayGamesPlatform.Reset();
		}
	}
}
