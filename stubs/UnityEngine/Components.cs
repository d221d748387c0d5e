// Stand-in for Unity's rendering, audio and 2D physics components (Sprite, SpriteRenderer, Camera,
// Mesh, MeshFilter, MeshRenderer, Material, Texture2D, AudioSource, AudioClip, Rigidbody2D, colliders,
// joints, PhysicsMaterial2D): they hold what the scripts set. Physics is plain: forces, torques and
// motors are only kept, and the engine moves a body by its velocity on each fixed step.
namespace UnityEngine {

	public class Sprite : Object {
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height) {
		}
	}

	public class Material : Object {
		public Texture2D mainTexture;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component {
		Material instance;

		public Material sharedMaterial;

		/// <summary>The first read gives this renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (instance == null) {
					instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial = instance;
				}
				return instance;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays in real time: a clip that does not loop stops at its end.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
			time = 0f;
		}

		internal void Advance(float seconds) {
			if (isPlaying && clip != null) {
				time += seconds;
				if (time >= clip.length) {
					if (loop) {
						time = 0f;
					} else {
						Stop();
					}
				}
			}
		}
	}

	public class PhysicsMaterial2D : Object {
		public float friction = 0.4f;

		public PhysicsMaterial2D(string name) {
			this.name = name;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1f;
		public Vector2 force;
		public float torque;

		public void AddForce(Vector2 added) {
			force = force + added;
		}

		public void AddTorque(float added) {
			torque += added;
		}
	}

	public class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
	}

	public class CircleCollider2D : Collider2D {
	}

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[0];
	}

	public class Collision2D {
		public Collision2D(GameObject other) {
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public struct JointMotor2D {
		public float motorSpeed;
		public float maxMotorTorque;
	}

	public class Joint2D : Behaviour {
		public JointMotor2D motor;
	}

	public class WheelJoint2D : Joint2D {
		public float jointSpeed;
	}

	public class HingeJoint2D : Joint2D {
	}
}
