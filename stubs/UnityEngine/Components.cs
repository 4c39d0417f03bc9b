// Stand-in for Unity's built-in components and assets: only what the game's scripts call. Nothing is drawn
// or heard; a body has a mass of 1, and an AudioSource plays for its clip's length of real time.
using System;
using System.Buffers.Binary;

namespace UnityEngine {
	public class Camera : Component {
		public float orthographicSize = 5;
		// The running scene's camera.
		public static Camera main { get { return Engine.Scene.Find(g => g.GetComponent<Camera>() != null)?.GetComponent<Camera>(); } }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		// An impulse changes the velocity at once, a force over one step.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			float scale = mode == ForceMode2D.Impulse ? 1 : Engine.Step;
			velocity = new Vector2(velocity.x + force.x * scale, velocity.y + force.y * scale);
		}
	}

	public class SpringJoint2D : Component {
		public Vector2 connectedAnchor;
	}

	public class Collider2D : Component {
	}

	public class CircleCollider2D : Collider2D {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collision2D(GameObject other) { gameObject = other; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public enum FilterMode { Point, Bilinear }

	public class Texture2D : Object {
		public int width;
		public int height;
		public FilterMode filterMode;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Takes the size from a PNG's header; the pixels are not decoded.
		public bool LoadImage(byte[] data) {
			if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') {
				return false;
			}
			width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
			return true;
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public void Stop() { }
	}

	public class Animator : Component {
		public void SetBool(string name, bool value) { }
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1;
		float playingUntil = -1;
		public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup < playingUntil; } }
		public void Play() { playingUntil = clip == null ? -1 : Time.realtimeSinceStartup + clip.length; }
		public void Stop() { playingUntil = -1; }
	}
}
