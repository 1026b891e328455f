// Stand-in for Unity's object model (UnityEngine): Object with Unity's null, GameObject,
// Component, Transform, Behaviour and MonoBehaviour. Plain: what the game's scripts call, run by
// the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>Unity's null: a destroyed object equals null and is false.</summary>
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// This gives only the name, while Unity's Object.ToString adds the type in brackets after
		/// it.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Copies the object with its children and components; references into the copied
		/// hierarchy point at the copy. The copy goes into the scene.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					foreach (var f in Fields(c.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			Engine.Wake(copy);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in source.transform.children.ToArray())
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is ICollection) return Activator.CreateInstance(value.GetType(), value);
			return value;
		}

		/// <summary>The fields a copy takes: those of the component's own type and of the engine's
		/// component types below Component, but not MonoBehaviour's bookkeeping.</summary>
		internal static IEnumerable<System.Reflection.FieldInfo> Fields(Type type)
		{
			for (; type != typeof(Component); type = type.BaseType)
				if (type != typeof(MonoBehaviour))
					foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						yield return f;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.SceneObjects().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool inScene = true;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Engine.Wake(this);
			else Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = Attach((Component)Activator.CreateInstance(type));
			Engine.Wake(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			object c = GetComponent(typeof(T));
			// Children are searched whether or not they are active. Unity's GetComponentInChildren
			// returns only components on active GameObjects unless it is asked to include inactive
			// ones.
			for (int i = 0; c == null && i < transform.childCount; i++)
				c = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return (T)c;
		}

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName) { Engine.Message(this, methodName, null); }

		public static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (v - position), s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
