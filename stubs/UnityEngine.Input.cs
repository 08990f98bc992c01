// Stand-in for the Unity engine's input (Input, Touch, KeyCode, legacy iPhoneInput): the host sets one touch and
// key presses through EngineHost; a touch also drives the mouse and Fire1, as Unity's touch-to-mouse simulation does.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static Touch? hostTouch, touch;
		static Vector2 lastPos;
		static bool wasDown;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch[] touches => touch.HasValue ? new[] { touch.Value } : new Touch[0];
		public static Touch GetTouch(int index) => touches[index];
		public static Vector3 mousePosition { get; private set; }
		static bool Held => touch.HasValue && touch.Value.phase != TouchPhase.Ended && touch.Value.phase != TouchPhase.Canceled;
		public static bool GetMouseButton(int button) => button == 0 && Held;
		public static bool GetMouseButtonDown(int button) => button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && wasDown && !Held;
		public static bool GetButton(string name) => name == "Fire1" && GetMouseButton(0);
		public static bool GetButtonDown(string name) => name == "Fire1" && GetMouseButtonDown(0);
		public static bool GetButtonUp(string name) => name == "Fire1" && GetMouseButtonUp(0);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// GetKey is true only in the frame after PressKey, the same as GetKeyDown, while Unity
		/// keeps it true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Orientation here comes from the screen's shape, with a wide or square screen giving
		/// LandscapeLeft, whereas Unity reads the device's sensors.
		/// </summary>
		public static DeviceOrientation deviceOrientation => Screen.width >= Screen.height ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;

		internal static void Set(Touch? t) => hostTouch = t;
		internal static void Press(KeyCode key) => pressed.Add(key);

		// Called at the start of each frame. A Began touch continues as Stationary, an Ended one goes away, as on a device.
		internal static void Advance()
		{
			wasDown = Held;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			touch = hostTouch;
			if (!touch.HasValue) return;
			var t = touch.Value;
			t.deltaPosition = t.phase == TouchPhase.Began ? new Vector2(0f, 0f) : t.position - lastPos;
			lastPos = t.position;
			mousePosition = t.position;
			touch = t;
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; hostTouch = t; }
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) hostTouch = null;
		}

		internal static void Reset()
		{
			hostTouch = touch = null;
			wasDown = false;
			mousePosition = default;
			pressed.Clear();
			down.Clear();
		}
	}

	public static class iPhoneInput
	{
		public static int touchCount => Input.touchCount;
		public static Touch[] touches => Input.touches;
	}

	public static partial class EngineHost
	{
		public static void SetTouch(Vector2 pos, TouchPhase phase) => Input.Set(new Touch { position = pos, phase = phase });
		public static void ClearTouch() => Input.Set(null);
		public static void PressKey(KeyCode key) => Input.Press(key);
	}
}
