/*
 * Drags a map object along one axis with the pointer and lets it coast or ease back. Each frame,
 * Update calls the touch-aware scroll method for the axis chosen by stypeSwipe. While the first
 * mouse button is held and the object lies strictly between the two anchor transforms, the object
 * follows the pointer at a fixed grab offset. On release it is flung by setting its Rigidbody2D
 * velocity. When the object is released beyond the move transforms it eases back toward them, and
 * every frame it is clamped just inside the anchors.
 */
using UnityEngine;

public class SwipeMap1 : MonoBehaviour
{
    public StypeSwipe stypeSwipe;
    /// <summary>
    /// Multiplied by Time.deltaTime to form the Lerp fraction in MoveFlowPos.
    /// </summary>
    [SerializeField] private float speed;
    /// <summary>
    /// Scales the raw mouse axis into the release velocity.
    /// </summary>
    [SerializeField] private float force;
    [SerializeField] private GameObject selectMapObject;
    /// <summary>
    /// Anchors are the hard limits on the swipe axis; in Y mode the Right transforms bound from
    /// above and the Left ones from below.
    /// </summary>
    [SerializeField] private Transform posAnchorLeft;
    [SerializeField] private Transform posAnchorRight;
    [SerializeField] private Transform posMoveLeft;
    [SerializeField] private Transform posMoveRight;
    private Vector3 positionMouseDown;
    private Vector3 thisPos;
    /// <summary>
    /// Pointer-to-object offset on the swipe axis, kept while dragging so the object does not jump
    /// to the pointer.
    /// </summary>
    private float yFloat;
    private float xFloat;
    /// <summary>
    /// Touch count seen on the previous frame.
    /// </summary>
    private int touchIndex;

	void Update ()
	{
	    if (stypeSwipe == StypeSwipe.X)
	    {
	        ScrollMapTouchX();
	    }
        else
	    {
            ScrollMapTouchY();
	    }
	}

    private void ScrollMapTouchX()
    {
        Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // When the number of touches changes, the offset is retaken from the current pointer so
        // the drag continues from where the object is.
        if (Input.touchCount != touchIndex)
        {
            touchIndex = Input.touchCount;
            xFloat = m.x - selectMapObject.transform.position.x;
        }
        if (!Input.GetMouseButton(0))
        {
            // While the button is not held, the offset tracks the pointer, so the next press
            // starts dragging without a jump.
            xFloat = m.x - selectMapObject.transform.position.x;

            // Outside the move bounds the object eases back a little each frame until it re-enters
            // them.
            if (selectMapObject.transform.position.x > posMoveRight.position.x || selectMapObject.transform.position.x < posMoveLeft.position.x)
            {
                CheckPosMapX();
            }
        }
        else if (selectMapObject.transform.position.x > posAnchorLeft.position.x && selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
        {
            // The object follows only while strictly inside the anchors. The clamp below puts it
            // 0.1 inside, which lets the next frame keep dragging.
            selectMapObject.transform.position = new Vector3(m.x - xFloat, selectMapObject.transform.position.y, selectMapObject.transform.transform.position.z);
        }
        // Runs every frame, held or not, after any movement, so a fling that overshoots is also
        // brought back to 0.1 inside the anchors.
        CheckPosAnchorX();
        if (Input.GetMouseButtonUp(0))
        {
            if (selectMapObject.transform.position.x > posAnchorLeft.position.x && selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
            {
                // Mouse X is the pointer's movement on this frame, so a faster release gives a
                // faster fling. Example: axis 0.5 and force 10 give an x velocity of 5.
                selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxisRaw("Mouse X") * force, 0f);
            }
        }
    }

    private void ScrollMapX()
    {
        Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (!Input.GetMouseButton(0))
        {
            xFloat = m.x - selectMapObject.transform.position.x;

            if (selectMapObject.transform.position.x > posMoveRight.position.x || selectMapObject.transform.position.x < posMoveLeft.position.x)
            {
                CheckPosMapX();
            }
        }
        else if(selectMapObject.transform.position.x > posAnchorLeft.position.x && selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
        {
            selectMapObject.transform.position = new Vector3(m.x - xFloat, selectMapObject.transform.position.y, selectMapObject.transform.transform.position.z);
        }
        CheckPosAnchorX();
        if (Input.GetMouseButtonUp(0))
        {
            if (selectMapObject.transform.position.x > posAnchorLeft.position.x && selectMapObject.transform.position.x < posAnchorRight.transform.position.x)
            {
                selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(Input.GetAxisRaw("Mouse X") * force, 0f);
            }
        }
    }

    /// <summary>
    /// Example: left anchor at -5 and object at -5.3: the object is set to -4.9.
    /// </summary>
    private void CheckPosAnchorX()
    {
        if (selectMapObject.transform.position.x < posAnchorLeft.position.x)
        {
            Vector3 pos = selectMapObject.transform.position;
            selectMapObject.transform.position = new Vector3(posAnchorLeft.position.x + 0.1f,pos.y ,pos.z);
        }
        else if (selectMapObject.transform.position.x > posAnchorRight.position.x)
        {
            Vector3 pos = selectMapObject.transform.position;
            selectMapObject.transform.position = new Vector3(posAnchorRight.position.x - 0.1f, pos.y, pos.z);
        }
    }

    private void CheckPosMapX()
    {
        if (selectMapObject.transform.position.x < posMoveLeft.position.x)
        {
            MoveFlowPos(posMoveLeft.position);
        }
        else if (selectMapObject.transform.position.x > posMoveRight.position.x)
        {
            MoveFlowPos(posMoveRight.position);
        }
    }

    /// <summary>
    /// Mirrors ScrollMapTouchX on y with yFloat and the Mouse Y axis; the drag test requires being
    /// below posAnchorRight and above posAnchorLeft.
    /// </summary>
    private void ScrollMapTouchY()
    {
        Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.touchCount != touchIndex)
        {
            touchIndex = Input.touchCount;
            yFloat = m.y - selectMapObject.transform.position.y;
        }
        if (!Input.GetMouseButton(0))
        {
            yFloat = m.y - selectMapObject.transform.position.y;

            if (selectMapObject.transform.position.y > posMoveRight.position.y || selectMapObject.transform.position.y < posMoveLeft.position.y)
            {
                CheckPosMapY();
            }
        }
        else if (selectMapObject.transform.position.y < posAnchorRight.position.y && selectMapObject.transform.position.y > posAnchorLeft.transform.position.y)
        {
            selectMapObject.transform.position = new Vector3(selectMapObject.transform.position.x, m.y - yFloat, selectMapObject.transform.transform.position.z);
        }
        CheckPosAnchorY();
        if (Input.GetMouseButtonUp(0))
        {
            if (selectMapObject.transform.position.y < posAnchorRight.position.y && selectMapObject.transform.position.y > posAnchorLeft.transform.position.y)
            {
                selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, Input.GetAxisRaw("Mouse Y") * force);
            }
        }
    }

