// Stand-in for the Unity host's side: the running scene, level loading and the frame loop. There is no
// physics: the host delivers contacts with Contact and Trigger, and a body moves by its velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public const float Step = 0.02f;
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int? nextLevel;
		static double clock;

		// Destroys the running scene's objects and builds the level with the builder registered for it.
		public static void Load(int level) {
			nextLevel = null;
			doomed.Clear();
			Scene.Clear();
			Levels[level]();
		}

		// Takes a built object and its children out of the scene, to be cloned with Instantiate.
		public static GameObject Prefab(GameObject original) {
			foreach (GameObject g in original.Hierarchy()) {
				Scene.Remove(g);
			}
			return original;
		}

		// One frame of 0.02 s real time: Start where not yet started, FixedUpdate and the bodies' step
		// while time runs, then Update; destroys and a level load take effect at the end.
		public static void Frame() {
			clock += Step;
			Time.realtimeSinceStartup = (float)clock;
			GameObject[] objects = Scene.ToArray();
			MonoBehaviour[] behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled)) {
				b.started = true;
				b.Call("Start", null);
			}
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled)) {
					b.Call("FixedUpdate", null);
				}
				foreach (Rigidbody2D body in objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(body => body != null)) {
					Vector3 at = body.transform.position;
					body.transform.position = new Vector3(at.x + body.velocity.x * Step, at.y + body.velocity.y * Step, at.z);
				}
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled)) {
				b.Call("Update", null);
			}
			foreach (GameObject g in doomed) {
				// Out of the scene, as a prefab is, and off its parent.
				Prefab(g).transform.parent = null;
			}
			doomed.Clear();
			if (nextLevel != null) {
				Load(nextLevel.Value);
			}
		}

		// A collision between two objects in the scene whose colliders are on: each gets OnCollisionEnter2D.
		public static void Contact(GameObject a, GameObject b) {
			if (Touches(a) && Touches(b)) {
				a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
				b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
			}
		}

		// One object entering the other's trigger: each gets OnTriggerEnter2D with the other's collider.
		public static void Trigger(GameObject a, GameObject b) {
			if (Touches(a) && Touches(b)) {
				a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
				b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
			}
		}

		static bool Touches(GameObject g) {
			Collider2D collider = g.GetComponent<Collider2D>();
			return Scene.Contains(g) && (collider == null || collider.enabled);
		}
	}
}
