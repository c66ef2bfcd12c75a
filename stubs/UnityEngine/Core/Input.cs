// Stand-in for the Unity engine: Input (keys, typed text and touches fed by the host through Engine), KeyCode, Touch, TouchPhase.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static string inputString { get; internal set; } = "";
		public static Touch[] touches { get; internal set; } = new Touch[0];
		/// <summary>
		/// Only keys count here, whereas Unity's anyKeyDown is also true on the frame a mouse
		/// button goes down.
		/// </summary>
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			inputString = "";
			touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear();
			inputString = "";
			touches = new Touch[0];
		}
	}
}