    private void ScrollMapY()
    {
        Vector3 m = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (!Input.GetMouseButton(0))
        {
            yFloat = m.y - selectMapObject.transform.position.y;

            if (selectMapObject.transform.position.y > posMoveRight.position.y || selectMapObject.transform.position.y < posMoveLeft.position.y)
            {
                CheckPosMapY();
            }
        }
        else if (selectMapObject.transform.position.y < posAnchorRight.position.y && selectMapObject.transform.position.y > posAnchorLeft.transform.position.y)
        {
            selectMapObject.transform.position = new Vector3(selectMapObject.transform.position.x, m.y - yFloat, selectMapObject.transform.transform.position.z);
        }
        CheckPosAnchorY();
        if (Input.GetMouseButtonUp(0))
        {
            if (selectMapObject.transform.position.y < posAnchorRight.position.y && selectMapObject.transform.position.y > posAnchorLeft.transform.position.y)
            {
                selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, Input.GetAxisRaw("Mouse Y") * force);
            }
        }
    }

    /// <summary>
    /// Example: upper anchor at 3 and object at 3.4: the object is set to 2.9.
    /// </summary>
    private void CheckPosAnchorY()
    {
        if (selectMapObject.transform.position.y > posAnchorRight.position.y)
        {
            Vector3 pos = selectMapObject.transform.position;
            selectMapObject.transform.position = new Vector3(pos.x, posAnchorRight.position.y - 0.1f, pos.z);
        }
        else if (selectMapObject.transform.position.y < posAnchorLeft.position.y)
        {
            Vector3 pos = selectMapObject.transform.position;
            selectMapObject.transform.position = new Vector3(pos.x, posAnchorLeft.position.y + 0.1f, pos.z);
        }
    }

    private void CheckPosMapY()
    {
        if (selectMapObject.transform.position.y < posMoveLeft.position.y)
        {
            MoveFlowPos(posMoveLeft.position);
        }
        else if (selectMapObject.transform.position.y > posMoveRight.position.y)
        {
            MoveFlowPos(posMoveRight.position);
        }
    }

    /// <summary>
    /// Zeroing the velocity first stops any fling from carrying the object while it eases. Lerp
    /// moves all three coordinates toward the target, not only the swipe axis, and clamps its
    /// fraction at 1. Example: speed 6 at 0.02 s per frame closes 12% of the remaining gap each
    /// frame.
    /// </summary>
    private void MoveFlowPos(Vector3 posTarget)
    {
        selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        Vector3 pos = Vector3.Lerp(selectMapObject.transform.position, posTarget, Time.deltaTime * speed);
        selectMapObject.transform.position = pos;
    }
}
