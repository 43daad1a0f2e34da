// Stand-in for the engine's UnityEngine.Object, ScriptableObject and ISerializationCallbackReceiver
// (outside code, not in this repository): named engine objects; a destroyed object compares equal to
// null, like in the engine. Instantiate clones GameObjects with their components (shallow field copy,
// references inside the cloned hierarchy remapped); Destroy is done at the end of the frame.
namespace UnityEngine {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class Object {
		static int nextId;

		int instanceId = ++nextId;

		string objectName = "";

		internal bool destroyed;

		public virtual string name {
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		public int GetInstanceID() {
			return this.instanceId;
		}

		internal Object CloneObject() {
			var clone = (Object)this.MemberwiseClone();
			clone.instanceId = ++nextId;
			return clone;
		}

		public override string ToString() {
			return this.name + " (" + this.GetType().FullName + ")";
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other) || other == null && this.destroyed;
		}

		public override int GetHashCode() {
			return this.instanceId;
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(a, b) || IsNull(a) && IsNull(b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static void Destroy(Object obj) {
			Engine.Destroy(obj, false);
		}

		public static void DestroyImmediate(Object obj) {
			Engine.Destroy(obj, true);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Engine.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)Engine.Clone(original, parent);
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type) {
			return FindObjectsOfType(type).FirstOrDefault();
		}

		/// <summary>Active GameObjects and the components on them, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (var go in Engine.gameObjects.ToList()) {
				if (go.destroyed || !go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
	}

	/// <summary>Data object; CreateInstance calls its Awake and OnEnable like the engine.</summary>
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type) {
			var instance = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.InitSerializedFields(instance);
			Engine.SendMessage(instance, "Awake");
			Engine.SendMessage(instance, "OnEnable");
			return instance;
		}
	}

	public interface ISerializationCallbackReceiver {
		void OnBeforeSerialize();

		void OnAfterDeserialize();
	}
}
