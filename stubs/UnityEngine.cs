// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that src/ and
// example/ call, with a plain player loop in which one PlayerLoop.Frame call runs one frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool destroyed;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			// Destroy acts at once here and leaves a component in its object's list, where
			// GetComponent still finds it; Unity defers destruction to the end of the frame and
			// then removes the component.
			o.destroyed = true;
			GameObject gameObject = o as GameObject;
			if (gameObject != null)
				gameObject.transform.SetParent(null);
		}
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		// Sends an engine message (Awake, Start, Update...), private or public; as the engine, it
		// logs what the script throws and goes on.
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				if (method != null)
					method.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Resume(routine);
		}
	}

	public sealed class GameObject : Object
	{
		List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			return PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		// As in the engine, scripts on an inactive object wake once it is active.
		public void SetActive(bool value)
		{
			active = value;
			foreach (Component component in GetComponentsInChildren<Component>())
				PlayerLoop.Wake(component);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			PlayerLoop.components.Add(component);
			PlayerLoop.Wake(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// The object itself first, then its children; active objects only.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform m_parent;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Transform parent { get { return m_parent; } }

		public void SetParent(Transform value)
		{
			if (m_parent != null)
				m_parent.children.Remove(this);
			m_parent = value;
			if (value != null)
				value.children.Add(this);
		}

		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	// Every object's transform. Its rect is centred on its position, the sum of the localPositions
	// up its parents.
	public class RectTransform : Transform
	{
		/// <summary>
		/// These are three independent fields here, while in Unity offsetMin and offsetMax are
		/// derived from the anchors, anchoredPosition and sizeDelta.
		/// </summary>
		public Vector2 sizeDelta, offsetMin, offsetMax;
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		public void GetWorldCorners(Vector3[] corners)
		{
			Vector3 p = localPosition;
			for (Transform t = parent; t != null; t = t.parent)
				p += t.localPosition;
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = new Vector3(p.x - w, p.y - h, p.z);
			corners[1] = new Vector3(p.x - w, p.y + h, p.z);
			corners[2] = new Vector3(p.x + w, p.y + h, p.z);
			corners[3] = new Vector3(p.x + w, p.y - h, p.z);
		}
	}

	// The engine's player loop over the components added so far, in the order they were added.
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static List<KeyValuePair<IEnumerator, int>> routines = new List<KeyValuePair<IEnumerator, int>>();
		static int frame;

		// Unloads the scene.
		public static void Clear()
		{
			objects.Clear();
			components.Clear();
			routines.Clear();
		}

		// Start before a component's first update, the canvas's layout, FixedUpdate and Update of
		// enabled components on active objects, then the coroutines due.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Component[] running = components.ToArray();
			// FixedUpdate runs once per frame here, while Unity runs it at a fixed timestep, zero
			// or more times a frame.
			foreach (string message in new string[] { "Start", "SetLayoutVertical", "FixedUpdate", "Update" })
				foreach (Component c in running) {
					Behaviour behaviour = c as Behaviour;
					if (behaviour == null || !behaviour.enabled || !c.gameObject.activeInHierarchy)
						continue;
					if (message == "Start") {
						if (c.started)
							continue;
						c.started = true;
					} else if (!c.started)
						continue;
					c.Send(message);
				}
			foreach (KeyValuePair<IEnumerator, int> routine in routines.ToArray())
				if (routine.Value <= frame) {
					routines.Remove(routine);
					Resume(routine.Key);
				}
			frame++;
		}

		// Runs a coroutine to its next yield: after WaitForEndOfFrame it goes on at the end of this
		// frame, after anything else at the end of the next.
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add(new KeyValuePair<IEnumerator, int>(routine, routine.Current is WaitForEndOfFrame ? frame : frame + 1));
		}

		internal static void Wake(Component component)
		{
			if (!component.awake && component.gameObject.activeInHierarchy) {
				component.awake = true;
				component.Send("Awake");
			}
		}
	}

	public class WaitForEndOfFrame { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		/// <summary>
		/// Each part prints as a plain float, as in (0, 800), while Unity prints each part with a
		/// fixed number of decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
		public static float Min(params float[] values) { return values.Min(); }
		public static float Max(params float[] values) { return values.Max(); }
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class SerializeField : Attribute { }

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, while Unity adds the required component when the script is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public class Texture2D : Object
	{
		public int width, height;

		// The size from a PNG's header; null when the bytes are no PNG.
		internal static Texture2D FromPng(byte[] png)
		{
			if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G')
				return null;
			Texture2D texture = new Texture2D();
			texture.width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
			texture.height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
			return texture;
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// The arguments are ignored, so the sprite has no texture, rect or pivot, unlike Unity's
		/// Sprite.Create.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	// The files under Resources/ beside the running program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			if (File.Exists(file + ".png"))
				asset = new Sprite();
			foreach (string extension in new string[] { ".xml", ".txt" })
				if (File.Exists(file + extension)) {
					TextAsset text = new TextAsset();
					text.bytes = File.ReadAllBytes(file + extension);
					asset = text;
				}
			if (asset != null)
				asset.name = Path.GetFileName(path);
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// This is a fixed field here, while Unity's property reports the device's current network
		/// state.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// There is no market app here: the address is printed and the last one kept.
		public static string lastOpenedURL;

		public static string temporaryCachePath {
			get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Program")).FullName; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
			lastOpenedURL = url;
		}
	}

	// Kept in a file beside the cache, so that they last from run to run.
	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine(Path.GetTempPath(), "Program.prefs"); } }

		static List<string> Lines()
		{
			return File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
		}

		public static int GetInt(string key)
		{
			string line = Lines().Find(l => l.StartsWith(key + "="));
			return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
		}

		public static void SetInt(string key, int value)
		{
			List<string> lines = Lines();
			lines.RemoveAll(l => l.StartsWith(key + "="));
			lines.Add(key + "=" + value);
			File.WriteAllLines(file, lines);
		}
	}

	// A request that starts at once: http through HttpClient (which honours http_proxy), file:// from disk.
	public class WWW
	{
		static HttpClient client = new HttpClient();
		volatile bool done;
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public WWW(string url)
		{
			bytes = new byte[0];
			Task.Run(() => {
				try {
					if (url.StartsWith("file://"))
						bytes = File.ReadAllBytes(url.Substring(7));
					else {
						HttpResponseMessage response = client.GetAsync(url).Result;
						bytes = response.Content.ReadAsByteArrayAsync().Result;
						if (!response.IsSuccessStatusCode)
							error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (Exception e) {
					error = e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public Texture2D texture { get { return Texture2D.FromPng(bytes); } }
	}

	// Nothing animates here.
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		/// <summary>
		/// This is always false here, so code that waits for a transition to end never waits; Unity
		/// returns true while a transition plays.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool blocksRaycasts = true, interactable = true;
	}
}
