// Stand-in for the Unity engine, which cannot be had here; not Unity itself. It holds only the types
// and members that src/ and example/ call, and Engine, the frame loop that example/ drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The scene and one frame: Awake and Start for new scripts, contacts, Update, due coroutines,
	/// OnGUI, then the destroyed objects go and a requested level is loaded through build.
	/// </summary>
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		public static List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
		public static string[] levels;
		public static Action<string> build;
		public static bool quit;
		internal static string pending;
		internal static List<GameObject> dead = new List<GameObject>();
		static List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();
		static double time;

		public static void Frame(double seconds) {
			time += seconds * Time.timeScale;
			StartScripts();
			foreach (var (a, b) in contacts) {
				if (a.collider2D.isTrigger || b.collider2D.isTrigger) {
					Send(Scripts(a), "OnTriggerEnter2D", b.collider2D);
					Send(Scripts(b), "OnTriggerEnter2D", a.collider2D);
				} else {
					Send(Scripts(a), "OnCollisionEnter2D", new Collision2D());
					Send(Scripts(b), "OnCollisionEnter2D", new Collision2D());
				}
			}
			contacts.Clear();
			Send(scene.SelectMany(Scripts).Where(m => m.started), "Update");
			foreach (var r in routines.Where(r => r.due <= time + 1e-6).ToList()) {
				routines.Remove(r);
				Step(r.routine);
			}
			Send(scene.SelectMany(Scripts).Where(m => m.started), "OnGUI");
			scene.RemoveAll(dead.Contains);
			dead.Clear();
			Input.up = Input.held;
			Input.down = Input.held = false;
			Input.keys.Clear();
			Input.touches = new Touch[0];
			if (pending != null) {
				scene.Clear();
				routines.Clear();
				Application.loadedLevelName = pending;
				pending = null;
				build(Application.loadedLevelName);
			}
		}
		public static void StartScripts() {
			var fresh = scene.SelectMany(Scripts).Where(m => !m.started).ToList();
			fresh.ForEach(m => m.started = true);
			Send(fresh, "Awake");
			Send(fresh, "Start");
		}
		static IEnumerable<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>();
		// A message method that returns IEnumerator runs as a coroutine.
		static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args) {
			foreach (var m in scripts.ToList()) {
				var method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && method.Invoke(m, args) is IEnumerator routine) {
					Step(routine);
				}
			}
		}
		static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}
	}

	public class Object {
		public string name;
		public override string ToString() => name;
		/// <summary>
		/// Casts to GameObject, so destroying a component throws here, unlike Unity, which removes
		/// only that component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.dead.Add((GameObject)obj);
		/// <summary>Copies a prefab object with its components into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var prefab = (GameObject)original;
			var copy = new GameObject { name = prefab.name + "(Clone)", tag = prefab.tag };
			foreach (var c in prefab.components) {
				// A shallow copy: reference fields keep pointing at the prefab's objects, unlike
				// Unity, which points references inside the copied object at the copy.
				var part = (Component)c.MemberwiseClone();
				part.gameObject = copy;
				copy.components.Add(part);
			}
			copy.transform.position = position;
			Engine.scene.Add(copy);
			return copy;
		}
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted, unlike Unity, which throws when a tag that is not defined is
		/// set.
		/// </summary>
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal GameObject() { }
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Collider2D collider2D => gameObject.collider2D;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	/// <summary>A unit box around the object's position.</summary>
	public class Collider2D : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal bool Holds(Vector2 p) => Math.Abs(p.x - transform.position.x) <= 0.5f && Math.Abs(p.y - transform.position.y) <= 0.5f;
	}

	/// <summary>
	/// Carries no data, unlike Unity's Collision2D, which reports the other collider and the
	/// contacts.
	/// </summary>
	public class Collision2D { }

	public class TextMesh : Component {
		public string text;
	}

	public class GUITexture : Component {
		public Color color;
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		/// <summary>
		/// Prints "sound" and the clip's name instead of playing it; the tests look for these
		/// lines.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D {
		/// <summary>With the zero direction the scripts pass: the enabled collider that holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D {
			collider = Engine.scene.Select(g => g.collider2D).FirstOrDefault(c => c != null && c.enabled && c.Holds(origin))
		};
	}

	/// <summary>Orthographic at z -10: the screen's centre is the world's origin, 100 pixels a unit.</summary>
	public class Camera {
		public static Camera main = new Camera();
		/// <summary>
		/// Ignores p.z, unlike Unity, where z is the distance from the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Screen.width / 2f) / 100, (p.y - Screen.height / 2f) / 100, -10);
		public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p), direction = new Vector3(0, 0, 1) };
	}

	public struct Ray {
		public Vector3 origin, direction;
		public override string ToString() => "Origin: " + origin + ", Dir: " + direction;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Set by example/ for one frame: the mouse button's down, held and up, keys and touches.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool down, held, up;
		public static HashSet<string> keys = new HashSet<string>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static bool GetKey(KeyCode key) => keys.Contains(key.ToString().ToLower());
		public static bool GetKeyDown(string name) => keys.Contains(name);
		/// <summary>
		/// The button number is ignored, so every button reads the same state, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonUp(int button) => up;
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class Application {
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static int loadedLevel => Array.IndexOf(Engine.levels, loadedLevelName);
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => LoadLevel(Engine.levels[index]);
		public static void Quit() => Engine.quit = true;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int sleepTimeout;
		public static int width = 1080, height = 1920;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class GUI {
		public static Matrix4x4 matrix;
	}

	/// <summary>Nothing here draws with it.</summary>
	public struct Matrix4x4 {
		/// <summary>
		/// Ignores its arguments and returns a default matrix, unlike Unity, which builds the
		/// translation, rotation and scale.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new Matrix4x4();
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}
}
