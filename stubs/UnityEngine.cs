// Stand-in for the Unity engine, with only the members that are called; Engine.Frame plays the player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using N = System.Numerics;

#pragma warning disable CS0660, CS0661
namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static KeyCode[] keys = { };

		// A Destroy takes effect at the end of the frame (one made between frames, before the next).
		public static void Frame(float deltaTime, params KeyCode[] keysDown) {
			Flush();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			keys = keysDown;
			// Awake runs here, in the first frame after a component is added; Unity calls it at
			// once, inside AddComponent.
			foreach (var b in Behaviours()) if (!b.awake) { b.awake = true; b.Call("Awake"); }
			foreach (var b in Behaviours()) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (var b in Behaviours()) b.Call("Update");
			Flush();
		}

		static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

		static void Flush() {
			foreach (var o in doomed.ToArray()) if (!o.destroyed) o.Kill();
			doomed.Clear();
		}
	}

	public class Object {
		internal bool destroyed;

		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
		/// <summary>
		/// Does nothing here; in Unity it keeps the object alive through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
			Engine.scene.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

		internal virtual void Kill() => destroyed = true;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		static Object Live(Object o) => o is null || o.destroyed ? null : o;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public RectTransform transform { get; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject() {
			// Each object gets a RectTransform here; a new GameObject in Unity gets a plain
			// Transform.
			transform = AddComponent<RectTransform>();
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal override void Kill() {
			base.Kill();
			Engine.scene.Remove(this);
			foreach (var c in components.ToArray()) c.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;

		internal override void Kill() {
			base.Kill();
			gameObject.components.Remove(this);
			(this as MonoBehaviour)?.Call("OnDestroy");
		}
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;

		public static void print(object message) => Console.WriteLine(message);

		internal void Call(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		/// <summary>
		/// Returns the angles as given, so -10 stays -10; Unity derives them from the rotation, in
		/// the range 0 to 360.
		/// </summary>
		public Vector3 eulerAngles => rotation.eulerAngles;
	}

	public class RectTransform : Transform {
		public Vector3 anchoredPosition3D;
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition {
			get => new Vector2(anchoredPosition3D.x, anchoredPosition3D.y);
			set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
		}
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator *(float d, Vector3 a) => From(d * a.n);
		internal N.Vector3 n => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
	}

	// Kept as the Euler angles it was made from; turns vectors by z, then x, then y.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };

		internal N.Vector3 Rotate(N.Vector3 v) {
			var r = MathF.PI / 180 * eulerAngles.n;
			return N.Vector3.Transform(v, N.Quaternion.CreateFromYawPitchRoll(r.Y, r.X, r.Z));
		}
	}

	public record struct Color(float r, float g, float b, float a = 1);

	public record struct Ray(Vector3 origin, Vector3 direction);

	public record struct RaycastHit(Collider collider);

	public class Camera : Component {
		public float fieldOfView = 60, pixelWidth = 800, pixelHeight = 600;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

		public Ray ScreenPointToRay(Vector3 pos) {
			var dir = new N.Vector3(2 * pos.x - pixelWidth, 2 * pos.y - pixelHeight, pixelHeight / MathF.Tan(fieldOfView * MathF.PI / 360));
			return new Ray(transform.position, Vector3.From(N.Vector3.Normalize(transform.rotation.Rotate(dir))));
		}
	}

	public class Canvas : Component {
		public float scaleFactor = 1;
	}

	// A sphere around its transform's position.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = default;
			foreach (var c in Object.FindObjectsOfType<Collider>()) {
				var toCentre = c.transform.position.n - ray.origin.n;
				float along = N.Vector3.Dot(toCentre, ray.direction.n);
				float off = toCentre.LengthSquared() - along * along;
				float t = along - MathF.Sqrt(c.radius * c.radius - off); // NaN when the ray passes by
				if (t >= 0 && t <= maxDistance) (hit, maxDistance) = (new RaycastHit(c), t);
			}
			return hit.collider != null;
		}
	}

	public class Sprite : Object { }

	public static class Time {
		public static float deltaTime, time;
	}

	public enum KeyCode { F }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Debug {
		public static void LogWarning(object message) => Console.WriteLine(message);
	}

	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.json";
		static readonly Dictionary<string, string> prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var value) ? value : defaultValue;
		/// <summary>
		/// Ints are kept as text, so GetInt also reads a number saved with SetString; Unity keeps
		/// the types apart and would give the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => int.TryParse(GetString(key, null), out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		/// <summary>
		/// Writes the file on every call; Unity holds changes in memory until PlayerPrefs.Save or
		/// quit.
		/// </summary>
		public static void SetString(string key, string value) {
			prefs[key] = value;
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		public static void DeleteAll() {
			prefs.Clear();
			File.Delete(file);
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color;
		public RectTransform rectTransform => gameObject.transform;
	}

	public class Image : Graphic { }

	public class RawImage : Graphic { }

	public class Text : Graphic {
		public string text;
	}
}
