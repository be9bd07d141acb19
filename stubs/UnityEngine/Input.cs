// Stand-in of the Unity engine: Time, Input (touches, mouse, keys fed by the Driver), Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Each frame advances time by this fixed step whatever real time passed, while Unity
		/// measures the real frame time.
		/// </summary>
		internal const float step = 1f / 30f;
		internal static double timeD;
		internal static long frames;
		public static float timeScale = 1;
		public static float time => (float)timeD;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime => step;
		internal static void Advance()
		{
			frames++;
			deltaTime = step * timeScale;
			timeD += deltaTime;
		}
		internal static void Reset() { timeD = 0; frames = 0; timeScale = 1; deltaTime = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static readonly Queue<Action> queue = new Queue<Action>();
		static bool down;
		static Vector2 pos;
		static Touch[] current = new Touch[0];
		static bool mouseDown;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Touch[] touches => (Touch[])current.Clone();
		public static Vector3 mousePosition => new Vector3(pos.x, pos.y, 0);
		public static bool GetMouseButton(int b) => b == 0 && down;
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
		public static bool anyKey => down || keysDown.Count > 0;

		internal static void NextFrame()
		{
			mouseDown = false;
			keysDown.Clear();
			current = new Touch[0];
			if (queue.Count > 0) queue.Dequeue()();
			else if (down) Set(TouchPhase.Stationary, Vector2.zero);
		}
		static void Set(TouchPhase ph, Vector2 delta) =>
			current = new[] { new Touch { fingerId = 0, position = pos, deltaPosition = delta, phase = ph } };

		internal static void Down(Vector2 p) => queue.Enqueue(() => { if (down) return; down = mouseDown = true; pos = p; Set(TouchPhase.Began, Vector2.zero); });
		internal static void Move(Vector2 p) => queue.Enqueue(() =>
		{
			if (!down) return;
			Vector2 d = p - pos;
			pos = p;
			Set(TouchPhase.Moved, d);
		});
		internal static void Up() => queue.Enqueue(() => { if (!down) return; down = false; Set(TouchPhase.Ended, Vector2.zero); });
		internal static void Key(KeyCode k) => queue.Enqueue(() => { keysDown.Add(k); if (down) Set(TouchPhase.Stationary, Vector2.zero); });
		internal static bool Touching => down;
		internal static void Reset() { queue.Clear(); down = mouseDown = false; keysDown.Clear(); current = new Touch[0]; pos = Vector2.zero; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size and dpi are fixed values here, while Unity reports the actual display.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 320;
		public static int sleepTimeout { get; set; } = -2;
	}
}
