// Stand-in for the engine's own player loop (outside code, not in this repository; src/ does not
// call it): the frame loop that the host and the tests run. It keeps the scene (every GameObject),
// sends the lifecycle messages to components by name like the engine (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy), runs coroutines and carries out Destroy at the end of
// the frame. Exceptions thrown by messages and coroutines are logged through Debug.LogException
// and the frame goes on, like in the engine.
namespace UnityEngine {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	public static class Engine {
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();

		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		static readonly List<Object> pendingDestroys = new List<Object>();

		static readonly Dictionary<(Type, string, int), MethodInfo> messageCache =
			new Dictionary<(Type, string, int), MethodInfo>();

		static bool inEndOfFrame;

		/// <summary>Runs one frame: Start for new components, Update, coroutines, LateUpdate,
		/// end-of-frame coroutines, then the destroys requested so far.</summary>
		public static void RunFrame(float deltaTime = 1f / 60f) {
			Time.Advance(deltaTime);
			foreach (var behaviour in Behaviours()) {
				if (behaviour.isOn && !behaviour.started) {
					behaviour.started = true;
					if (SendMessage(behaviour, "Start") is IEnumerator routine && behaviour is MonoBehaviour mono) {
						StartCoroutine(routine, mono);
					}
				}
			}
			foreach (var behaviour in Behaviours()) {
				if (behaviour.isOn && behaviour.started) {
					SendMessage(behaviour, "Update");
				}
			}
			RunCoroutines();
			foreach (var behaviour in Behaviours()) {
				if (behaviour.isOn && behaviour.started) {
					SendMessage(behaviour, "LateUpdate");
				}
			}
			inEndOfFrame = true;
			try {
				RunCoroutines();
			} finally {
				inEndOfFrame = false;
			}
			ProcessDestroys();
		}

		/// <summary>Runs frames until the condition holds; false when maxFrames passed first. Each frame
		/// lasts at least a millisecond, so that web requests (real time) can finish.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 1000, float deltaTime = 1f / 60f) {
			for (var i = 0; i < maxFrames; i++) {
				if (condition()) {
					return true;
				}
				RunFrame(deltaTime);
				System.Threading.Thread.Sleep(1);
			}
			return condition();
		}

		/// <summary>Destroys the whole scene at once and stops all coroutines; time and frame count start
		/// again from zero.</summary>
		public static void Reset() {
			foreach (var go in gameObjects.Where(g => g.transform.parent == null).ToList()) {
				Destroy(go, true);
			}
			gameObjects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			Time.Reset();
			Screen.fullScreen = false;
		}

