// A plain stand-in for the engine's objects, components and transforms, written for this
// project's scripts so that they build and run without the engine. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return World.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { World.Destroy(obj, true); }

		// Keeps the object's root, with all below it, through scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			// The engine keeps only a root object, or a component on one, and warns otherwise;
			// this stub climbs to the root and keeps that whole tree.
			Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
			while (t.parent) t = t.parent;
			t.gameObject.kept = true;
		}

		// Components of the given type on active objects, in the order the objects were made.
		public static Object[] FindObjectsOfType(Type type)
		{
			return World.objects.Where(o => o.active).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live, kept;
		internal bool isActive = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(typeof(Transform));
			World.objects.Add(this);
			live = true;
		}

		public Transform transform { get { return (Transform)components[0]; } }

		// An inactive object gets Awake and OnEnable when first made active, and OnDisable when
		// made inactive.
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				World.Activated(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		// A script's RequireComponent adds the named component first.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(r.requiredComponent)) AddComponent(r.requiredComponent);
			Component c = Attach(type);
			World.Awaken(new[] { this });
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Tree().Where(o => includeInactive || o.active).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
		// This object and all below it.
		internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree())); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// The first active object of that name.
		public static GameObject Find(string name) { return World.objects.FirstOrDefault(o => o.active && o.name == name); }
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so changing it calls nothing, unlike the engine, which calls
		/// OnEnable or OnDisable when enabled changes.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Calls the named method after the given seconds of game time.
		public void Invoke(string methodName, float time) { World.invokes.Add((this, methodName, Time.time + time)); }

		// Runs to the first yield now; each `yield return null` resumes on the next frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) World.routines.Add((this, routine));
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the local values.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// This keeps the child's local position and rotation, while the engine's parent
				// setter keeps the world ones. A child moved here therefore takes on its new
				// parent's placement.
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(localScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(translation) : translation; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type requiredComponent;
		public RequireComponent(Type requiredComponent) { this.requiredComponent = requiredComponent; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// Marks a method that the editor's context menu calls; a host calls it itself.
	public class ContextMenu : Attribute
	{
		public ContextMenu(string name) { }
	}
}
