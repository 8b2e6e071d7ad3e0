// Stand-in for the Unity engine, written from the calls of the scripts in src/: objects, their
// components and the transform hierarchy. Not Unity's source; only what the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>False for a null reference, as the scripts test "if (obj)".</summary>
		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null); }

		/// <summary>
		/// Clones a GameObject, or the GameObject of a Component (returning the clone's matching
		/// component), with its components and children, at the given place.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineHost.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			EngineHost.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			if (!value)
			{
				EngineHost.DropInactiveRoutines();
			}
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>Adds a component; a RectTransform takes the place of the plain Transform.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			if (component is Transform replacement)
			{
				transform.MoveTo(replacement);
				replacement.owner = this;
				components[0] = replacement;
				return component;
			}
			Attach(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.Live())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.Live())
			{
				if (go.tag == tag)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public bool CompareTag(string tag) { return owner.CompareTag(tag); }

		/// <summary>A copy of this component's state for a clone of its object.</summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) return localPosition;
				return parentTransform.position + parentTransform.rotation * Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 scale = parentTransform.lossyScale;
				localPosition = new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		/// <summary>Turns by Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}

		/// <summary>Hands this transform's place in the hierarchy to another (a RectTransform).</summary>
		internal void MoveTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localRotation = localRotation;
			other.localScale = localScale;
			other.parentTransform = parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
			foreach (Transform child in children)
			{
				child.parentTransform = other;
				other.children.Add(child);
			}
		}

		/// <summary>Places this transform under a parent keeping its local values, for clones.</summary>
		internal void AttachLocal(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Divide(float value, float by) { return by == 0f ? 0f : value / by; }
	}

	public class RectTransform : Transform
	{
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield; the frame loop goes on with it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this);
		}

		/// <summary>A fresh script of the same class with its public (Inspector) fields copied.</summary>
		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)System.Activator.CreateInstance(GetType());
			for (System.Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly))
				{
					field.SetValue(copy, field.GetValue(this));
				}
			}
			copy.enabled = enabled;
			return copy;
		}
	}
}
