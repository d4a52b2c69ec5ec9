// Stand-in for the Unity engine, not the engine itself: a plain object model (Object,
// GameObject, Component, Behaviour, MonoBehaviour, Transform) with only the members that the
// game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool gone => destroyed;

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.gone;

		public override string ToString() => name;

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object o) => Engine.dying.Add(o);

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).OfType<T>().FirstOrDefault();

		// Copies a GameObject with its children and components into the scene; fields that point
		// inside the original point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject) original, null, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object inner && map.TryGetValue(inner, out Object moved))
							f.SetValue(c, moved);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			copy.components.Clear();
			foreach (Component c in original.components)
			{
				var k = (Component) c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour b)
					b.started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.Attach(parent);
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; internal set; }

		// Joins the running scene; Engine.Prefab keeps one out of it.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf => active;

		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		// A RectTransform takes the place of the plain Transform; add it before any parent or child.
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			if (c is Transform t && transform != null)
			{
				components[0] = transform = t;
				return c;
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(g => g.components).OfType<T>().ToArray();

		// This object, then its descendants depth first.
		internal IEnumerable<GameObject> Tree(bool activeOnly)
		{
			if (activeOnly && !active)
				yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree(activeOnly))
					yield return g;
		}

		/// <summary>
		/// This matches the whole name only; Unity also treats a name with slashes as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool gone => destroyed || gameObject.destroyed;

		public Renderer renderer => GetComponent<Renderer>();

		public AudioSource audio => GetComponent<AudioSource>();

		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (T c in t.gameObject.components.OfType<T>())
					return c;
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		// A disabled behaviour gets no Start or Update.
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		internal Transform root => parent == null ? this : parent.root;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		// Keeps the world position and rotation.
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			Attach(newParent);
			position = p;
			rotation = r;
		}

		internal void Attach(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		/// <summary>
		/// This looks only at direct children by exact name, while Unity's lookup also follows a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		public void Translate(Vector3 translation) => position += rotation * translation;

		public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class RectTransform : Transform
	{
	}
}
