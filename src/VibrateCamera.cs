using UnityEngine;

/// <summary>
/// On the zoom camera: isVibrate is true while the camera shakes, and CameraController does not
/// drag the camera then.
/// </summary>
public class VibrateCamera : MonoBehaviour {
	[HideInInspector]
	public bool isVibrate;
}
