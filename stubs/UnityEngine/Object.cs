// A stand-in for the Unity engine, not the engine: objects, their components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;

		public override string ToString () {
			return name;
		}

		public static void Destroy (Object obj) {
			Destroy(obj, 0);
		}

		// The object leaves the scene at the end of the frame t seconds on; a later call never puts that off.
		public static void Destroy (Object obj, float t) {
			int frame = Scene.FramesAfter(t);
			if (!Scene.destroyAt.TryGetValue(obj, out int due) || frame < due) Scene.destroyAt[obj] = frame;
		}

		// The clone keeps the original's local position, rotation and scale, now under parent.
		public static T Instantiate<T> (T original, Transform parent) where T : Object {
			T clone = Clone(original);
			(clone as Component).transform.parent = parent;
			return clone;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T clone = Clone(original);
			(clone as Component).transform.position = position;
			(clone as Component).transform.rotation = rotation;
			return clone;
		}

		// Copies the original component's object, with its components and their field values, into the scene.
		static T Clone<T> (T original) where T : Object {
			GameObject source = (original as Component).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Skip(1)) copy.Add(component.Copy());
			return (T)(object)copy.components[source.components.IndexOf(original as Component)];
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Scene.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		// For the host: a new object in the running scene.
		public GameObject (string name) {
			this.name = name;
			Add(new Transform());
			Scene.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			Add(component);
			return component;
		}

		internal void Add (Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the method of that name on each of the object's scripts, with value when it takes one.
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Scene.Call(behaviour, methodName, value);
		}

		public static GameObject Find (string name) {
			return Scene.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Scene.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		// Reaches the object and all its children.
		public void BroadcastMessage (string methodName) {
			gameObject.SendMessage(methodName);
			foreach (Transform child in transform.children.ToList()) child.BroadcastMessage(methodName);
		}

		// The object, then each parent.
		public void SendMessageUpwards (string methodName, SendMessageOptions options) {
			for (Transform owner = transform; owner != null; owner = owner.parent) owner.gameObject.SendMessage(methodName);
		}

		internal virtual Component Copy () {
			return (Component)MemberwiseClone();
		}

		// The engine's own work on this component at the end of each frame.
		internal virtual void Simulate () {
		}
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// The child keeps its local values.
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		// Scale in the world, leaving out the skew that rotated parents would add.
		Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 scale = parent.lossyScale;
				localPosition = Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z));
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
	}

	public class MonoBehaviour : Component {

		// Runs to the first yield at once.
		public void StartCoroutine (IEnumerator routine) {
			Scene.Resume(routine);
		}

		public void Invoke (string methodName, float time) {
			Scene.invokes.Add((this, methodName, Scene.FramesAfter(time)));
		}

		public static void print (object message) {
			Debug.Log(message);
		}
	}

	// A missing receiver is never an error here.
	public enum SendMessageOptions { DontRequireReceiver }

	public class HideInInspector : System.Attribute {
	}
}
