// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode: state set by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Vector3 nextPos, pos, lastPos;
		static bool nextHeld, held, wasHeld;

		public static void SetMouse(Vector3 screenPos, bool isHeld) { nextPos = screenPos; nextHeld = isHeld; }
		public static void PressKey(KeyCode k) { pressed.Add(k); }
		internal static void NextFrame()
		{
			up.Clear(); up.UnionWith(down);
			down.Clear(); down.UnionWith(pressed);
			pressed.Clear();
			wasHeld = held; held = nextHeld;
			lastPos = pos; pos = nextPos;
		}
		internal static void Reset() { pressed.Clear(); down.Clear(); up.Clear(); nextPos = pos = lastPos = Vector3.zero; nextHeld = held = wasHeld = false; }

		public static bool GetKeyDown(KeyCode k) { return down.Contains(k) || k == KeyCode.Mouse0 && GetMouseButtonDown(0); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k) || k == KeyCode.Mouse0 && GetMouseButtonUp(0); }
		public static Vector3 mousePosition { get { return pos; } }
		/// <summary>
		/// Only the left button exists here, so buttons 1 and 2 always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && held; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !held && wasHeld; }
		/// <summary>
		/// The held left mouse button counts as one touch, whereas Unity counts only real touches.
		/// </summary>
		public static int touchCount { get { return held || wasHeld ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			TouchPhase ph = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : pos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = pos, phase = ph };
		}
	}
}
