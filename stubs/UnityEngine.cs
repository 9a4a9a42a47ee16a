// Stand-in for the Unity engine (UnityEngine): only the members that the scripts, the example
// host and the tests call, with Unity's semantics as far as the scripts rely on them. Nothing is
// drawn or heard: objects live in memory and EngineHost steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => Alive(a) == Alive(b) && (!Alive(a) || ReferenceEquals(a, b));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		private static bool Alive(Object o) => !(o is null) && !o.destroyed;

		/// <summary>Copies the whole hierarchy with its components, then wakes the copy.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = source.CloneTree(map);
			foreach (KeyValuePair<object, object> pair in map.ToArray())
			{
				if (!(pair.Key is MonoBehaviour)) continue;
				for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(pair.Key);
						f.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
					}
				}
			}
			copy.name = source.name + "(Clone)";
			EngineHost.roots.Add(copy);
			EngineHost.AwakeTree(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		/// <summary>Takes effect at the end of the frame in which the delay has run out.</summary>
		public static void Destroy(Object obj, float t) => EngineHost.destroys.Add((obj, Time.time + t));

		public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).keep = true;

		public static T FindObjectOfType<T>() where T : Object =>
			EngineHost.Walk(true).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		private bool activeValue = true;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (inScene) EngineHost.roots.Add(this);
		}

		public bool activeSelf => activeValue;

		public bool active { get => activeValue; set => SetActive(value); }

		internal bool activeInHierarchy => activeValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>In the scene (not a prefab), not destroyed and active with all its parents.</summary>
		internal bool Live
		{
			get
			{
				Transform t = transform;
				while (t.parent != null) t = t.parent;
				return !destroyed && activeInHierarchy && EngineHost.roots.Contains(t.gameObject);
			}
		}

		public void SetActive(bool value)
		{
			if (activeValue == value) return;
			activeValue = value;
			if (value) EngineHost.AwakeTree(this);
			else foreach (GameObject g in EngineHost.Tree(this, false)) g.StopRoutines();
		}

		internal void StopRoutines()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.routines.Clear();
		}

		public static GameObject Find(string name) => EngineHost.Walk(true).FirstOrDefault(g => g.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b && Live) EngineHost.Awake(b);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() where T : class =>
			EngineHost.Tree(this, true).SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>Calls the method, private ones too, on every behaviour that has it; silent where none has.</summary>
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) EngineHost.Call(b, methodName);
		}

		internal GameObject CloneTree(Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name, false) { activeValue = activeValue };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components)
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.CloneTree(map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Transform parent
		{
			get => parentValue;
			set
			{
				if (parentValue != null) parentValue.children.Remove(this);
				else EngineHost.roots.Remove(gameObject);
				parentValue = value;
				if (value != null) value.children.Add(this);
				else if (!gameObject.destroyed) EngineHost.roots.Add(gameObject);
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		internal readonly List<Routine> routines = new List<Routine>();

		/// <summary>Runs to the first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { body = routine };
			routines.Add(r);
			EngineHost.Advance(this, r);
		}
	}

	internal class Routine
	{
		public IEnumerator body;
		public float resumeAt;
		public int resumeFrame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum KeyCode { Escape }

	public enum Space { World, Self }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string loadedLevelName => EngineHost.loadedLevel;

		public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);

		/// <summary>The frame ends, the scene is destroyed and the host builds the named one.</summary>
		public static void LoadLevel(string name) => EngineHost.levelToLoad = name;
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) => EngineHost.keysUp.Contains(key);
	}

	public static class GUILayout
	{
		public static void Label(string text) => EngineHost.gui.Add(text);

		public static bool Button(string text)
		{
			EngineHost.gui.Add("[" + text + "]");
			return EngineHost.clicks.Contains(text);
		}

		public static void BeginHorizontal() { }

		public static void EndHorizontal() { }
	}

	/// <summary>Kept in the file that the host names, so that progress survives a restart.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				values[parts[0]] = parts[1];
			}
		}

		public static int GetInt(string key, int defaultValue = 0) =>
			values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static float GetFloat(string key, float defaultValue = 0f) =>
			values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

		public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() =>
			string.Format(CultureInfo.InvariantCulture, "({0:0.##;-0.##;0}, {1:0.##;-0.##;0}, {2:0.##;-0.##;0})", x, y, z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1f, 0f, 0f);
		public static Color white => new Color(1f, 1f, 1f);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>The maximum is exclusive, as in Unity's integer Range.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
