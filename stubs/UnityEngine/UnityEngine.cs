// Stands in for the Unity engine (namespace UnityEngine): only the members that src/ and example/
// call, with the engine behaviour that the scripts rely on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static GameObject Instantiate(GameObject original) => original.Clone();

		// Removes the object with its children and components at once.
		public static void Destroy(Object obj)
		{
			var go = (GameObject)obj;
			go.transform.SetParent(null, false);
			go.Drop();
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		// Every live object in the order it was made; the host reads the screen from it.
		public static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform => (Transform)components[0];

		// The first Transform type given (RectTransform) becomes the object's transform.
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Add((Component)Activator.CreateInstance(types.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform)));
			foreach (var type in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
				Add((Component)Activator.CreateInstance(type));
			}
			All.Add(this);
		}

		// Sees only objects that are active in the hierarchy.
		public static GameObject Find(string name) => All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		private void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		internal GameObject Clone()
		{
			var copy = new GameObject(name) { activeSelf = activeSelf };
			copy.components.Clear();
			foreach (var component in components) {
				copy.Add(component.Copy());
			}
			foreach (var child in transform.children) {
				child.gameObject.Clone().transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal void Drop()
		{
			destroyed = true;
			All.Remove(this);
			foreach (var component in components) {
				component.destroyed = true;
			}
			foreach (var child in transform.children) {
				child.gameObject.Drop();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		private bool started;

		// One frame: each behaviour of an active object gets Start once, before its first Update,
		// both called by name.
		public static void RunFrame()
		{
			foreach (var behaviour in GameObject.All.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) {
				if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) {
					continue;
				}
				if (!behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
				behaviour.Call("Update");
			}
		}

		private void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector2 localPosition;

		public Transform GetChild(int index) => children[index];

		// There are no world coordinates here, so worldPositionStays changes nothing.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		internal override Component Copy()
		{
			var copy = (Transform)base.Copy();
			copy.children = new List<Transform>();
			copy.parent = null;
			return copy;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	// A struct, so lists find and remove positions by value.
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode
	{
		Linear
	}

	// Makes no sound: Play prints which source plays which clip.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] " + gameObject.name + " plays " + (clip == null ? "no clip" : clip.name));
		}

		public void Pause() => isPlaying = false;
	}

	public static class Resources
	{
		// Finds Resources/<path> with any extension in the program's output; null where there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir) || !Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*").Any()) {
				return null;
			}
			var asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
