// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get { return ownName; } set { ownName = value; } }
		internal virtual bool Dead { get { return destroyed; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.Dead; }
		public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones the whole hierarchy and points fields that referred to a part of the original at the clone's part.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (var pair in map)
			{
				if (!(pair.Value is MonoBehaviour)) continue;
				for (Type t = pair.Value.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only fields held directly by MonoBehaviours, private ones included, are
						// redirected here; Unity redirects serialized fields only, including
						// references inside arrays and lists.
						var value = f.GetValue(pair.Value) as Object;
						Object mapped;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) f.SetValue(pair.Value, mapped);
					}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		/// <summary>Marks the object; it is removed at the frame's end.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool Doomed { get { return Engine.destroyQueue.Contains(this) || (transform.parent != null && transform.parent.gameObject.Doomed); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(c => c); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => c).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component
		{
			T own = GetComponent<T>();
			if (own) return own;
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found) return found;
			}
			return null;
		}
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just finds nothing here, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(o => o && o.tag == tag);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag };
			map[this] = copy;
			copy.components.Clear();
			foreach (Component c in components)
			{
				Component cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform = (Transform)map[transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Dead { get { return destroyed || gameObject.destroyed; } }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method, private too, that many simulated seconds later unless the object is destroyed.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Engine.time + time });
		}

		/// <summary>Drops this behaviour's pending calls of the named method.</summary>
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);
		}
	}

	/// <summary>Position, scale and rotation; a child's world position follows its parent. Rotation is kept but not applied.</summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
