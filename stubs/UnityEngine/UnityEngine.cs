// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts,
// the camera shake replacement and the example call, and a plain frame loop (Engine) that the host drives.
// No rotation, rendering, 3D, sound output or editor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side, not Unity's API: the levels in build order, the loaded scene's objects and the frame loop.
	public static class Engine {
		public static List<(string name, Action build)> levels = new List<(string, Action)>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
		internal static List<(GameObject gameObject, float due)> doomed = new List<(GameObject, float)>();
		internal static int pending = -1;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Load(int level)
		{
			foreach (GameObject o in objects.ToList())
				Kill(o);
			touching.Clear();
			doomed.Clear();
			pending = -1;
			Application.loadedLevel = level;
			levels[level].build();
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				Send(b, "Awake");
		}

		// One frame with these keys held, in which physics steps fixedSteps times (more than once when the frame
		// rate is below the physics rate, not at all when it is above).
		public static void Frame(IEnumerable<KeyCode> keys, int fixedSteps = 1)
		{
			last = held;
			held = new HashSet<KeyCode>(keys);
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			for (int i = 0; i < fixedSteps; i++)
			{
				foreach (MonoBehaviour b in All<MonoBehaviour>())
					Send(b, "FixedUpdate");
				Step();
			}
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				Send(b, "Update");
			Time.time += Time.deltaTime;
			foreach (var d in doomed.Where(d => d.due <= Time.time).ToList())
			{
				doomed.Remove(d);
				Kill(d.gameObject);
			}
			if (pending >= 0)
				Load(pending);
		}

		internal static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

		internal static void Send(Component c, string message, params object[] args)
		{
			try
			{
				c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(c.gameObject.name + ": " + e.InnerException.Message);
			}
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (GameObject child in objects.Where(c => c.transform.parent == o.transform).ToList())
				Kill(child);
		}

		internal static bool Overlap(Vector2 centerA, Vector2 sizeA, Vector2 centerB, Vector2 sizeB)
		{
			return Math.Abs(centerA.x - centerB.x) * 2 < sizeA.x + sizeB.x && Math.Abs(centerA.y - centerB.y) * 2 < sizeA.y + sizeB.y;
		}

		// Bodies fall and move, land on solids with friction; then triggers that start or stop overlapping are told.
		static void Step()
		{
			List<Collider2D> colliders = All<Collider2D>();
			foreach (Rigidbody2D body in All<Rigidbody2D>())
			{
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				Collider2D c = body.GetComponent<Collider2D>();
				foreach (Collider2D solid in colliders)
					if (c && body.velocity.y < 0 && !solid.isTrigger && !solid.GetComponent<Rigidbody2D>() && Overlap(c.center, c.size, solid.center, solid.size))
					{
						Vector3 p = body.transform.position;
						p.y = solid.center.y + solid.size.y / 2 + c.size.y / 2 - c.offset.y;
						body.transform.position = p;
						body.velocity = new Vector2(body.velocity.x * 0.8f, 0);
					}
			}
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			foreach (Collider2D a in colliders)
				foreach (Collider2D b in colliders)
					if (a != b && (a.isTrigger || b.isTrigger) && Overlap(a.center, a.size, b.center, b.size))
						now.Add((a, b));
			foreach (var (a, b) in now.Except(touching).ToList())
				foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>())
					Send(m, "OnTriggerEnter2D", b);
			foreach (var (a, b) in touching.Except(now).ToList())
				foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>())
					Send(m, "OnTriggerExit2D", b);
			touching = now;
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Only a GameObject can be destroyed here: passing a component fails the cast and throws,
		/// while Unity removes just that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.doomed.Add(((GameObject)obj, Time.time));

		// Copies a prefab's object with copies of its components, then wakes them.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			// Copies only this object's own components and no children, and the rotation argument
			// is ignored; Unity copies the whole hierarchy, applies the rotation, and points
			// references within it at the copies.
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>())
				Engine.Send(b, "Awake");
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
		/// <summary>
		/// An undefined tag here simply finds nothing and gives null, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			get
			{
				if (!parent)
					return localPosition;
				Vector3 p = parent.position, s = parent.localScale;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
			set
			{
				localPosition = value;
				if (parent)
				{
					Vector3 p = parent.position, s = parent.localScale;
					localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
				}
			}
		}

		// "a/b" below this transform, "/a/b" from the scene's root.
		public Transform Find(string path)
		{
			Transform t = path.StartsWith("/") ? null : this;
			foreach (string part in path.TrimStart('/').Split('/'))
			{
				t = Engine.objects.Find(o => o.name == part && o.transform.parent == t)?.transform;
				if (t == null)
					return null;
			}
			return t;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 right => new Vector2(1, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear => new Color(0, 0, 0, 0);
		public static Color white => new Color(1, 1, 1, 1);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Time moves by a fixed 0.02 seconds a frame, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, Tab, Escape, Space }

	public static class Input {
		public static bool anyKey => Engine.held.Count > 0;
		public static bool anyKeyDown => !Engine.held.IsSubsetOf(Engine.last);
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		/// <summary>
		/// The axis name is ignored: every axis reads the arrow keys and gives exactly -1, 0 or 1
		/// with no smoothing, unlike Unity's configured, smoothed axes.
		/// </summary>
		public static float GetAxis(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(l => l.name == name));
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void Quit() => Engine.quit = true;
	}

	public struct LayerMask {
		static readonly string[] layers = { "Default", "Ground" };
		public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			Vector2 center = (start + end) * 0.5f, size = new Vector2(Math.Abs(end.x - start.x), Math.Abs(end.y - start.y));
			// Tests the box spanned by the two ends rather than the segment, so a diagonal line
			// hits anything in that box; Unity tests the line itself.
			return new RaycastHit2D { collider = Engine.All<Collider2D>().Find(c => (layerMask >> c.gameObject.layer & 1) == 1 && Engine.Overlap(c.center, c.size, center, size)) };
		}
	}

	// A box in world units, whatever the object's scale.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset, size = new Vector2(1, 1);
		internal Vector2 center => (Vector2)transform.position + offset;
	}

	public class BoxCollider2D : Collider2D {}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
	}

	// Kept for the host to show.
	public class Animator : Behaviour {
		public string state;
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void Play(string stateName) => state = stateName;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetBool(string name, bool value) => parameters[name] = value;
	}

	// A blank placeholder: a name and a length, no sound.
	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end;
		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + clip.length;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject o = new GameObject("One shot audio");
			o.transform.position = position;
			AudioSource source = o.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Engine.doomed.Add((o, source.end));
		}
	}

	public class Light : Behaviour {
		public float intensity;
	}

	public class Texture : Object {}

	// A blank placeholder movie that plays for its duration.
	public class MovieTexture : Texture {
		public float duration;
		float end;
		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + duration;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	public class HideInInspector : Attribute {}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}
