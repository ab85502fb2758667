// Part of the stand-in for the Unity engine: Input (set by the host each frame), Time (a fixed 1/60 s frame),
// Screen (1280 x 720) and Camera (orthographic, x,y only).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>The pointer (mouse or first finger), a second finger and keys, as the host sets them; edges are taken at each frame's start.</summary>
	public static class Input
	{
		static Vector3 pointer, framePointer, lastPointer, second, frameSecond, lastSecond;
		static bool held, frameHeld, lastHeld, secondHeld, frameSecondHeld, lastSecondHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();

		// ---- host setters ----
		/// <summary>The pointer's screen position (pixels, origin bottom-left).</summary>
		public static void SetPointer(Vector3 screenPos) { pointer = new Vector3(screenPos.x, screenPos.y, 0f); }
		/// <summary>Whether the mouse button / finger is down.</summary>
		public static void SetButton(bool isHeld) { held = isHeld; }
		/// <summary>A second finger (a pinch): whether it is down, and where.</summary>
		public static void SetSecondTouch(bool isHeld, Vector3 screenPos) { secondHeld = isHeld; second = new Vector3(screenPos.x, screenPos.y, 0f); }
		public static void SetKey(KeyCode k, bool isHeld) { if (isHeld) keys.Add(k); else keys.Remove(k); }

		internal static void BeginFrame()
		{
			lastHeld = frameHeld; frameHeld = held;
			lastPointer = framePointer; framePointer = pointer;
			lastSecondHeld = frameSecondHeld; frameSecondHeld = secondHeld;
			lastSecond = frameSecond; frameSecond = second;
			frameKeys = new HashSet<KeyCode>(keys);
		}
		internal static void ResetAll()
		{
			pointer = framePointer = lastPointer = Vector3.zero;
			held = frameHeld = lastHeld = false;
			second = frameSecond = lastSecond = Vector3.zero;
			secondHeld = frameSecondHeld = lastSecondHeld = false;
			keys.Clear(); frameKeys = new HashSet<KeyCode>();
		}

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && frameHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && frameHeld && !lastHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !frameHeld && lastHeld; }

		public static bool GetKey(KeyCode key) { return frameKeys.Contains(key); }

		/// <summary>"Mouse X" / "Mouse Y": the pointer's move this frame in pixels / 20; other axes 0.</summary>
		public static float GetAxisRaw(string axisName)
		{
			if (axisName == "Mouse X") return (framePointer.x - lastPointer.x) / 20f;
			if (axisName == "Mouse Y") return (framePointer.y - lastPointer.y) / 20f;
			return 0f;
		}

		/// <summary>The pointer, then the second finger, each counted while held and on its release frame.</summary>
		public static int touchCount { get { return (frameHeld || lastHeld ? 1 : 0) + (frameSecondHeld || lastSecondHeld ? 1 : 0); } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			return index == 0 ? Finger(framePointer, lastPointer, frameHeld, lastHeld) : Finger(frameSecond, lastSecond, frameSecondHeld, lastSecondHeld);
		}
		static Touch Finger(Vector3 now, Vector3 last, bool isHeld, bool wasHeld)
		{
			TouchPhase phase = isHeld && !wasHeld ? TouchPhase.Began
				: !isHeld && wasHeld ? TouchPhase.Ended
				: (now - last).sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = now, phase = phase };
		}
	}

	/// <summary>A fixed frame of 1/60 s; time and deltaTime follow timeScale, realtimeSinceStartup does not.</summary>
	public static class Time
	{
		internal const double Frame = 1.0 / 60.0;
		internal static double timeD, realD;
		static float scale = 1f;

		internal static void Advance() { timeD += Frame * scale; realD += Frame; }
		internal static void ResetAll() { timeD = realD = 0.0; scale = 1f; }

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get { return (float)(Frame * scale); } }
		public static float unscaledDeltaTime { get { return (float)Frame; } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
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
	}

	/// <summary>An orthographic camera at its x,y position (rotation ignored): world = pos + (screen - half screen) * 2 * size / 720.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;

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
	}
}
