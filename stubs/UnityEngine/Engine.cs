// Stand-in for the Unity engine's player loop: the scene's objects, the frame (Start, Update,
// Invokes, coroutines, OnGUI, the frame's end), messages by name, Destroy and level loading. The
// console host in example/ registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public float until;
		}
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static List<Action> nextFrame = new List<Action>();
		static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static List<string> drawing = new List<string>();

		public static int frameCount { get; private set; }
		public static bool quit { get; internal set; }
		// What OnGUI drew in the last frame: window titles and labels.
		public static List<string> drawn { get; private set; }
		public static IEnumerable<GameObject> sceneObjects { get { return objects; } }

		/// <summary>
		/// A new run: no scene, time 0, empty preferences and the engine's settings as at start.
		/// </summary>
		public static void Reset()
		{
			objects.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear(); nextFrame.Clear();
			sceneNames.Clear(); sceneBuilders.Clear();
			pendingLevel = null; frameCount = 0; quit = false; drawn = new List<string>();
			Application.Reset(); PlayerPrefs.DeleteAll(); Input.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders[name] = build;
		}
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : "#" + index; }
		internal static bool HasScene(string name) { return sceneBuilders.ContainsKey(name); }
		internal static void RequestLoad(string name, AsyncOperation operation)
		{
			pendingLevel = name;
			pendingOperation = operation;
		}

		/// <summary>
		/// Every scene object is destroyed and the registered scene is built in its place.
		/// </summary>
		public static void Load(string name)
		{
			if (!HasScene(name)) throw new ArgumentException("no scene " + name);
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			destroys.Clear(); invokes.Clear(); routines.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			sceneBuilders[name]();
			if (pendingOperation != null) pendingOperation.isDone = true;
			pendingOperation = null;
		}

		/// <summary>
		/// A prefab is kept out of the scene: no look-up finds it, and Instantiate copies it in.
		/// </summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			go.inScene = false;
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		internal static GameObject Copy(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			go.transform.position = source.transform.position;
			go.transform.rotation = source.transform.rotation;
			go.transform.parent = parent;
			foreach (Component c in source.components) if (!(c is Transform)) c.CopyTo(go);
			foreach (Transform child in source.transform.children.ToArray()) Copy(child.gameObject, go.transform);
			return go;
		}

		/// <summary>
		/// Runs an action at the next frame, after its Updates: how the network's callbacks arrive.
		/// </summary>
		public static void NextFrame(Action action) { nextFrame.Add(action); }

		/// <summary>
		/// Calls the method on every enabled MonoBehaviour of every active object, with the
		/// argument or with none; nobody taking it is no error.
		/// </summary>
		public static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Call(mb, message, arg);
		}

		public static void Frame()
		{
			frameCount++;
			List<Action> callbacks = nextFrame;
			nextFrame = new List<Action>();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Call(mb, "Update", null);
			foreach (Action callback in callbacks) Guard(callback);
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner == null) invokes.Remove(inv);
				else if (Due(inv.at))
				{
					if (inv.repeat > 0) inv.at += inv.repeat;
					else invokes.Remove(inv);
					Call(inv.owner, inv.method, null);
				}
			}
			foreach (Routine r in routines.ToArray()) if (Ready(r)) Step(r);
			drawing = new List<string>();
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Call(mb, "OnGUI", null);
			drawn = drawing;
			DestroyDue();
			foreach (Routine r in routines.ToArray()) if (r.wait is WaitForEndOfFrame && r.owner != null) Step(r);
			DestroyDue();
			if (pendingLevel != null) Load(pendingLevel);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.isGone && mb.enabled && mb.gameObject.activeInHierarchy; }
		static bool Due(float at) { return Time.time >= at - 0.001f; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) all.AddRange(go.GetComponents<MonoBehaviour>());
			return all;
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (!Due(d.Value)) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void DestroyNow(Object o)
		{
			o.destroyed = true;
			Component component = o as Component;
			if (component != null)
			{
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static bool Ready(Routine r)
		{
			if (r.owner == null) { routines.Remove(r); return false; }
			if (r.wait is WaitForEndOfFrame) return false;
			if (r.wait is WaitForSeconds) return Due(r.until);
			if (r.wait is AsyncOperation) return ((AsyncOperation)r.wait).isDone;
			if (r.wait is WWW) ((WWW)r.wait).Wait();
			return r.frame < frameCount;
		}

		static void Step(Routine r)
		{
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			if (!more) { routines.Remove(r); return; }
			r.wait = r.body.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
		}

		internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool taken = false;
			foreach (GameObject go in targets)
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) taken |= Call(mb, name, value);
			if (!taken && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			MethodInfo none = Array.Find(found, m => m.GetParameters().Length == 0);
			MethodInfo one = Array.Find(found, m => m.GetParameters().Length == 1);
			return withArg ? one ?? none : none;
		}

		// For the host: the type a behaviour's method of that name takes, if one takes an argument.
		public static Type ArgumentType(GameObject go, string message)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = Method(mb.GetType(), message, true);
				if (m != null && m.GetParameters().Length == 1) return m.GetParameters()[0].ParameterType;
			}
			return null;
		}

		/// <summary>
		/// Calls a method of that name, whatever its access, with the argument when it takes one;
		/// an IEnumerator result runs as a coroutine. False when the behaviour has no such method.
		/// </summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Method(mb.GetType(), name, arg != null);
			if (m == null) return false;
			Guard(() =>
			{
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type type = m.GetParameters()[0].ParameterType;
					args = new object[] { type.IsInstanceOfType(arg) || !(arg is IConvertible) ? arg : Convert.ChangeType(arg, type) };
				}
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) StartRoutine(mb, routine);
			});
			return true;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
