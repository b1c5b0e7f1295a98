// Stand-in for the Unity engine (UnityEngine): the run-time core. It keeps the scene's objects and
// calls the scripts' event methods in Unity's order (Awake and OnEnable, Start, Update, coroutines
// and invokes, LateUpdate, end-of-frame destruction), copies objects for Instantiate and loads
// scenes through the host's scene builder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int stepFrame;
		internal bool done;
	}

	internal static class Engine
	{
		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float rate;
			public bool cancelled;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
		internal static bool loading;
		internal static bool inFrame;
		internal static int frameCount;
		static string pendingLevel;

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>The scene's active objects, in the order they were made.</summary>
		internal static List<GameObject> Live()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy) live.Add(go);
			return live;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.InScene)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;
		}

		#region event methods

		/// <summary>
		/// The method of this name at any access level, nearest the object's own class first, taking
		/// no argument or the one given.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			(Type, string, Type) key = (type, name, value == null ? null : value.GetType());
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) { found = m; break; }
					if (ps.Length == 0 && found == null) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a script's event method; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, value);
			if (m == null) return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		#endregion

		#region activation

		/// <summary>
		/// Brings every script of the object and its children in line with its state: Awake the first
		/// time the object is active, OnEnable and OnDisable as it turns on and off; an object that
		/// turns off loses its coroutines.
		/// </summary>
		internal static void Refresh(GameObject go)
		{
			if (loading || go == null) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (go.InScene && go.activeInHierarchy)
				{
					if (!mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake");
					}
					if (mb.enabled && !mb.onEnabled && !mb.destroyed && go.activeInHierarchy)
					{
						mb.onEnabled = true;
						Call(mb, "OnEnable");
					}
				}
				if (mb.onEnabled && (!mb.enabled || !go.activeInHierarchy || !go.InScene))
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
			}
			if (!go.activeInHierarchy || !go.InScene) StopCoroutines(go);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		#endregion

		#region instantiate and destroy

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
				copy.transform.localScale = source.transform.localScale;
			}
			finally
			{
				loading = wasLoading;
			}
			Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies every field the engine would keep; references into the copied tree follow the copy.</summary>
		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// In this stub every instance field is copied, private ones too, and a List or
					// other class object stays shared with the source, unlike Unity, which copies
					// only serialized fields and gives the clone its own lists and serializable
					// objects.
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
			if (source is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) return null;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			if (!copy.GetType().GetElementType().IsValueType)
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if (obj == null) return;
			if (immediate) DoDestroy(obj);
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DoDestroy(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				// In this stub, destroying a Transform is ignored without a message, unlike Unity,
				// which refuses it with an error.
				if (obj is Transform) return;
				Component c = (Component)obj;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Component c in go.components.ToArray())
				if (!(c is Transform)) DestroyComponent(c);
			foreach (Transform child in go.transform.children.ToArray()) DoDestroy(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.transform.destroyed = true;
			go.destroyed = true;
			StopCoroutines(go);
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
				if (mb.awoken) Call(mb, "OnDestroy");
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		#endregion

		#region coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.stepFrame = frameCount;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogError("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
					co.done = true;
					return;
				}
				if (co.done || co.owner.destroyed)
				{
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.wait = y;
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			// In this stub, any other yielded value, null included, resumes at the next frame's
			// coroutine step. Unity does the same for null, but resumes its end-of-frame and
			// fixed-step waits at those points instead.
			if (co.wait is WaitForSeconds) return Time.time >= co.resumeAt;
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			if (co.wait is WWW) return ((WWW)co.wait).isDone;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (name == null || co.name == name)) co.done = true;
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner.gameObject, go)) co.done = true;
		}

		#endregion

		#region invokes

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in invokes)
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.owner.destroyed || Time.time < e.time) continue;
				if (e.rate > 0) e.time += e.rate;
				else e.cancelled = true;
				Call(e.owner, e.method);
			}
			invokes.RemoveAll(e => e.cancelled || e.owner.destroyed);
		}

		#endregion

		#region frames and scenes

		/// <summary>
		/// In this stub a frame has no FixedUpdate, physics, OnGUI or rendering, unlike Unity: it
		/// runs only Start, Update, invokes, coroutines, LateUpdate and queued destruction, in that
		/// order, and then any pending scene load.
		/// </summary>
		internal static void Frame(float dt)
		{
			inFrame = true;
			frameCount++;
			Time.Advance(dt);
			try
			{
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!Running(mb) || mb.started) continue;
					mb.started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null) StartCoroutine(mb, routine, "Start");
				}
				foreach (MonoBehaviour mb in Behaviours())
					if (Running(mb) && mb.started) Call(mb, "Update");
				RunInvokes();
				foreach (Coroutine co in coroutines.ToArray())
					if (!co.done && co.stepFrame < frameCount && Ready(co)) Step(co);
				coroutines.RemoveAll(co => co.done);
				foreach (MonoBehaviour mb in Behaviours())
					if (Running(mb) && mb.started) Call(mb, "LateUpdate");
				while (destroyQueue.Count > 0)
				{
					Object obj = destroyQueue[0];
					destroyQueue.RemoveAt(0);
					DoDestroy(obj);
				}
			}
			finally
			{
				Input.EndFrame();
				inFrame = false;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				DoLoadLevel(level);
			}
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else DoLoadLevel(name);
		}

		static void DoLoadLevel(string name)
		{
			DestroyRoots(go => go.InScene && !go.keepOnLoad);
			destroyQueue.Clear();
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			try
			{
				if (Host.SceneBuilder != null) Host.SceneBuilder(name);
				else Debug.LogWarning("No scene builder: scene '" + name + "' is empty.");
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.InScene && go.transform.parent == null) Refresh(go);
		}

		/// <summary>Destroys the chosen root objects, again for those that a script's OnDestroy makes.</summary>
		static void DestroyRoots(Predicate<GameObject> chosen)
		{
			for (int pass = 0; pass < 3; pass++)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && chosen(go)) DoDestroy(go);
		}

		internal static void Reset()
		{
			DestroyRoots(go => true);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			loading = false;
		}

		#endregion
	}
}
