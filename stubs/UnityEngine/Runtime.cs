// Stand-in for the Unity engine (UnityEngine): time, input, application, resources, physics and
// the built-in components. Rendering, audio and particles only keep their values; nothing is drawn
// or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = timeSinceLevelLoad = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode
	{
		/// <summary>
		/// Only these keys exist, and their numbers are not Unity's, where for example Space is 32
		/// and A is 97. Casting a key to or from int gives other values here.
		/// </summary>
		None, A, D, S, W, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly bool[] buttons = new bool[3];
		internal static readonly bool[] buttonsDown = new bool[3];
		internal static readonly bool[] buttonsUp = new bool[3];
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }

		public static bool anyKeyDown { get { return down.Count > 0 || Array.IndexOf(buttonsDown, true) >= 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }

		/// <summary>
		/// An unknown axis gives 0 here. Unity throws an ArgumentException for an axis that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Presses and releases count for the one frame that follows them.</summary>
		internal static void EndFrame()
		{
			down.Clear();
			Array.Clear(buttonsDown, 0, 3);
			Array.Clear(buttonsUp, 0, 3);
		}

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			Array.Clear(buttons, 0, 3);
			EndFrame();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>The folder that the GAME_DATA_PATH environment variable names.</summary>
		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-data"); }
		}

		/// <summary>
		/// Here dataPath is the same folder as persistentDataPath. In Unity, dataPath is the game's
		/// own data folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }

		/// <summary>Loads at the end of the current frame, or at once outside a frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		public static void Quit() { Host.HasQuit = true; }
	}

	public class TextAsset : Object
	{
		public readonly string text;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		/// <summary>A prefab the host registered under this name, else the text file of that name in Resources.</summary>
		public static Object Load(string path)
		{
			Object prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder)) return null;
			// Only files directly in one Resources folder are searched, and the whole path is
			// compared with the file name, so a path with '/' never matches. Unity searches
			// subfolders, and each call here makes a new TextAsset.
			foreach (string file in Directory.GetFiles(folder))
				if (Path.GetFileNameWithoutExtension(file) == path) return new TextAsset(path, File.ReadAllText(file));
			return null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found = Load(path);
			GameObject go = found as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost when the process ends. Unity writes them to
		/// disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("Log: " + message); }
		public static void LogWarning(object message) { Host.Write("Warning: " + message); }
		public static void LogError(object message) { Host.Write("Error: " + message); }
		public static void Break() { Host.Write("Break"); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Physics
	{
		/// <summary>Enabled colliders on the masked layers whose bounds come within radius of position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.Live())
			{
				if ((layerMask & (1 << go.layer)) == 0) continue;
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.enabled) continue;
				if ((c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public enum RenderingPath { VertexLit, Forward, DeferredLighting }

	public enum ForceMode { Force, Impulse }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, so this texture has no size or pixels, unlike Unity's.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		internal Material Copy() { return new Material { name = name, color = color, mainTexture = mainTexture }; }
	}

	public class AudioClip : Object
	{
		readonly float _length;

		/// <summary>Host: a clip of this name lasting length seconds.</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			_length = length;
		}

		public float length { get { return _length; } }
	}

	public class AudioSource : Behaviour
	{
		float playedAt = -1;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;

		/// <summary>Playing lasts the clip's length of game time, or until stopped when looping.</summary>
		public bool isPlaying
		{
			get { return clip != null && playedAt >= 0 && (loop || Time.time < playedAt + clip.length); }
		}

		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = -1; }
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool playOnAwake { get; set; }
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// This always reports success and never stops playing. Unity's Play returns false when
		/// there is no default clip and stops when the clip ends.
		/// </summary>
		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public class Animator : Behaviour { }

	public class Renderer : Component
	{
		[NonSerialized]
		Material instance;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; } = new Material();

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instance == null) sharedMaterial = instance = sharedMaterial.Copy();
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
		public int sortingOrder { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual Vector3 ClosestPoint(Vector3 point) { return transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }

		internal override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2f;
			// The box is treated as lined up with the world axes, ignoring rotation. Unity tests
			// the rotated box.
			return new Vector3(Mathf.Clamp(point.x, c.x - Math.Abs(half.x), c.x + Math.Abs(half.x)),
				Mathf.Clamp(point.y, c.y - Math.Abs(half.y), c.y + Math.Abs(half.y)),
				Mathf.Clamp(point.z, c.z - Math.Abs(half.z), c.z + Math.Abs(half.z)));
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		/// <summary>An impulse changes the velocity at once, a force over the frame (unit mass).</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + (mode == ForceMode.Impulse ? force : force * Time.deltaTime);
		}
	}

	public class Camera : Behaviour
	{
		public RenderingPath renderingPath { get; set; }

		/// <summary>The first enabled camera on an object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
				{
					Camera c = go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Around(System.Numerics.Matrix4x4.CreateScale(scale.x, scale.y, 1), pivotPoint);
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Around(System.Numerics.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad), pivotPoint);
		}

		static void Around(System.Numerics.Matrix4x4 m, Vector2 pivot)
		{
			System.Numerics.Matrix4x4 to = System.Numerics.Matrix4x4.CreateTranslation(-pivot.x, -pivot.y, 0);
			System.Numerics.Matrix4x4 back = System.Numerics.Matrix4x4.CreateTranslation(pivot.x, pivot.y, 0);
			GUI.matrix = new Matrix4x4(to * m * back * GUI.matrix.m);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
