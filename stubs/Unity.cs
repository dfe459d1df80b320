// stand-in for the unity engine: what src/ and the example call, and a player loop; it draws nothing
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2(float x, float y) {
		public float x = x, y = y;
		public static Vector2 up = new(0, 1), zero;
		public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
	}

	// only the angle about z, in degrees
	public struct Quaternion {
		public float z;
		public static Quaternion Euler(float x, float y, float z) => new() { z = z };
	}

	public struct Color {
		public float r, g, b;
		public static Color green = new() { g = 1 }, blue = new() { b = 1 }, red = new() { r = 1 }, yellow = new() { r = 1, g = 1 };
	}

	public class HeaderAttribute(string header) : Attribute { }

	public static class Mathf { public static float Sign(float f) => f >= 0 ? 1 : -1; }

	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

	public static class Time { public static float time, fixedDeltaTime = 0.02f, timeScale = 1; }

	public static class Input { public static Vector2 mouseScrollDelta; }

	public static class Screen { public static int width = 1920, height = 1080; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application { public static bool quit; public static void Quit() => quit = true; }

	public class Object {
		public static Object FindObjectOfType(Type type) => GameObject.all.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

		// public fields are copied, the rest is fresh
		public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation) where T : Component {
			var copy = new GameObject(original.gameObject.name);
			foreach (var c in original.gameObject.components.Skip(1)) {
				var n = copy.AddComponent(c.GetType());
				foreach (var f in c.GetType().GetFields()) f.SetValue(n, f.GetValue(c));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.GetComponent<T>();
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new();
		public string name;
		public Transform transform;
		public List<Component> components = new();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static GameObject Find(string name) => all.Find(o => o.name == name);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector2 position;
		public Quaternion rotation;

		public void Translate(Vector2 v) {
			double a = rotation.z * Math.PI / 180;
			position.x += (float)(v.x * Math.Cos(a) - v.y * Math.Sin(a));
			position.y += (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a));
		}

		/// <summary>
		/// Rotate ignores x and y here, unlike Unity, which turns about all three axes.
		/// </summary>
		public void Rotate(float x, float y, float z) => rotation.z += z;
	}

	public class Camera : Component {
		public float orthographicSize;
		/// <summary>
		/// main returns the first Camera on any object in this stub, whereas Unity looks for an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

		// the view is centred on the origin
		public Vector2 ScreenToWorldPoint(Vector2 p) => new((2 * p.x / Screen.height - Screen.width / (float)Screen.height) * orthographicSize, (2 * p.y / Screen.height - 1) * orthographicSize);
	}

	/// <summary>
	/// SetColor ignores the property name here and always sets color, unlike Unity, which sets the
	/// named shader property.
	/// </summary>
	public class Material { public Color color; public void SetColor(string name, Color c) => color = c; }

	public class Renderer : Component { public Material material { get; } = new(); }

	public class Collider2D : Component { public float radius; }

	public class Rigidbody2D : Component { }

	public class WaitForSeconds(float seconds) { public float seconds = seconds; }

	public class MonoBehaviour : Component {
		internal List<(IEnumerator routine, float until)> waiting = new();

		public void StartCoroutine(IEnumerator routine) {
			// This stub only handles routines that yield WaitForSeconds, and any other yielded
			// value throws here; it also returns nothing, whereas Unity accepts null and other
			// yield instructions and returns a Coroutine.
			if (routine.MoveNext()) waiting.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}
	}

	public static class PlayerLoop {
		static HashSet<object> started = new(), touching = new();

		static void Send(GameObject o, string message, params object[] args) {
			foreach (var b in o.components.OfType<MonoBehaviour>())
				b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
		}

		public static void Frame() {
			for (int i = 0; i < GameObject.all.Count; i++)
				if (started.Add(GameObject.all[i])) Send(GameObject.all[i], "Start");
			if (Time.timeScale != 0) {
				Time.time += Time.fixedDeltaTime * Time.timeScale;
				GameObject.all.ForEach(o => Send(o, "FixedUpdate"));
				Triggers();
			}
			GameObject.all.ForEach(o => Send(o, "Update"));
			foreach (var b in GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()))
				foreach (var w in b.waiting.FindAll(w => w.until <= Time.time)) {
					b.waiting.Remove(w);
					b.StartCoroutine(w.routine);
				}
		}

		static void Triggers() {
			var colliders = GameObject.all.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			foreach (var a in colliders)
				foreach (var b in colliders) {
					float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y, r = a.radius + b.radius;
					bool now = a != b && dx * dx + dy * dy < r * r;
					// Triggers fire for any two colliders by centre distance alone, with no
					// Rigidbody2D needed, unlike Unity.
					if (now ? touching.Add((a, b)) : touching.Remove((a, b)))
						Send(a.gameObject, now ? "OnTriggerEnter2D" : "OnTriggerExit2D", b);
				}
		}
	}
}

namespace UnityEngine.UI {
	public class Slider : Component { public float value; }

	public class Text : Component { public string text; }
}

namespace TMPro {
	public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; }

	public static class SceneManager {
		// builds the scene, handed in by the player
		public static Action build;
		static string active;

		public static Scene GetActiveScene() => new() { name = active };

		public static void LoadScene(string name) {
			GameObject.all.Clear();
			active = name;
			build();
		}
	}
}
