// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: only the members that the
// scripts in src/, the example and the tests call. The example fills the scene and runs its frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		// False for null or destroyed.
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		// Clones the original's object with its components into the scene; returns the clone's
		// component of the original's kind, or the clone itself.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The clone gets no Awake here, whereas Unity calls Awake on it at once; the example
			// sends only Start, in the next frame.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.components = source.components.Select(c => c.Copy(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			GameObject.scene.Add(copy);
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		public static void Destroy(Object o)
		{
			// Takes effect at once; Unity delays destroying the object until after the current
			// Update loop.
			o.destroyed = true;
			GameObject.scene.Remove(o as GameObject);
		}
	}

	public class GameObject : Object
	{
		// The loaded scene's objects; prefabs stay out of it.
		public static List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform => GetComponent<Transform>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return scene.FirstOrDefault(go => go.tag == tag);
		}

		// Calls the method on each script of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				var method = script.GetType().GetMethod(methodName);
				// Only public methods are found and a script without one is skipped silently;
				// Unity also calls non-public methods and by default logs an error when nothing
				// receives the message.
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;

		internal virtual Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		public void Translate(Vector3 translation)
		{
			position += translation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds bounds;

		// Each clone gets a material of its own.
		internal override Component Copy(GameObject owner)
		{
			Renderer copy = (Renderer)base.Copy(owner);
			copy.material = new Material(material);
			return copy;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material()
		{
		}

		public Material(Material source)
		{
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture GetTexture(string propertyName) => textures.GetValueOrDefault(propertyName);

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("play " + clip.name);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	// Orthographic only.
	public class Camera : Component
	{
		public float orthographicSize;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		float UnitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			return transform.position + new Vector3((point.x - Screen.width / 2f) * UnitsPerPixel, (point.y - Screen.height / 2f) * UnitsPerPixel, point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 offset = point - transform.position;
			return new Vector3(offset.x / UnitsPerPixel + Screen.width / 2f, offset.y / UnitsPerPixel + Screen.height / 2f, offset.z);
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	// The example sets what is held, what went down this frame, and the axis.
	public static class Input
	{
		public static HashSet<string> held = new HashSet<string>();
		public static HashSet<string> down = new HashSet<string>();
		public static float horizontal;

		public static bool GetKey(string name) => held.Contains(name);

		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLower());

		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel;
		// The level that the example loads at the end of the frame.
		public static int? requested;

		public static void LoadLevel(int index)
		{
			requested = index;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes, whereas Unity reports the real window's size.
		/// </summary>
		public static int width = 800;
		public static int height = 600;
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> saved = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			saved[key] = value;
		}

		public static int GetInt(string key) => saved.GetValueOrDefault(key) is int value ? value : 0;

		public static void SetString(string key, string value)
		{
			saved[key] = value;
		}

		public static string GetString(string key) => saved.GetValueOrDefault(key) as string ?? "";
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color;
		// What the frame drew, and what the example typed into the n-th field and clicked for it.
		public static List<string> labels = new List<string>();
		public static Dictionary<int, string> typed = new Dictionary<int, string>();
		public static string clicked;
		public static int fields;

		public static void Label(Rect position, string text)
		{
			labels.Add(text);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			string value = typed.GetValueOrDefault(++fields, text);
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}

		public static bool Button(Rect position, string text) => text == clicked;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	// Holds the angles it was made from.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red => new Color(1, 0, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Bounds
	{
		public Vector3 size;
	}
}
