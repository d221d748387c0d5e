// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members the game's scripts call, with the engine
// rules of shared/design.md (deferred Destroy, destroyed objects equal to null, Instantiate copies a
// hierarchy, active/inactive, Find, GetComponent by base type, parent-relative positions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !(o is null) && !o.destroyed;
		}

		public override bool Equals(object other) {
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static void Destroy(Object obj) {
			if (!(obj is null)) {
				Engine.doomed.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.dontDestroy = true;
		}

		/// <summary>
		/// Copies the whole hierarchy with its components and field values; references that point
		/// into the original hierarchy point into the copy. Awake runs on the copy at once.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = Engine.loading;
			Engine.loading = true;
			GameObject copy = Copy(source, null, map);
			foreach (Object o in map.Values) {
				if (o is Component c && !(c is Transform)) {
					Remap(c, map);
				}
			}
			copy.name = source.name + "(Clone)";
			// The rotation argument is ignored here, unlike Unity, which gives the copy that
			// rotation.
			copy.transform.position = position;
			Engine.loading = wasLoading;
			Engine.Activated(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(source.name, source.transform is RectTransform ? typeof(RectTransform) : typeof(Transform));
			go.tag = source.tag;
			go.active = source.active;
			go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.angle = source.transform.angle;
			if (go.transform is RectTransform rect) {
				rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
			}
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1)) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = go;
				if (clone is MonoBehaviour mb) {
					mb.awoken = false;
					mb.started = false;
				}
				go.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(c, mapped);
					} else if (value is Object[] array && array.Any(e => !(e is null) && map.ContainsKey(e))) {
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (!(copy[i] is null) && map.TryGetValue(copy[i], out Object m)) {
								copy[i] = m;
							}
						}
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroy;
		internal bool isAsset;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		/// <summary>
		/// With typeof(RectTransform) among the types the object gets a RectTransform as its transform,
		/// as UI objects do.
		/// </summary>
		public GameObject(string name, params Type[] types) {
			this.name = name;
			var t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.Created(this);
			foreach (Type type in types) {
				if (!typeof(Transform).IsAssignableFrom(type)) {
					AddComponent(type);
				}
			}
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Activated(this);
			}
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				Engine.Activated(this);
			}
			return c;
		}

		/// <summary>
		/// The first active object of the scene with that name, in the order the objects were made.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		internal float angle;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
		}

		/// <summary>
		/// Keeps the local position, so the child moves to its place under the new parent.
		/// </summary>
		public void SetParent(Transform newParent) {
			// Unity's one-argument SetParent keeps the world position; this stub keeps the local
			// one.
			if (!(parentTransform is null)) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (!(newParent is null)) {
				newParent.children.Add(this);
			}
		}

		public Vector3 position {
			// Only the parent's position is added here; unlike Unity, the parent's rotation and
			// scale are not applied.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {
			get { return new Vector3(0f, 0f, angle); }
			set { angle = (value.z % 360f + 360f) % 360f; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(Vector3 translation) {
			position = position + translation;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
