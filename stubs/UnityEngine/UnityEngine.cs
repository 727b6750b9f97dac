// A plain stand-in for the Unity engine, with only the members that src/ and the start call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public class Object
	{
		internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Clones the object with its name, tag and copies of its components.
		public static Transform Instantiate(Transform original)
		{
			// Unlike Unity, the copy keeps the plain name without (Clone), gets no children, and
			// starts at position zero instead of the original's position.
			GameObject source = original.gameObject, copy = new GameObject(source.name);
			copy.tag = source.tag;
			foreach (Component c in source.components.Skip(1))
			{
				copy.Add(c.Clone());
			}
			return copy.transform;
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		// The active scene's objects, in the order they were made.
		public static List<GameObject> scene = new();

		public string name;
		public string tag = "Untagged";
		public bool kept;
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			// Unity's Find also takes a path with slashes; here only an exact name matches.
			return scene.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}

		public void SetActive(bool value)
		{
			// Only the flag changes here, whereas Unity also calls OnEnable or OnDisable and hides
			// the children, which this stub's Find still returns.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Call(c, "Awake");
			Call(c, "OnEnable");
			return c;
		}

		// Calls it on each component that has it, private ones too.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				Call(c, methodName);
			}
		}

		static void Call(Component c, string methodName)
		{
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(c, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	// Position only: rotation and scale are not applied.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale;
		Transform parentTransform;
		List<Transform> children = new();

		// Keeps the world position, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class AudioSource : Component
	{
		public bool enabled = true;

		public void Play()
		{
			Console.WriteLine("play " + name);
		}
	}

	// A blank placeholder: no art is loaded.
	public class Texture
	{
		public string name;
	}

	public class GUITexture : Component
	{
		public Texture texture;
	}

	// Orthographic, 100 pixels a world unit, centred on the world origin from z = -10.
	public class Camera
	{
		public static Camera main = new();
		public int pixelWidth = 1920;
		public int pixelHeight = 1080;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return new Vector3((p.x - pixelWidth / 2) / 100f, (p.y - pixelHeight / 2) / 100f, p.z - 10);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		// The build list, registered by the start.
		public static List<(string name, Action build)> scenes = new();
		public static int loadedLevel;

		public static void LoadLevel(string name)
		{
			LoadLevel(scenes.FindIndex(s => s.name == name));
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject o in GameObject.scene.Where(o => !o.kept).ToArray())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				GameObject.scene.Remove(o);
			}
			int first = GameObject.scene.Count;
			loadedLevel = index;
			scenes[index].build();
			// Start goes at once to each object the builder made, inactive ones included, in
			// creation order; Unity skips inactive objects and calls Start later, before their
			// first Update.
			foreach (GameObject o in GameObject.scene.GetRange(first, GameObject.scene.Count - first))
			{
				o.SendMessage("Start");
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	// Ints kept in a small text file of key=value lines, so they survive a restart.
	public static class PlayerPrefs
	{
		public static string path = "prefs.txt";

		static Dictionary<string, int> Read()
		{
			return !File.Exists(path) ? new() : File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Read().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}
}
