/*
 * Lets the player drag a fire cracker tower to a spot with the mouse and place it there on
 * release. Start shows the placement land and finds the zoom camera. Each Update follows the
 * cursor, records the start of the drag on the first frame and runs CallFireCreack. That method
 * tints the range sphere red or white for validity every frame, and on release it places the
 * cracker if the spot is valid and the drag moved more than 0.5 units. Either way it then hides
 * the land and destroys this drag object. The members are virtual and protected so that subclasses
 * can override them.
 */
using UnityEngine;

public class FireCreackerCalledFirst : MonoBehaviour {

    public delegate void CheckMoveObj();
    public CheckMoveObj checkMoveObjDelegate;

    [SerializeField]
    private AudioClip clipPut;
    [SerializeField]
    protected GameObject fireCreackObject;
    [SerializeField]
    protected GameObject fireCreackSphere;
    [SerializeField]
    private float radius;
    protected Camera camera;

    [SerializeField]
    private GameObject fireCreackEffect;

    [SerializeField]
    private  LayerMask layerMaskForbid;
    bool isOnLand;

    private GameObject land;
	// Use this for initialization
	protected  virtual void Start () {
        // The shared placement land is shown while dragging and hidden again on release.
        land = EnemyMoveController.instan.landPutFireCracker;
        land.SetActive(true);
        camera = Camera.main.gameObject.transform.FindChild("CameraZoomMove").GetComponent<Camera>();
        // On map 1 the hand hint is hidden for the length of the drag.
        if(GameController.instan.mapIndex == 1)
        {
            GameController.instan.OffHandTest();
        }
    }
    protected Vector3 posAppear;
    protected Vector3 mousePosition;
    protected bool isFist = true;
    // Update is called once per frame
    protected virtual void Update()
    {
        mousePosition = camera.ScreenToWorldPoint(Input.mousePosition);
        mousePosition.z = 0;
        transform.position = mousePosition;


        if (isFist)
        {
            posAppear = transform.position;
            posAppear.z = 0;
            isFist = false;
        }

        CallFireCreack(mousePosition);
    }
    virtual protected void CallFireCreack(Vector3 posMouse)
    {
        // A spot is valid only when a 2D collider in layerMaskForbid lies within radius and no 3D
        // collider on the FireCreacker layer does. Existing crackers therefore need 3D colliders
        // to block placement nearby.
        isOnLand = Physics2D.OverlapCircle(transform.position, radius, layerMaskForbid);
        Collider[] fireCrackersNear = Physics.OverlapSphere(transform.position, radius, LayerMask.GetMask("FireCreacker"));
        if (isOnLand == false || fireCrackersNear.Length > 0)
        {
            fireCreackSphere.GetComponent<SpriteRenderer>().color = new Color(1f, 0, 0);
        }
        else
        {
            fireCreackSphere.GetComponent<SpriteRenderer>().color = new Color(1f, 1, 1);
        }
        //当手指释放时
        if (Input.GetMouseButtonUp(0))
        {

            //如果此位置是允许调用

            if (isOnLand && fireCrackersNear.Length == 0 && Vector2.Distance(posAppear, transform.position)>0.5f)
            {

                if (checkMoveObjDelegate != null)
                {
                    checkMoveObjDelegate();
                }
                // The counter is static, so it is shared by every drag object and keeps climbing
                // over placements; the third placement is named "FireCreacker3".
                numberFireCracker++;
                fireCreackObject.name = "FireCreacker" + numberFireCracker;

                // Moving the cracker to this object's parent keeps it alive when this drag object
                // is destroyed below.
                fireCreackObject.transform.SetParent(transform.parent.transform);

                fireCreackObject.SetActive(true);


                // The placement effect travels with the cracker rather than with the drag object.
                fireCreackEffect.transform.SetParent(fireCreackObject.transform);

                fireCreackEffect.SetActive(true);

                CallSoundPlaySingle(clipPut);
            }
            //关闭提示点

            land.SetActive(false);
            // On map 1 a failed or cancelled placement brings the hand hint back if it is off.
            if(GameController.instan.isOffHand == false && !(isOnLand && fireCrackersNear.Length == 0 && Vector2.Distance(posAppear, transform.position) > 0.5f) && GameController.instan.mapIndex == 1)
            {
                GameController.instan.OnHandTest();
            }
            //销毁移动对象
            Destroy(gameObject);
        }
        
    }
    void CallSoundPlaySingle(AudioClip c)
    {
        SoundManager.instan.PlaySingle(c);
    }


    static int numberFireCracker = 0;

}
