/*
 * Drives an orthographic map camera. A second after start it eases out from minimum to maximum
 * zoom. After that, Update turns a two-finger pinch into zoom plus pan and a one-finger drag into
 * pan, then clamps the camera to the map bounds. Input is handled only after a 0.1 s delay, with
 * the hand prompt off, settings closed and no ToBuy object present. The map 1 tutorial pins the
 * camera to the centre, and other scripts reach it through the static instan.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CameraController : MonoBehaviour {
	public static CameraController instan = null;
	[SerializeField] float maxZoomSize;
	[SerializeField] float pixelWidthMap;
	[SerializeField] float pixelHeightMap;
	[SerializeField] GameObject objHand;
	[SerializeField] Transform buttonFireNormal;
	[SerializeField] GameObject cameraButton;
	[SerializeField] GameObject cameraZoom;
	[SerializeField] float speedZoom = 0.9f;
	float screenWith;
	float screenHeigh;
	[SerializeField] float minZoomSize = 1f;
	[SerializeField] VibrateCamera vibrateCameraScript;
	Vector3 positionMouseDown;
	/// <summary>
	/// Stays false until CheckMoveCamera runs 0.1 s after Start, so Update ignores camera input
	/// during the first frames.
	/// </summary>
	bool isMoveCamera;
	Camera cameraView;
	float boudaryMapX;
	float boudaryMapY;
	float zoom;
	float zoomSize = 1.2f;
	/// <summary>
	/// Finger spacing from the last processed frame; ZoomMap resets it after each change so every
	/// frame applies only the new difference.
	/// </summary>
	float distanTouchBegan;
	float zoomSizeBegan;
	float distanTouchMove;
	/// <summary>
	/// True during a one-finger drag; cleared on release or when a second finger lands, so a drag
	/// does not resume from a stale anchor after a pinch.
	/// </summary>
	bool isClickDown;
	// Use this for initialization
	void Start () {
		instan = null;
		if (instan == null) {
			instan = this;
		}

		// On map 1 the hand prompt is shown and isOffHand stays false, which keeps Update from
		// moving the camera.
		if (GameController.instan.mapIndex == 1) {
			GameController.instan.isOffHand = false;
			Invoke ("SetPositionHand", 0.5f);
		} else {
			GameController.instan.isOffHand = true;
		}
		screenWith = Screen.width;
		screenHeigh = Screen.height;
		// Half-extent used as the clamp limit in CheckCameraMoveInBoudary, e.g. a width of 2000
		// gives 10.
		boudaryMapX = pixelWidthMap / 200;
		boudaryMapY = pixelHeightMap / 200;

		// Makes full zoom show the same width on any aspect: on 16:9, ratioScreen = 1.33, so size 6
		// becomes 4.5.
		float ratioScreen = (3 * screenWith) / (screenHeigh * 4);
		maxZoomSize /= ratioScreen;
		Invoke ("CheckMoveCamera", 0.1f);
		cameraView = cameraZoom.GetComponent<Camera> ();
		// Starts fully zoomed in so StartZoomCamera can ease out to maxZoomSize.
		cameraZoom.GetComponent<Camera>().orthographicSize = minZoomSize;
		StartCoroutine (StartZoomCamera ());
	}
	IEnumerator StartZoomCamera(){
		yield return new WaitForSeconds (1f);
		float speedZoomStart = 0.02f;
		float sizeCurrent = minZoomSize;
		// Each pass covers 2% of the remaining gap, so from 1 toward 4.5 the first step gives
		// 1.07; the loop ends once the size passes maxZoomSize - 0.02.
		while (cameraZoom.GetComponent<Camera> ().orthographicSize <= maxZoomSize - speedZoomStart) {
			sizeCurrent = Mathf.Lerp (sizeCurrent, maxZoomSize, speedZoomStart);
			cameraZoom.GetComponent<Camera> ().orthographicSize = sizeCurrent;
			yield return new WaitForSeconds (0.0001f);
		}
	}
	void SetPositionHand(){
		objHand.transform.position = buttonFireNormal.position;
		print (" Pos ButtonNormal " + buttonFireNormal.position + " Pos Obj Hand: " + objHand.transform.position);
		objHand.SetActive (true);
	}
	void CheckMoveCamera(){
		isMoveCamera = true;
	}
	public void SetDefaultCamera() {
		print ("SetDefaultCamera");
		cameraZoom.transform.localPosition = new Vector3( 0f, 0, -10f);
		cameraZoom.GetComponent<Camera>().orthographicSize = maxZoomSize;
	}
	void Update () {
		// In the map 1 tutorial, once an item is chosen, the camera is held at the centre and no
		// input is handled.
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial && Tutorial.instan.choseItemIndex != 0) {
			cameraZoom.transform.localPosition = new Vector3( 0, 0, -10);
			return;
		}
		if (!ButtonGame.instan.isSetting && isMoveCamera && GameController.instan.isOffHand) {
			if (Input.touchCount > 0 && !GameObject.FindWithTag ("ToBuy")) {
				ZoomMap ();
				if (!vibrateCameraScript.isVibrate) {
					MoveCamera ();
				}
			} else {
				positionMouseDown = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.mousePosition);
			}
			CheckCameraMoveInBoudary (cameraZoom);
		} else if (Input.GetMouseButtonDown (0)) {
			Ray ray = cameraButton.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			RaycastHit raycastHit;
			// Clicks that hit a collider under the button camera are left to that object; only
			// clicks on empty space update the drag anchor.
			if (Physics.Raycast (ray, out raycastHit)) {

			} else
				positionMouseDown = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.mousePosition);					
		}
	}
	void ZoomMap(){
		if (Input.touchCount == 0) {
			return;
		}
		// Spacing is measured on the button camera, whose size this code never changes, so the
		// pinch distance does not shift as the zoom camera resizes.
		Vector3 touchZero = cameraButton.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (0).position);
		Vector3 touchZeroCameraDestination = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (0).position);
		if (Input.touchCount == 2) {
			isClickDown = false;
			if (Input.GetTouch (1).phase == TouchPhase.Began) {
				Vector3 touchOne = cameraButton.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (1).position);
				distanTouchBegan = Vector2.Distance (touchZero, touchOne);
			}
			if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
				Vector3 touchOne = cameraButton.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (1).position);
				Vector3 touchOneCameraDestination = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (1).position);
				// Finger midpoint in map space before resizing; comparing it with the midpoint
				// after resizing gives the pan distance.
				Vector3 posOld = (touchOneCameraDestination + touchZeroCameraDestination) / 2;
				Vector3 posNew = Vector3.zero;

				distanTouchMove = Vector2.Distance (touchZero, touchOne);
				zoom = cameraZoom.GetComponent<Camera> ().orthographicSize;
				// Spreading fingers lowers the size (zoom in): size 3 with spacing going from 2 to
				// 2.5 gives 2.5.
				zoom += distanTouchBegan - distanTouchMove;

				if (zoom >= maxZoomSize) {
					cameraZoom.GetComponent<Camera> ().orthographicSize = maxZoomSize;
					// Pushing further past a limit only resets the baseline and exits, so no pan
					// happens.
					if (distanTouchMove < distanTouchBegan) { // Zoom Out
						distanTouchBegan = distanTouchMove;
						return;
					}
				} else if (zoom <= minZoomSize) {
					cameraZoom.GetComponent<Camera> ().orthographicSize = minZoomSize;
					if (distanTouchMove > distanTouchBegan) { // Zoom In
						distanTouchBegan = distanTouchMove;
						return;
					}
				}
				cameraZoom.GetComponent<Camera> ().orthographicSize = zoom;

				Vector3 touchZeroCamera = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (0).position);
				Vector3 touchOneCamera = cameraZoom.GetComponent<Camera> ().ScreenToWorldPoint (Input.GetTouch (1).position);
				posNew = (touchZeroCamera + touchOneCamera) / 2;
				float distanRun = Vector2.Distance (posOld, posNew);

				Vector3 destination;
				// Zooming in pans toward the pinch midpoint, zooming out toward its mirror through
				// the origin, each by the distance the midpoint shifted.
				if (distanTouchBegan > distanTouchMove) {// Zoom Out
					destination = Vector3.MoveTowards (cameraZoom.transform.position, new Vector3 (-posOld.x, -posOld.y, cameraZoom.transform.position.z), distanRun);
				} else { // zoom In
					destination = Vector3.MoveTowards (cameraZoom.transform.position, new Vector3 (posOld.x, posOld.y, cameraZoom.transform.position.z), distanRun);
				}
				cameraZoom.transform.position = destination;
				distanTouchBegan = distanTouchMove;
			}
		}
	}
	void MoveCamera(){
		if (Input.touchCount == 1) {
			if (Input.GetMouseButtonDown (0)) {
				positionMouseDown = cameraView.ScreenToWorldPoint (Input.mousePosition);
				isClickDown = true;
			}

			if (isClickDown) {
				// Offset of the finger from the anchor in world space; subtracting it keeps the
				// anchored map point under the finger.
				Vector3 pos = cameraView.ScreenToWorldPoint (Input.mousePosition) - positionMouseDown;
				cameraZoom.transform.position -= pos;
			}
			if (Input.GetMouseButtonUp (0)) {
				isClickDown = false;
			}
		}
	}
	void CheckCameraMoveInBoudary(GameObject cameraObject){
		float y = cameraObject.GetComponent<Camera> ().orthographicSize;
		// Half height and half width of the view in world units.
		float x =  y * screenWith / screenHeigh;

		// Allowed offset of the camera centre from the origin, minus a 0.1 margin: half-extent 10
		// and size 4.5 on 16:9 give x = 8 and bX = 1.9.
		float bX = Mathf.Abs(-x + boudaryMapX) - 0.1f;
		float bY = Mathf.Abs (-y + boudaryMapY) - 0.1f;

		if (cameraObject.transform.position.x > Mathf.Abs(bX)) {
			cameraObject.transform.position = new Vector3 (Mathf.Abs(bX), cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
		if (cameraObject.transform.position.x < -bX) {
			cameraObject.transform.position = new Vector3 (-bX, cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
		if (cameraObject.transform.position.y > Mathf.Abs(bY)) {
			cameraObject.transform.position = new Vector3 (cameraObject.transform.position.x, Mathf.Abs(bY), cameraObject.transform.position.z);
		}
		if (cameraObject.transform.position.y < -bY) {
			cameraObject.transform.position = new Vector3 (cameraObject.transform.position.x, -bY, cameraObject.transform.position.z);
		}
		// At full zoom the camera is held at x = 0; the 0.0001 tolerance absorbs float error from
		// the easing.
		if (cameraObject.GetComponent<Camera> ().orthographicSize >= maxZoomSize - 0.0001f) {
			cameraObject.transform.position = new Vector3 (0f, cameraObject.transform.position.y, cameraObject.transform.position.z);
		}
	}
}
