// Stand-in for the game engine (UnityEngine), which no registry serves and this machine lacks:
// its object model, only as far as the game's scripts and the example call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine's object model: objects register in World lists, components attach to a
	/// GameObject, Instantiate copies a hierarchy by reflection, and MonoBehaviour.Invoke queues
	/// timed calls in World.
	/// </summary>
	public class HideInInspectorAttribute : Attribute { }

	/// <summary>
	/// There is no == overload here, so a destroyed object still compares unequal to null, unlike
	/// Unity, where it equals null.
	/// </summary>
	public class Object
	{
		static int lastId;
		[NonSerialized] readonly int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { World.doomed.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			IEnumerable<Object> all = World.objects.Concat<Object>(World.objects.SelectMany(o => o.components));
			return all.Where(type.IsInstanceOfType).ToArray();
		}

		/// <summary>Copies the object, its children and its components' fields; references into the
		/// copied hierarchy point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
					{
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
							object value = f.GetValue(pair.Key);
							if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
							// Every field not marked NonSerialized is copied, private ones too,
							// and a List or array keeps the same instance, unlike Unity, which
							// copies only serialized fields and gives the copy its own
							// collections.
							f.SetValue(pair.Value, value);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			World.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		/// <summary>Public List and array fields start empty, as after the engine loads them.</summary>
		internal Component Attach(Component c)
		{
			c.gameObject = this;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) == null && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
				{
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
				}
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name) { return World.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

		/// <summary>
		/// There is no check that the tag is defined, so an unknown tag gives null here, unlike
		/// Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	/// <summary>Position and rotation; scale is not kept.</summary>
	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Keeps the world position and rotation.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = p;
			rotation = r;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Its messages (Awake, OnEnable, Start, Update, OnMouseOver, OnMouseExit) are found by
	/// name, whatever their visibility.</summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;

		/// <summary>Calls the method after that many seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			// Game time is the frame count at a fixed 60 frames a second, unlike Unity, which uses
			// Time.time.
			World.invokes.Add(new World.Call { target = this, method = methodName, at = Time.frameCount / 60.0 + time });
		}

		/// <summary>Drops this behaviour's pending calls of the method.</summary>
		public void CancelInvoke(string methodName)
		{
			World.invokes.RemoveAll(c => c.target == this && c.method == methodName);
		}
	}
}
