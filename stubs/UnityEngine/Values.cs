// Stand-in for Unity's value types and static services (vectors, Mathf, Random, Time, Input, Application,
// Debug): only what the game's scripts call. Input answers from what the host sets; there are no devices.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static System.Random source = new System.Random();
		public static void InitState(int seed) { source = new System.Random(seed); }
		// The upper bound is left out.
		public static int Range(int min, int max) { return source.Next(min, max); }
		// The upper bound is included.
		public static float Range(float min, float max) { return min + (max - min) * source.Next(0x1000001) / 0x1000000; }
	}

	public static class Time {
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Escape }

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static string[] joystickNames = new string[0];
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
		/// <summary>
		/// Same value as GetAxis in this stub. In Unity, GetAxis can smooth keyboard input while
		/// GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static string[] GetJoystickNames() { return joystickNames; }
	}

	public static class Application {
		// The folder that holds StreamingAssets.
		public static string dataPath = AppContext.BaseDirectory;
		// The level is loaded at the end of the frame.
		public static void LoadLevel(int index) { Engine.nextLevel = index; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
