// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : o == null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Runtime.Instantiate(original);
		}

		/// <summary>
		/// The rotation argument is ignored in this stub; Unity gives the clone that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Runtime.Instantiate(original);
			if (clone is GameObject go)
				go.transform.position = position;
			else if (clone is Component c)
				c.transform.position = position;
			return clone;
		}

		public static void Destroy(Object obj)
		{
			Runtime.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Runtime.Keep(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Runtime.Live<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool active = true;

		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			bool isRect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			transform = isRect ? new RectTransform() : new Transform();
			transform.owner = this;
			components.Add(transform);
			Runtime.AddRoot(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform) && t != typeof(Transform))
					AddComponent(t);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating sends no OnDisable in this stub, unlike Unity, and only stops coroutines
		/// whose objects are now inactive.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Runtime.Awaken(this);
			else
				Runtime.StopInactiveCoroutines();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy)
				Runtime.Awaken(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					list.Add(t);
			return list.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: setting it sends no OnEnable or OnDisable, whereas Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void Invoke(string methodName, float time)
		{
			Runtime.AddInvoke(this, methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Runtime.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Runtime.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Runtime.CancelInvoke(this, methodName);
		}

		/// <summary>
		/// Starts even on an inactive GameObject in this stub; Unity refuses then and logs an
		/// error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Runtime.StopCoroutines(this);
		}
	}

	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value); }
		}

		public Vector3 position
		{
			// The world position here is only the parent's position plus localPosition, with no
			// parent rotation or scale. Unity applies both, so under a parent at the origin with
			// scale 2, a local (1,0,0) is (2,0,0) in Unity but (1,0,0) here.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if (parentT != null)
				parentT.children.Remove(this);
			else
				Runtime.RemoveRoot(gameObject);
			parentT = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else
				Runtime.AddRoot(gameObject);
			if (worldPositionStays)
				position = world;
		}

		public void SetAsLastSibling()
		{
			if (parentT == null)
				return;
			parentT.children.Remove(this);
			parentT.children.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Taken as localPosition in this stub; Unity measures anchoredPosition from the anchor
			// reference point, so the two match only for some anchor and pivot settings.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