		public static Coroutine StartCoroutine(IEnumerator routine, MonoBehaviour owner = null) {
			if (routine == null) {
				throw new NullReferenceException("routine is null");
			}
			var coroutine = new Coroutine(routine, owner);
			Advance(coroutine);
			if (!coroutine.done) {
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		public static void StopCoroutine(Coroutine coroutine) {
			if (coroutine != null) {
				coroutine.done = true;
			}
		}

		public static void StopCoroutine(IEnumerator routine) {
			foreach (var coroutine in coroutines.Where(c => c.routine == routine)) {
				coroutine.done = true;
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner) {
			foreach (var coroutine in coroutines.Where(c => ReferenceEquals(c.owner, owner))) {
				coroutine.done = true;
			}
		}

		static void RunCoroutines() {
			foreach (var coroutine in coroutines.ToList()) {
				if (coroutine.done) {
					continue;
				}
				var owner = coroutine.owner;
				if (!ReferenceEquals(owner, null) && (owner.destroyed || !owner.gameObject.activeInHierarchy)) {
					coroutine.done = true;
					continue;
				}
				if (IsReady(coroutine)) {
					Advance(coroutine);
				}
			}
			// A coroutine that waits on one which ended in this pass goes on in the same frame.
			bool resumed;
			do {
				resumed = false;
				foreach (var coroutine in coroutines.ToList()) {
					if (!coroutine.done && coroutine.wait is Coroutine other && other.done && !inEndOfFrame) {
						Advance(coroutine);
						resumed = true;
					}
				}
			} while (resumed);
			coroutines.RemoveAll(c => c.done);
		}

		static bool IsReady(Coroutine coroutine) {
			var frame = Time.frameCount;
			switch (coroutine.wait) {
				case WaitForEndOfFrame _:
					return inEndOfFrame && (frame > coroutine.yieldFrame || !coroutine.yieldAtEndOfFrame);
				case Coroutine other:
					return !inEndOfFrame && other.done;
				case AsyncOperation operation:
					return !inEndOfFrame && operation.isDone;
				case WaitForSeconds _:
					return !inEndOfFrame && frame > coroutine.yieldFrame && Time.time >= coroutine.resumeTime;
				default:
					return !inEndOfFrame && frame > coroutine.yieldFrame;
			}
		}

		/// <summary>Runs the coroutine to its next wait; a yielded enumerator is run inside it to its end.</summary>
		static void Advance(Coroutine coroutine) {
			while (!coroutine.done) {
				if (coroutine.stack.Count == 0) {
					coroutine.done = true;
					return;
				}
				var top = coroutine.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					coroutine.done = true;
					Debug.LogException(e);
					return;
				}
				if (!moved) {
					coroutine.stack.Pop();
					continue;
				}
				var yielded = top.Current;
				if (yielded is IEnumerator inner) {
					coroutine.stack.Push(inner);
					continue;
				}
				coroutine.wait = yielded;
				coroutine.yieldFrame = Time.frameCount;
				coroutine.yieldAtEndOfFrame = inEndOfFrame;
				if (yielded is WaitForSeconds seconds) {
					coroutine.resumeTime = Time.time + seconds.seconds;
				}
				return;
			}
		}

		static List<Behaviour> Behaviours() {
			var behaviours = new List<Behaviour>();
			foreach (var go in gameObjects.ToList()) {
				if (!go.destroyed && go.activeInHierarchy) {
					behaviours.AddRange(go.components.OfType<Behaviour>());
				}
			}
			return behaviours;
		}

		/// <summary>Brings the object and its children in line with their active/enabled state.</summary>
		internal static void Refresh(GameObject go) {
			if (go == null) {
				return;
			}
			foreach (var component in go.components.ToList()) {
				RefreshComponent(component);
			}
			foreach (var child in go.transform.children.ToList()) {
				Refresh(child.gameObject);
			}
		}

		internal static void RefreshComponent(Component component) {
			if (component.destroyed || component.owner == null) {
				return;
			}
			var go = component.owner;
			if (!component.awoken && go.activeInHierarchy) {
				component.awoken = true;
				SendMessage(component, "Awake");
			}
			if (component is Behaviour behaviour) {
				var on = !behaviour.destroyed && behaviour.enabled && go.activeInHierarchy;
				if (on && !behaviour.isOn) {
					behaviour.isOn = true;
					SendMessage(behaviour, "OnEnable");
				} else if (!on && behaviour.isOn) {
					behaviour.isOn = false;
					SendMessage(behaviour, "OnDisable");
				}
			}
		}

		internal static void Destroy(Object obj, bool immediate) {
			if (ReferenceEquals(obj, null) || obj.destroyed) {
				return;
			}
			if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed; destroy the game object instead.");
				return;
			}
			if (immediate) {
				DestroyNow(obj);
			} else if (!pendingDestroys.Contains(obj)) {
				pendingDestroys.Add(obj);
			}
		}

		static void ProcessDestroys() {
			while (pendingDestroys.Count > 0) {
				var batch = pendingDestroys.ToList();
				pendingDestroys.Clear();
				foreach (var obj in batch) {
					DestroyNow(obj);
				}
			}
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) {
				return;
			}
			switch (obj) {
				case GameObject go:
					var all = go.GetComponentsInChildren<Component>(true);
					foreach (var behaviour in all.OfType<Behaviour>()) {
						if (behaviour.isOn) {
							behaviour.isOn = false;
							SendMessage(behaviour, "OnDisable");
						}
					}
					foreach (var component in all) {
						if (component.awoken) {
							SendMessage(component, "OnDestroy");
						}
						component.destroyed = true;
					}
					foreach (var t in all.OfType<Transform>()) {
						t.gameObject.destroyed = true;
						gameObjects.Remove(t.gameObject);
					}
					go.transform.parent?.children.Remove(go.transform);
					break;
				case Component component:
					if (component is Behaviour b && b.isOn) {
						b.isOn = false;
						SendMessage(b, "OnDisable");
					}
					if (component.awoken) {
						SendMessage(component, "OnDestroy");
					}
					component.destroyed = true;
					component.owner?.components.Remove(component);
					break;
				case ScriptableObject scriptable:
					SendMessage(scriptable, "OnDisable");
					SendMessage(scriptable, "OnDestroy");
					scriptable.destroyed = true;
					break;
				default:
					obj.destroyed = true;
					break;
			}
			foreach (var coroutine in coroutines) {
				if (coroutine.owner != null && coroutine.owner.destroyed) {
					coroutine.done = true;
				}
			}
		}

		/// <summary>Calls the named method (any visibility, declared on the type or a base) when the
		/// object has one taking that many arguments; returns what it returned.</summary>
		internal static object SendMessage(Object target, string message, params object[] args) {
			var method = FindMessage(target.GetType(), message, args.Length);
			if (method == null) {
				return null;
			}
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		static MethodInfo FindMessage(Type type, string message, int argCount) {
			var key = (type, message, argCount);
			if (!messageCache.TryGetValue(key, out var method)) {
				const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                           BindingFlags.DeclaredOnly;
				for (var t = type; method == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType) {
					method = t.GetMethods(Flags).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == argCount &&
					                                                 !m.IsGenericMethodDefinition);
				}
				messageCache[key] = method;
			}
			return method;
		}

