// Stand-in for the Unity engine: the host's part, which Unity itself plays. A program or test uses
// it to build scenes, register prefabs, set input and run frames; the game's scripts never call it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Builds the objects of a scene; Application.LoadLevel calls it with the scene name.</summary>
		public static Action<string> SceneBuilder;

		/// <summary>Every line the game logged.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>Set once the game has called Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }

		internal static void Write(string line) { Log.Add(line); }

		/// <summary>A new object kept out of the scene, to be registered and instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		/// <summary>Resources.Load(name) answers with this prefab.</summary>
		public static void RegisterPrefab(string name, Object prefab) { Resources.prefabs[name] = prefab; }

		public static void LoadScene(string name) { Application.LoadLevel(name); }

		public static void Frame(float deltaTime = 1f / 30f) { Engine.Frame(deltaTime); }

		public static void RunFrames(int count, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
		}

		/// <summary>Runs frames of a fixed step until this much unscaled time has passed.</summary>
		public static void RunSeconds(float seconds, float deltaTime = 1f / 30f)
		{
			RunFrames((int)Math.Ceiling(seconds / deltaTime - 1E-4f), deltaTime);
		}

		/// <summary>
		/// A click on the object as Unity and NGUI deliver it: OnMouseDown and OnMouseUp for a
		/// collider under the mouse, OnClick for a widget. Nothing happens without an active object
		/// and an enabled collider.
		/// </summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Collider c3 = go.GetComponent<Collider>();
			Collider2D c2 = go.GetComponent<Collider2D>();
			if (!((c3 != null && c3.enabled) || (c2 != null && c2.enabled))) return false;
			go.SendMessage("OnMouseDown");
			go.SendMessage("OnMouseUp");
			go.SendMessage("OnClick");
			return true;
		}

		/// <summary>NGUI's hover message for a widget.</summary>
		public static void Hover(GameObject go, bool isOver) { go.SendMessage("OnHover", isOver); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && Input.held.Add(key)) Input.down.Add(key);
			if (!pressed) Input.held.Remove(key);
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !Input.buttons[button]) Input.buttonsDown[button] = true;
			if (!pressed && Input.buttons[button]) Input.buttonsUp[button] = true;
			Input.buttons[button] = pressed;
		}

		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Clears the scene, prefabs, time, input, settings kept for the run and the log.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Resources.prefabs.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Log.Clear();
			HasQuit = false;
			SceneBuilder = null;
			Application.loadedLevelName = string.Empty;
		}
	}
}
