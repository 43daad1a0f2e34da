// Stand-in for the engine's UnityEngine.GameObject, Component, Behaviour and MonoBehaviour
// (outside code, not in this repository): a GameObject holds a Transform and components; the
// lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) are run by `Engine`.
namespace UnityEngine {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Holds an object's Transform and components and hands every component lookup to the owning
	/// GameObject, while Engine sends the lifecycle messages as objects wake, turn on or off, and
	/// are destroyed.
	/// </summary>
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		internal bool active = true;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			this.transform = new Transform();
			this.transform.owner = this;
			this.components.Add(this.transform);
			Engine.gameObjects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return this.active; }
		}

		public bool activeInHierarchy {
			get {
				return this.active && !this.destroyed &&
				       (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value) {
			if (this.active == value) {
				return;
			}
			this.active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			var component = (Component)Activator.CreateInstance(componentType, true);
			component.owner = this;
			this.components.Add(component);
			Engine.InitSerializedFields(component);
			Engine.RefreshComponent(component);
			return component;
		}

		public T GetComponent<T>() {
			return this.GetComponents<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type) {
			return this.components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() {
			return this.components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return this.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			this.CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive) {
			if (!includeInactive && !this.activeInHierarchy) {
				return;
			}
			found.AddRange(this.GetComponents<T>());
			foreach (var child in this.transform.children.ToList()) {
				child.gameObject.CollectInChildren(found, includeInactive);
			}
		}

		public T GetComponentInParent<T>() {
			return this.GetComponentsInParent<T>().FirstOrDefault();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false) {
			var found = new List<T>();
			for (var t = this.transform; t != null; t = t.parent) {
				if (includeInactive || t.gameObject.activeInHierarchy) {
					found.AddRange(t.gameObject.GetComponents<T>());
				}
			}
			return found.ToArray();
		}

	}

	public class Component : Object {
		internal GameObject owner;

		internal bool awoken;

		public GameObject gameObject {
			get { return this.owner; }
		}

		public Transform transform {
			get { return this.owner == null ? null : this.owner.transform; }
		}

		public override string name {
			get { return this.owner == null ? base.name : this.owner.name; }
			set {
				if (this.owner == null) {
					base.name = value;
				} else {
					this.owner.name = value;
				}
			}
		}

		public T GetComponent<T>() {
			return this.owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return this.owner.GetComponent(type);
		}

		public T[] GetComponents<T>() {
			return this.owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return this.owner.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return this.owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>() {
			return this.owner.GetComponentInParent<T>();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive = false) {
			return this.owner.GetComponentsInParent<T>(includeInactive);
		}

	}

	public class Behaviour : Component {
		bool enabledFlag = true;

		/// <summary>OnEnable was called and OnDisable not yet.</summary>
		internal bool isOn;

		internal bool started;

		public bool enabled {
			get { return this.enabledFlag; }
			set {
				if (this.enabledFlag == value) {
					return;
				}
				this.enabledFlag = value;
				Engine.RefreshComponent(this);
			}
		}

		internal bool enabledInternal {
			set { this.enabledFlag = value; }
		}

		public bool isActiveAndEnabled {
			get { return this.isOn; }
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (this.owner == null || !this.owner.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(routine, this);
		}

		/// <summary>
		/// Stops every coroutine running this enumerator, whichever behaviour started it, unlike
		/// Unity, which stops only those started on this behaviour.
		/// </summary>
		public void StopCoroutine(IEnumerator routine) {
			Engine.StopCoroutine(routine);
		}

		public void StopCoroutine(Coroutine routine) {
			Engine.StopCoroutine(routine);
		}

		public void StopAllCoroutines() {
			Engine.StopAllCoroutines(this);
		}

	}
}
