// Stand-in for the Unity engine (UnityEngine.dll): objects, components and the transform
// hierarchy, enough for the game's scripts to run on a plain host. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }

		public int GetInstanceID() => id;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
		public override int GetHashCode() => id;
		public override string ToString() => name;

		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			var sourceObject = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Host.Clone(sourceObject, null, map);
			Host.CopyFields(map);
			Host.Activate(copy);
			return (T)map[original];
		}

		public static T FindObjectOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true, keepOnLoad;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Host.Propagate(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (inScene && activeInHierarchy && !Host.building) Host.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;
		[NonSerialized] internal bool awoken, started;
		public GameObject gameObject { get => gameObjectField; internal set => gameObjectField = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

		/// <summary>Engine-side work when the component becomes active (particle clocks and such).</summary>
		internal virtual void OnEngineEnable() { }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (awoken && gameObject.inScene && gameObject.activeInHierarchy)
				{
					if (value) OnEngineEnable();
					Host.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

		public Coroutine StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName).Invoke(this, null));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get => parentField;
			set => SetParent(value);
		}

		public Transform root => parentField == null ? this : parentField.root;

		public Vector3 position
		{
			// World position here is just the parent's position plus localPosition, ignoring every
			// parent's rotation and scale, unlike Unity, which applies both.
			get => parentField == null ? localPosition : parentField.position + localPosition;
			set => localPosition = parentField == null ? value : value - parentField.position;
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			parentField?.children.Remove(this);
			parentField = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Host.Propagate(gameObject, !was);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		/// <summary>
		/// Only axis.z counts and only eulerAngles.z changes here, unlike Unity, which turns the
		/// object about the full axis in local space.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) => eulerAngles.z += axis.z * angle;

		/// <summary>Turns the position about point by angle degrees in the xy plane.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			// Only the xy plane and axis.z are used here, unlike Unity, which turns the object
			// about any axis through point.
			double radians = axis.z * angle * Math.PI / 180;
			var offset = position - point;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			position = point + new Vector3(offset.x * cos - offset.y * sin, offset.x * sin + offset.y * cos, offset.z);
			eulerAngles.z += axis.z * angle;
		}

		/// <summary>
		/// This adds straight to localPosition, unlike Unity, whose default moves the object along
		/// its own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) => localPosition += translation;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
