// Stand-in for UnityEngine.Object, GameObject, Component and the behaviours of the Unity engine:
// only what the scripts call, behaving as Unity does (Unity's null for destroyed objects, messages
// found by name, look-ups that see only objects active in the scene).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool isGone { get { return destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.isGone, bNull = (object)b == null || b.isGone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// The scripts copy whole objects: a prefab comes into the scene as NAME(Clone).
		public static Object Instantiate(Object original)
		{
			// Only game objects can be copied here: a component passed in throws on this cast,
			// while Unity copies the component's game object and returns the copied component.
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		public Transform transform;
		public string tag { get; set; }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transform = AddComponent<Transform>();
			inScene = true;
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
		/// enabled behaviours, which this stub never does.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			Attach(c);
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			// Unity also calls OnEnable after Awake when a behaviour is added to an active object;
			// this stub calls only Awake.
			if (inScene && activeInHierarchy && c is MonoBehaviour) Engine.Call((MonoBehaviour)c, "Awake", null);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray();
		}

		static List<GameObject> Active(Predicate<GameObject> match)
		{
			return Engine.objects.FindAll(go => go.activeInHierarchy && match(go));
		}
		/// <summary>
		/// Matches the whole name only, while Unity's Find also accepts a path of names joined by
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) { return Active(go => go.name == name).Find(go => true); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that was never defined just gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Active(go => go.tag == tag).Find(go => true); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active(go => go.tag == tag).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(new List<GameObject> { this }, methodName, value, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			List<GameObject> all = new List<GameObject>();
			foreach (Component c in transform.GetComponentsInChildren<Transform>()) all.Add(c.gameObject);
			Engine.Send(all, methodName, null, options);
		}
		public void SendMessageUpwards(string methodName)
		{
			List<GameObject> all = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) all.Add(t.gameObject);
			Engine.Send(all, methodName, null, SendMessageOptions.RequireReceiver);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool isGone { get { return destroyed || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		/// <summary>
		/// Children are searched whether active or not, while Unity's version without an argument
		/// skips inactive game objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>(gameObject.GetComponents<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }

		// A copy for Instantiate: the same field values on another object.
		internal virtual Component CopyTo(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			go.Attach(c);
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name) { return children.Find(t => t.name == name); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
		}
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component CopyTo(GameObject go)
		{
			MonoBehaviour c = (MonoBehaviour)base.CopyTo(go);
			c.started = false;
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, false).Invoke(this, null));
		}
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object { }
	public class GUISkin : ScriptableObject { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }

		internal override Component CopyTo(GameObject go)
		{
			Renderer c = (Renderer)base.CopyTo(go);
			if (_material != null) c._material = new Material { color = _material.color };
			return c;
		}
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }

	public class Camera : Behaviour
	{
		public float far = 1000;
		public float orthographicSize = 5;

		/// <summary>
		/// Treats every camera as orthographic and ignores its rotation, so a perspective camera
		/// maps points differently than in Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float half = Screen.height / 2f;
			return transform.position + new Vector3((position.x - Screen.width / 2f) / half * orthographicSize, (position.y - half) / half * orthographicSize, position.z);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
