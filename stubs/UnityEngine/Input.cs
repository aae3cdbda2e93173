// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode. The host sets the state (SetTouches, SetKey, SetMouse,
// acceleration); the frame loop calls NextFrame() at the end of each frame, which clears the Down/Up edges.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only these keys exist here, and their numeric values follow declaration order rather than
	/// Unity's KeyCode values, so integer casts do not match Unity.
	/// </summary>
	public enum KeyCode
	{
		Escape, A, D, S, W,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		F1, F2, F3, F4
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId; this.position = position; this.phase = phase;
		}
	}

	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetMouseButton(int b) { return b >= 0 && b < 3 && mouseHeld[b]; }
		public static bool GetMouseButtonDown(int b) { return b >= 0 && b < 3 && mouseDown[b]; }
		public static bool GetMouseButtonUp(int b) { return b >= 0 && b < 3 && mouseUp[b]; }

		public static void SetTouches(params Touch[] t) { touchList = t ?? new Touch[0]; }

		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			else if (!pressed && held.Remove(k)) up.Add(k);
		}

		public static void SetMouse(Vector3 position, bool pressed, int button = 0)
		{
			mousePosition = position;
			if (pressed && !mouseHeld[button]) mouseDown[button] = true;
			else if (!pressed && mouseHeld[button]) mouseUp[button] = true;
			mouseHeld[button] = pressed;
		}

		public static void NextFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
		}

		public static void Reset()
		{
			NextFrame(); held.Clear();
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
			touchList = new Touch[0]; mousePosition = Vector3.zero; acceleration = Vector3.zero;
		}
	}
}
