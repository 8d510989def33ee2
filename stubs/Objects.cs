// Stand-in for the Unity engine: objects, components and the transform hierarchy, written from
// what the game's scripts and the start call. It is no part of the game.
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// Unity's Object overloads == so that a destroyed object equals null; this stub does not,
		/// and a destroyed object only carries this flag.
		/// </summary>
		internal bool destroyed;
		public string name { get; set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			Engine.destroyQueue.Add(obj);
		}

		public static GameObject Instantiate (GameObject original) {
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Clone();
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Calls the method by name after time seconds, then every repeatRate seconds of game time.</summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();

		/// <summary>A new object enters the scene at once; the host takes prefabs out with Engine.Prefab.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively (bool state) {
			active = state;
			foreach(Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find(c => c is T);
		}

		/// <summary>Awake runs at once, except while the host is loading a level.</summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(!Engine.loading && Engine.objects.Contains(this) && activeInHierarchy) Engine.Send(component, "Awake", null);
			return component;
		}

		/// <summary>Calls the named method, private ones too, on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach(Component c in components.ToArray()) if(c is MonoBehaviour) Engine.Send(c, methodName, value);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		}

		internal GameObject Clone () {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach(Component c in components) {
				if(c is Transform) continue;
				// Fields are copied as they stand, so a field that refers to another part of the
				// original still points there, whereas Unity's Instantiate points it at the
				// matching part of the copy.
				Component part = c.Copy();
				part.gameObject = copy;
				copy.components.Add(part);
			}
			foreach(Transform child in transform.children) child.gameObject.Clone().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the local position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position and rotation instead.
			set {
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Transform FindChild (string name) {
			return children.Find(c => c.gameObject.name == name);
		}

		public void LookAt (Transform target) {
			LookAt(target.position);
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Rotate (Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}
	}
}
