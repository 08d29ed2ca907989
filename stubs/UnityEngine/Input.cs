// Stand-in for UnityEngine.Input: input state that the host or a test sets between frames (SetKey,
// SetMouseButton, SetTouches, SetAxis, mousePosition...). A press or release shows as "Down"/"Up", and
// touches as given, during the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> keyDown = new Dictionary<KeyCode, int>(), keyUp = new Dictionary<KeyCode, int>();
		static readonly bool[] mouse = new bool[3];
		static readonly int[] mouseDown = new int[3], mouseUp = new int[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];
		static int touchFrame;
		public static Vector3 mousePosition { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch[] touches { get { return touchFrame == Time.frameCount ? touchList : new Touch[0]; } }

		internal static void Reset()
		{
			keys.Clear(); keyDown.Clear(); keyUp.Clear(); axes.Clear();
			for (int i = 0; i < mouse.Length; i++) { mouse[i] = false; mouseDown[i] = mouseUp[i] = -1; }
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
		}
		static Input() { Reset(); }
		static bool Now(int frame) { return frame == Time.frameCount; }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed == keys.Contains(key)) return;
			if (pressed) keys.Add(key); else keys.Remove(key);
			(pressed ? keyDown : keyUp)[key] = Time.frameCount + 1;
		}
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed == mouse[button]) return;
			mouse[button] = pressed;
			(pressed ? mouseDown : mouseUp)[button] = Time.frameCount + 1;
		}
		public static void SetTouches(params Touch[] t) { touchList = t ?? new Touch[0]; touchFrame = Time.frameCount + 1; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { int f; return keyDown.TryGetValue(key, out f) && Now(f); }
		public static bool GetKeyUp(KeyCode key) { int f; return keyUp.TryGetValue(key, out f) && Now(f); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return Now(mouseDown[button]); }
		public static bool GetMouseButtonUp(int button) { return Now(mouseUp[button]); }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// An axis never set reads as 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis name not set up in the input settings.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
	}
}
