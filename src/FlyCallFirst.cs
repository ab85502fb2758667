using UnityEngine;

/// <summary>
/// The drag starter of the helicopter and of flying items: it follows the pointer; released away
/// from where it was picked up, it calls checkMoveObjDelegate and sends its flying unit (objFly)
/// from posFlyStart to the release point, where the strike (objOn, e.g. an Item2) goes off.
/// Released near the pick-up point it just hides.
/// </summary>
public class FlyCallFirst : MonoBehaviour {
	public delegate void CheckMoveObj ();
	public CheckMoveObj checkMoveObjDelegate;

	[SerializeField]
	private GameObject objOn;
	[SerializeField]
	private GameObject objFly;
	/// <summary>
	/// Where the flight starts, from the release point.
	/// </summary>
	[SerializeField]
	private Vector3 posFlyStart = new Vector3 (-8f, -4f, 0);
	[SerializeField]
	private float speedFly = 8f;
	[SerializeField]
	private AudioClip clipFly;

	private Camera camera;
	private Vector3 mousePosition;

	private Vector3 posAppear;
	private Vector3 posTarget;
	private bool isFist = true;
	private bool isFly;

	void Start ()
	{
		camera = Camera.main.gameObject.transform.FindChild ("CameraZoomMove").GetComponent<Camera> ();
	}

	void Update ()
	{
		if (isFly) {
			FlyToTarget ();
			return;
		}

		mousePosition = camera.ScreenToWorldPoint (Input.mousePosition);
		mousePosition.z = 0;
		transform.position = mousePosition;

		if (isFist) {
			// The first frame's cursor position is the pick-up point.
			posAppear = transform.position;
			posAppear.z = 0;
			isFist = false;
		}

		if (Input.GetMouseButtonUp (0)) {
			if (Vector2.Distance (posAppear, transform.position) > 0.5f) {
				if (checkMoveObjDelegate != null) {
					checkMoveObjDelegate ();
				}
				SoundManager.instan.PlaySingle (clipFly);
				posTarget = transform.position;
				// No longer a drag object: the camera may move again while the unit flies.
				gameObject.tag = "Untagged";
				objFly.transform.position = posTarget + posFlyStart;
				objFly.SetActive (true);
				isFly = true;
			} else {
				gameObject.SetActive (false);
			}
		}
	}

	void FlyToTarget ()
	{
		objFly.transform.position = Vector3.MoveTowards (objFly.transform.position, posTarget, speedFly * Time.deltaTime);
		if (Vector2.Distance (objFly.transform.position, posTarget) < 0.01f) {
			objOn.transform.position = posTarget;
			objOn.SetActive (true);
			// Detached so the strike goes on once this object is hidden.
			objOn.transform.SetParent (null);
			gameObject.SetActive (false);
		}
	}
}
