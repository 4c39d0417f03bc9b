// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform): only what
// the game's scripts call, plus what the host (Engine) needs to build a scene. Rotation is about z alone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Clones the object with its children and components; references into the clone point at the clones.
		public static GameObject Instantiate(GameObject original) {
			var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (GameObject g in original.Hierarchy()) {
				copies[g] = g.MemberwiseClone();
				foreach (Component c in g.components) {
					copies[c] = c.MemberwiseClone();
				}
			}
			foreach (object copy in copies.Values) {
				for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(copy);
						if (value != null && copies.TryGetValue(value, out object linked)) {
							f.SetValue(copy, linked);
						} else if (value is List<Component> parts) {
							f.SetValue(copy, parts.ConvertAll(c => (Component)copies[c]));
						} else if (value is List<Transform> children) {
							f.SetValue(copy, children.ConvertAll(c => (Transform)copies[c]));
						}
					}
				}
				if (copy is MonoBehaviour behaviour) {
					behaviour.started = false;
				} else if (copy is GameObject g) {
					Engine.Scene.Add(g);
				}
			}
			var clone = (GameObject)copies[original];
			clone.transform.parentTransform = null;
			clone.transform.localPosition = original.transform.position;
			clone.name = original.name + "(Clone)";
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			// A component passed here is ignored in this stub, unlike Unity, which removes the
			// component from its object.
			if (obj is GameObject g) {
				Engine.doomed.Add(g);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class MonoBehaviour : Component {
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool started;

		// Calls the named method, private ones too, with the value or, where it takes none, without it.
		internal void Call(string methodName, object value) {
			if (!methods.TryGetValue((GetType(), methodName), out MethodInfo method)) {
				method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(GetType(), methodName)] = method;
			}
			if (method != null) {
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();

		// Joins the running scene, as in Unity; the host takes prefabs out again with Engine.Prefab.
		public GameObject(string name, params Type[] parts) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			foreach (Type part in parts) {
				AddComponent(part);
			}
			Engine.Scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public Component AddComponent(Type part) {
			var c = (Component)Activator.CreateInstance(part);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			foreach (GameObject g in Hierarchy()) {
				T found = g.GetComponent<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// A method that no component has is silently skipped here, while Unity's SendMessage by
		/// default reports an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				(c as MonoBehaviour)?.Call(methodName, value);
			}
		}

		/// <summary>
		/// Unity's Find skips inactive objects and reads "/" as a path through the hierarchy. This
		/// stub matches the whole name only and takes the first match in scene order.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.Scene.Find(g => g.name == name);
		}

		// This object first, then its children depth first.
		internal IEnumerable<GameObject> Hierarchy() {
			yield return this;
			foreach (Transform child in transform.children) {
				foreach (GameObject g in child.gameObject.Hierarchy()) {
					yield return g;
				}
			}
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		float angle;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Only the parent's offset is added, so the parent's rotation and scale are ignored in
		/// this stub, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : Offset(parentTransform.position, localPosition, 1); }
			set { localPosition = parentTransform == null ? value : Offset(value, parentTransform.position, -1); }
		}

		static Vector3 Offset(Vector3 a, Vector3 b, float sign) {
			return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z);
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>
		/// Only z is kept, wrapped into 0 to 360, so x and y are dropped, where Unity keeps all
		/// three angles.
		/// </summary>
		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, angle); }
			set { angle = (value.z % 360 + 360) % 360; }
		}

		public Quaternion rotation {
			get { return new Quaternion(0, 0, (float)Math.Sin(angle * Math.PI / 360), (float)Math.Cos(angle * Math.PI / 360)); }
			set { eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(value.z, value.w) * 360 / Math.PI)); }
		}

		public void Rotate(Vector3 eulers) {
			eulerAngles = new Vector3(0, 0, angle + eulers.z);
		}
	}
}
