// Stand-in for the Unity engine: only the members the scripts call. It draws, sounds and loads
// nothing; Host.Frame does the engine's part of one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !o.destroyed;
		public static Object[] FindObjectsOfType (Type t) => Host.objects.Where(g => g.active).SelectMany(g => g.components).Where(t.IsInstanceOfType).ToArray();
		public static void Destroy (Object o, float seconds = 0)
		{
			if (seconds > 0)
			{
				Host.Run(o, Later(o, seconds));
				return;
			}
			// Unity destroys only at the end of the current frame; here the object, its components
			// and its children go at once, so GameObject.Find misses them immediately.
			o.destroyed = true;
			if (o is GameObject g)
			{
				Host.objects.Remove(g);
				g.transform.parent = null;
				foreach (var c in g.components) c.destroyed = true;
				foreach (Transform c in g.transform) Destroy(c.gameObject);
			}
		}
		static IEnumerator Later (Object o, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Destroy(o);
		}
	}

	public class GameObject : Object
	{
		public string name, tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}
		public void SetActive (bool value) => active = value;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent (string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));
		public void SendMessage (string name, object value = null)
		{
			// Unity reports an error when no component has the method; here a missing receiver is
			// skipped silently.
			if (active)
				foreach (var m in components.OfType<MonoBehaviour>().ToArray()) Host.Call(m, name, value);
		}
		public static GameObject Find (string name) => Host.objects.FirstOrDefault(g => g.active && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public void SendMessage (string name, object value = null) => gameObject.SendMessage(name, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine (IEnumerator routine) => Host.Run(this, routine);
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// A plain world position: unlike Unity, a child does not follow when its parent moves.
		/// </summary>
		public Vector3 position;
		List<Transform> children = new();
		Transform up;
		public Transform parent
		{
			get => up;
			set
			{
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public int GetSiblingIndex () => up.children.IndexOf(this);
		public IEnumerator GetEnumerator () => children.ToList().GetEnumerator();
	}

	public record struct Vector3 (float x, float y, float z)
	{
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		internal float Dot (Vector3 b) => x * b.x + y * b.y + z * b.z;
	}

	public record struct Vector2 (float x, float y)
	{
		public static implicit operator Vector3 (Vector2 v) => new(v.x, v.y, 0);
	}

	public struct Matrix4x4 { }

	public record struct Color (float r, float g, float b)
	{
		public static Color red = new(1, 0, 0), blue = new(0, 0, 1), white = new(1, 1, 1);
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new();
		/// <summary>
		/// Unity's material gives a per-object copy of the shared material; here both return the
		/// same Material.
		/// </summary>
		public Material material => sharedMaterial;
	}

	public class Texture : Object { }

	public record struct Rect (float x, float y, float width, float height);

	public static class GUI
	{
		public static Texture drawn;
		public static void DrawTexture (Rect position, Texture image) => drawn = image;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, isPlaying;
		public AudioRolloffMode rolloffMode;
		public int timeSamples;
		public void Play ()
		{
			// Unlike Unity, isPlaying never turns false when the clip ends.
			isPlaying = true;
			timeSamples = 0;
		}
		public void Pause () => isPlaying = false;
	}

	/// <summary>A sphere round its object's position.</summary>
	public class Collider : Component
	{
		public float radius = .5f;
	}

	/// <summary>A pinhole at its object's position looking along +z, seeing 90 degrees top to bottom.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity's Camera.main needs the MainCamera tag; this takes the first Camera on any active
		/// object.
		/// </summary>
		public static Camera main => (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault();
		static float focal => Screen.height / 2f;
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			var d = p - transform.position;
			return new(Screen.width / 2f + d.x * focal / d.z, Screen.height / 2f + d.y * focal / d.z, d.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 s) => transform.position + new Vector3((s.x - Screen.width / 2f) * s.z / focal, (s.y - Screen.height / 2f) * s.z / focal, s.z);
		public Ray ScreenPointToRay (Vector3 s)
		{
			var d = ScreenToWorldPoint(s with { z = 1 }) - transform.position;
			return new(transform.position, d * (1 / MathF.Sqrt(d.Dot(d))));
		}
	}

	public record struct Ray (Vector3 origin, Vector3 direction);

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		public static RaycastHit[] SphereCastAll (Ray ray, float radius, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				var d = c.transform.position - ray.origin;
				float along = d.Dot(ray.direction), reach = radius + c.radius, half = reach * reach - d.Dot(d) + along * along;
				if ((layerMask >> c.gameObject.layer & 1) == 1 && half >= 0 && along + MathF.Sqrt(half) >= 0 && along - MathF.Sqrt(half) <= maxDistance)
					hits.Add(new RaycastHit { distance = Math.Max(0, along - MathF.Sqrt(half)) });
			}
			return hits.ToArray();
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool[] buttons = new bool[3];
		public static bool GetMouseButton (int button) => buttons[button];
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			// Unlike Unity, no scene is loaded: every object is destroyed at once and nothing
			// replaces it.
			foreach (var g in Host.objects.ToArray()) Object.Destroy(g);
		}
	}

	public record WaitForSeconds (float seconds);

	/// <summary>The engine's loop: the scene, messages and coroutines.</summary>
	public static class Host
	{
		public static List<GameObject> objects = new();
		static List<(Object owner, IEnumerator routine, float at)> waiting = new();

		public static void Frame (float seconds)
		{
			Time.time += Time.deltaTime = seconds;
			var due = waiting.Where(w => w.at <= Time.time).ToList();
			waiting.RemoveAll(due.Contains);
			Each("Start");
			Each("Update");
			foreach (var w in due) Run(w.owner, w.routine);
			Each("OnGUI");
		}

		static void Each (string name)
		{
			foreach (MonoBehaviour m in Object.FindObjectsOfType(typeof(MonoBehaviour)))
				if (m && m.enabled && m.gameObject.active && (name == "Start") != m.started)
				{
					m.started = true;
					Call(m, name, null);
				}
		}

		/// <summary>A method that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call (MonoBehaviour m, string name, object value)
		{
			var method = m.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (value == null ? 0 : 1));
			if (method?.Invoke(m, value == null ? null : new[] { value }) is IEnumerator routine)
				m.StartCoroutine(routine);
		}

		internal static void Run (Object owner, IEnumerator routine)
		{
			// Only destroying the owner ends a coroutine here; Unity also stops coroutines when
			// their object is deactivated.
			if (owner && routine.MoveNext())
				waiting.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}
	}
}
