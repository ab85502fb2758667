/*
 * Drags a bomb placement marker with the mouse and, when the left button is released, places the
 * bomb or cancels. Each frame moves the object to the cursor, and the cursor's position on the
 * first frame becomes the start point of the drag. On release, a drop more than 0.5 units from
 * that start point calls the optional delegate, plays the place sound, then shows objOn and
 * detaches it from this object. During the map 1 tutorial only the item the tutorial currently
 * asks for can be placed. Every release ends by switching this marker off.
 */
using UnityEngine;

public class BombCalledFirst : MonoBehaviour {
    public delegate void CheckMoveObj();
    public CheckMoveObj checkMoveObjDelegate;

    [SerializeField]
    private GameObject objOn;
    [SerializeField]
    private AudioClip clipPutBomb;

    private Camera camera;
    private Vector3 mousePosition;

    private Vector3 posAppear;
    /// <summary>
    /// Stays true only until the first Update, which stores the starting cursor position in
    /// posAppear for the release distance check.
    /// </summary>
    private bool isFist = true;
    // Use this for initialization
    void Start () {
        // The zoom camera is looked up once here, so Update relies on Start having run first.
        camera = Camera.main.gameObject.transform.FindChild("CameraZoomMove").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

            mousePosition = camera.ScreenToWorldPoint(Input.mousePosition);
        // Depth is zeroed so the marker stays on the 2D plane whatever depth the camera conversion
        // returns.
        mousePosition.z = 0;
        transform.position = mousePosition;

        if (isFist)
        {
            posAppear = transform.position;
            posAppear.z = 0;
            isFist = false;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // A release within 0.5 units of the start point counts as a cancelled drag: nothing is
            // placed and the marker is simply hidden.
            if (Vector2.Distance(posAppear, transform.position) > 0.5f)
            {
                // On map 1 before the tutorial ends, a drop only places the item named for the
                // tutorial step; for example, with itemClick 1 a marker whose objOn is not "Item1"
                // places nothing but is still hidden below.
                if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorialFinish == false)
                {
                    
                    if(Tutorial.instan.itemClick == 1)
                    {
                        //Tutorial
                        if (objOn.name == "Item1")
                        {
                            // The delegate is optional, so it is checked before listeners are told
                            // that an object is being placed.
                            if (checkMoveObjDelegate != null)
                            {
                                checkMoveObjDelegate();
                            }
                            SoundManager.instan.PlaySingle(clipPutBomb);
                            objOn.SetActive(true);
                            // Detaching keeps the placed bomb visible once this marker switches
                            // itself off.
                            objOn.transform.SetParent(null);
                            // Tells the tutorial that this step is done.
                            Tutorial.instan.ClickIndex(TypeTutorial.ChoseItem1ed);
                        }
                    }
                    else if(Tutorial.instan.itemClick == 2)
                    {
                        if (objOn.name == "Item2")
                        {
                            if (checkMoveObjDelegate != null)
                            {
                                checkMoveObjDelegate();
                            }
                            SoundManager.instan.PlaySingle(clipPutBomb);
                            objOn.SetActive(true);
                            objOn.transform.SetParent(null);
                            Tutorial.instan.ClickIndex(TypeTutorial.ChoseItem2ed);
                        }
                    }
                }
                else
                {
                    if (checkMoveObjDelegate != null)
                    {
                        checkMoveObjDelegate();
                    }
                    SoundManager.instan.PlaySingle(clipPutBomb);
                    objOn.SetActive(true);
                    objOn.transform.SetParent(null);
                }
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