		/// <summary>What a scene would fill in: each empty serialized field of the component that refers to a
		/// component, a game object or a texture gets a blank placeholder (a child object of the component's,
		/// with the component on it, filled the same way; a blank texture). A field of one of the program's own
		/// component types that a top-level object (a view) or a network state already has gets that one, as a
		/// scene holds it once. Call it before the object wakes.</summary>
		internal static void FillSceneReferences(Component component, int depth = 0) {
			for (var t = component.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                  BindingFlags.DeclaredOnly)) {
					if (field.IsInitOnly || field.GetValue(component) != null || !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					var type = field.FieldType;
					var existing = typeof(Component).IsAssignableFrom(type) && type.Assembly != typeof(Engine).Assembly
						? Object.FindObjectOfType(type) as Component : null;
					Object placeholder = null;
					if (existing != null && (existing is Networking.NetworkBehaviour || existing.transform.parent == null)) {
						placeholder = existing;
					} else if (typeof(Texture).IsAssignableFrom(type) && !type.IsAbstract) {
						placeholder = type == typeof(RenderTexture) ? new RenderTexture(256, 256, 24) : new Texture2D(4, 4);
					} else if (depth < 3 && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)) {
						var child = new GameObject(field.Name);
						child.transform.SetParent(component.transform, false);
						placeholder = type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (Object)child.AddComponent(type);
						if (placeholder is Component childComponent && !(placeholder is Transform)) {
							FillSceneReferences(childComponent, depth + 1);
						}
					}
					if (placeholder != null && type.IsInstanceOfType(placeholder)) {
						field.SetValue(component, placeholder);
					}
				}
			}
		}

		/// <summary>Gives serialized fields the values the engine's deserialization would: empty strings,
		/// arrays and lists, and new instances of [Serializable] classes (e.g. UnityEvent subclasses).</summary>
		internal static void InitSerializedFields(object target, int depth = 0) {
			if (depth > 7) {
				return;
			}
			for (var t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly && t != typeof(object); t = t.BaseType) {
				foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                  BindingFlags.DeclaredOnly)) {
					if (field.IsInitOnly || (field.Attributes & FieldAttributes.NotSerialized) != 0 || field.GetValue(target) != null ||
					    !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) {
						continue;
					}
					var value = NewSerializedValue(field.FieldType);
					if (value != null) {
						field.SetValue(target, value);
						if (!(value is string) && !(value is Array) && !(value is IList)) {
							InitSerializedFields(value, depth + 1);
						}
					}
				}
			}
		}

		static object NewSerializedValue(Type type) {
			if (type == typeof(string)) {
				return "";
			}
			if (type.IsArray) {
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return Activator.CreateInstance(type);
			}
			if (type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && (type.Attributes & TypeAttributes.Serializable) != 0 &&
			    !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) &&
			    !(type.Namespace ?? "").StartsWith("System") && type.GetConstructor(Type.EmptyTypes) != null) {
				return Activator.CreateInstance(type);
			}
			return null;
		}

		/// <summary>Instantiate: a GameObject is copied with its children and components (fields copied
		/// shallow, references into the copied hierarchy pointed at the copies); a component is copied
		/// with its GameObject; any other object is copied field by field.</summary>
		internal static Object Clone(Object original, Transform parent) {
			if (ReferenceEquals(original, null) || original.destroyed) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source;
			if (original is GameObject go) {
				source = go;
			} else if (original is Component component) {
				source = component.gameObject;
			} else {
				var copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var root = CopyHierarchy(source, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) {
				CopyFields(pair.Key, pair.Value, map);
			}
			root.name = source.name + "(Clone)";
			if (parent != null) {
				root.transform.SetParent(parent, false);
			}
			Refresh(root);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map) {
			var copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var component in source.components.Where(c => !(c is Transform) && !c.destroyed)) {
				var clone = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.owner = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in source.transform.children) {
				var childCopy = CopyHierarchy(child.gameObject, map);
				childCopy.transform.parentTransformInternal = copy.transform;
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
				                                  BindingFlags.DeclaredOnly)) {
					var value = field.GetValue(from);
					if (value is Object obj && map.TryGetValue(obj, out var mapped)) {
						value = mapped;
					}
					field.SetValue(to, value);
				}
			}
			if (from is Behaviour fromBehaviour) {
				((Behaviour)to).enabledInternal = fromBehaviour.enabled;
			}
		}
	}
}
