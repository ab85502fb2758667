// Part of the stand-in for the Unity engine: Input (set by the host each frame), Time (a fixed 1/60 s frame),
// Screen (1280 x 720) and Camera (orthographic, x,y only).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	/// <summary>The pointer (mouse or one finger) and keys, as the host sets them; edges are taken at each frame's start.</summary>
	public static class Input
	{
		static Vector3 pointer, framePointer, lastPointer;
		static bool held, frameHeld, lastHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

		// ---- host setters ----
		/// <summary>The pointer's screen position (pixels, origin bottom-left).</summary>
		public static void SetPointer(Vector3 screenPos) { pointer = new Vector3(screenPos.x, screenPos.y, 0f); }
		/// <summary>Whether the mouse button / finger is down.</summary>
		public static void SetButton(bool isHeld) { held = isHeld; }
		public static void SetKey(KeyCode k, bool isHeld) { if (isHeld) keys.Add(k); else keys.Remove(k); }

		internal static void BeginFrame()
		{
			lastHeld = frameHeld; frameHeld = held;
			lastPointer = framePointer; framePointer = pointer;
			lastKeys = frameKeys; frameKeys = new HashSet<KeyCode>(keys);
		}
		internal static void ResetAll()
		{
			pointer = framePointer = lastPointer = Vector3.zero;
			held = frameHeld = lastHeld = false;
			keys.Clear(); frameKeys = new HashSet<KeyCode>(); lastKeys = new HashSet<KeyCode>();
		}

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && frameHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && frameHeld && !lastHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !frameHeld && lastHeld; }

		public static bool GetKey(KeyCode key) { return key == KeyCode.Mouse0 ? GetMouseButton(0) : frameKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Mouse0 ? GetMouseButtonDown(0) : frameKeys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 ? GetMouseButtonUp(0) : !frameKeys.Contains(key) && lastKeys.Contains(key); }
		public static bool anyKey { get { return frameHeld || frameKeys.Count > 0; } }
		public static bool anyKeyDown { get { return GetMouseButtonDown(0) || frameKeys.Any(k => !lastKeys.Contains(k)); } }

		/// <summary>"Mouse X" / "Mouse Y": the pointer's move this frame in pixels / 20; other axes 0.</summary>
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Mouse X") return (framePointer.x - lastPointer.x) / 20f;
			if (axisName == "Mouse Y") return (framePointer.y - lastPointer.y) / 20f;
			return 0f;
		}
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

		/// <summary>1 while the pointer is held and on its release frame, else 0.</summary>
		public static int touchCount { get { return frameHeld || lastHeld ? 1 : 0; } }
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			Vector2 delta = framePointer - lastPointer;
			TouchPhase phase = GetMouseButtonDown(0) ? TouchPhase.Began
				: GetMouseButtonUp(0) ? TouchPhase.Ended
				: delta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = 0, position = framePointer, deltaPosition = delta, deltaTime = Time.unscaledDeltaTime, tapCount = 1, phase = phase };
		}
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
	}

	/// <summary>A fixed frame of 1/60 s; time and deltaTime follow timeScale, realtimeSinceStartup does not.</summary>
	public static class Time
	{
		internal const double Frame = 1.0 / 60.0;
		internal static double timeD, realD, levelStart;
		static float scale = 1f;

		internal static void Advance() { timeD += Frame * scale; realD += Frame; frameCount++; }
		internal static void ResetAll() { timeD = realD = levelStart = 0.0; scale = 1f; frameCount = 0; fixedDeltaTime = 0.02f; }

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return (float)(Frame * scale); } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return (float)Frame; } }
		public static float unscaledTime { get { return (float)realD; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelStart); } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
	}

	/// <summary>An orthographic camera at its x,y position (rotation ignored): world = pos + (screen - half screen) * 2 * size / 720.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>The enabled camera on an active object tagged MainCamera (first made).</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in EngineHost.cameras)
					if (!c.destroyed && c.enabled && c.go.activeInHierarchy && c.go.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera[] allCameras { get { return EngineHost.cameras.Where(c => !c.destroyed && c.enabled && c.go.activeInHierarchy).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>z of the result = camera z + the screen point's z (its distance from the camera).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel;
			return new Vector3((position.x - c.x) / k + Screen.width / 2f, (position.y - c.y) / k + Screen.height / 2f, position.z - c.z);
		}
		/// <summary>A ray along +z from the world point under the screen point, on the near plane.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), Vector3.forward);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z)); }
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
		public Ray ViewportPointToRay(Vector3 position) { return ScreenPointToRay(ViewportToScreenPoint(position)); }
	}
}
