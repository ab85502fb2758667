/*
 * Builds the menu's map path from saved progress and places Facebook avatars on it. Start
 * registers the instan singleton and moves the target marker to the highest reached map. It also
 * shifts the whole map strip so that map lines up with positionDisplayTarget, and marks finished
 * maps with their star sprites. When logged in, Start requests scores and sets DelaySetFriend as
 * the friend callback. Map N is child N-1 of objectSelectMap and of objRope. TimeMobie keeps a
 * date and time under PlayerPrefs keys that end in a type name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ControllerSeneBegin : MonoBehaviour
{

    /// <summary>
    /// Set in Start only while still null; ButtonSceneBegin reaches DisPlayRope and DelaySetFriend
    /// through it.
    /// </summary>
    public static ControllerSeneBegin instan;
    [SerializeField]
    private GameObject pre_ObjFace;
    [SerializeField]
    private GameObject objRope;
    [SerializeField]
    private Sprite[] arr_Sprite;
    [SerializeField]
    private GameObject objectTarget;
    [SerializeField]
    private GameObject objectSelectMap;
    [SerializeField]
    private Sprite spriteMapTarget;
    [SerializeField]
    private Sprite spriteMapFinished;
    [SerializeField]
    private Sprite[] spriteStar;
    [SerializeField]
    private Transform positionDisplayTarget;
    /// <summary>
    /// Map numbers whose target marker gets isTargetNormal set to false.
    /// </summary>
    [SerializeField]
    List<int> lis_MapDifficle = new List<int>();
    /// <summary>
    /// Avatars made by SetFriend, kept so the next call can destroy them.
    /// </summary>
    List<GameObject> lis_ObjFace = new List<GameObject>();

    /// <summary>
    /// Each call cancels any pending SetFriend and schedules one 4 s later, so a burst of callbacks
    /// leads to a single redraw.
    /// </summary>
    public void DelaySetFriend()
    {
        print("Delay");
        CancelInvoke("SetFriend");
        Invoke("SetFriend", 4);
    }

    /// <summary>
    /// Resets the gift multiplier to 1 whenever the menu loads; failures from RankSubmit are
    /// swallowed.
    /// </summary>
    void Awake()
    {
        GameData.xGcoin = 1;
        try
        {
            AdMobClass.instan.RankSubmit();
        }
        catch
        {
        }
    }
    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }
        PosTarget();
        DisPlayStar();
        // Time.timeScale is static and outlives scenes, so it is set back to 1 here.
        Time.timeScale = 1;

        if (FB.IsLoggedIn == true)
        {
            FBLoginAndGetFriend.userFriend = DelaySetFriend;
            FBLoginAndGetFriend.GetScores();
        }
    }
    /// <summary>
    /// Example: with MapMax 5 the marker moves to child 4, which gets spriteMapTarget. If that
    /// child lies 3 units right of positionDisplayTarget, the strip moves 3 units left to line it
    /// up on x. MapMax below 1 would give a negative child index.
    /// </summary>
    void PosTarget()
    {
        int mapMax = GameState.GetMapMax();
        Debug.Log("MapMax: " + mapMax);
        Animator animTarget = objectTarget.GetComponent<Animator>();
        if (lis_MapDifficle.Contains(mapMax))
        {
            Debug.Log("MapMax: " + mapMax);
            animTarget.SetBool("isTargetNormal", false);
        }
        animTarget.enabled = true;
        objectTarget.transform.position = objectSelectMap.transform.GetChild(mapMax - 1).transform.position;
        objectSelectMap.transform.GetChild(mapMax - 1).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapTarget;
        var subPosX = objectTarget.transform.position.x - positionDisplayTarget.position.x;
        var tPos = objectSelectMap.transform.position;
        tPos.x -= subPosX;
        objectSelectMap.transform.position = tPos;
    }
    public void DisPlayRope()
    {
        StartCoroutine(DisplayRope1());
    }
    /// <summary>
    /// Every rope child below MapMax gets set. Any index other than the saved RopMax snaps to the
    /// last sprite. The RopMax one waits 1.2 s, then plays frames 0 to Length-2 at 0.1 s each.
    /// Example: RopMax 3 and MapMax 5 snap children 0, 1 and 3, animate child 2, then save RopMax
    /// as 5.
    /// </summary>
    IEnumerator DisplayRope1()
    {
        int indexRope = 1;
        while (indexRope < GameState.GetMapMax())
        {
            if (indexRope == GetRopeMax())
            {
                int index = 0;
                yield return new WaitForSeconds(1.2f);
                while (index < arr_Sprite.Length - 1)
                {
                    objRope.transform.GetChild(indexRope - 1).GetComponent<SpriteRenderer>().sprite = arr_Sprite[index];
                    ++index;
                    yield return new WaitForSeconds(0.1f);
                }
            }
            else
            {
                objRope.transform.GetChild(indexRope - 1).GetComponent<SpriteRenderer>().sprite = arr_Sprite[arr_Sprite.Length - 1];
            }
            indexRope++;
            yield return null;
        }
        SetRopeMax(GameState.GetMapMax());
    }
    void SetRopeMax(int index)
    {
        PlayerPrefs.SetInt("RopMax", index);
    }
    int GetRopeMax()
    {
        return PlayerPrefs.GetInt("RopMax", 1);
    }
    /// <summary>
    /// Maps 1 to MapMax-1 get the finished sprite, star sprite NumberStar minus 1 (default 1 star)
    /// and child 1 shown. indexMap then points at the current map, which gets the same only if
    /// GetStar reports stars; its child 1 is shown either way.
    /// </summary>
    void DisPlayStar()
    {
        int indexMap = 0;
        for (indexMap = 0; indexMap < GameState.GetMapMax() - 1; indexMap++)
        {
            objectSelectMap.transform.GetChild(indexMap).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapFinished;
            objectSelectMap.transform.GetChild(indexMap).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spriteStar[PlayerPrefs.GetInt("NumberStar" + (indexMap + 1), 1) - 1];
            objectSelectMap.transform.GetChild(indexMap).transform.GetChild(1).gameObject.SetActive(true);
        }
        if (GameState.GetStar(GameState.GetMapMax()) > 0)
        {
            objectSelectMap.transform.GetChild(indexMap).gameObject.GetComponent<SpriteRenderer>().sprite = spriteMapFinished;
            objectSelectMap.transform.GetChild(indexMap).transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spriteStar[GameState.GetStar(GameState.GetMapMax()) - 1];
            objectSelectMap.transform.GetChild(indexMap).transform.GetChild(1).gameObject.SetActive(true);
        }
        objectSelectMap.transform.GetChild(indexMap).transform.GetChild(1).gameObject.SetActive(true);
        // hien thi avata
        SetFriend();
    }
    /// <summary>
    /// Runs only in Menu while logged in. listScores starts with the player's MapMax, so friends
    /// never cover the player's map and each map shows at most one friend. Zero scores and the
    /// player's own id are skipped. A score is used as a map number: a score of 4 places the avatar
    /// under child 3. The player's own avatar is added last when a sprite is loaded.
    /// </summary>
    void SetFriend()
    {
        if (SceneManager.GetActiveScene().name == "Menu" && FB.IsLoggedIn == true)
        {
            // The avatars of an earlier call make way for the new ones.
            foreach (GameObject objFace in lis_ObjFace)
            {
                Destroy(objFace);
            }
            lis_ObjFace.Clear();

            List<ObjFriend> lisObjFriend = GameState.GetLisObjFriend();

            if (lisObjFriend != null)
            {
                print("LisObjFriend: " + lisObjFriend.Count);

                if (lisObjFriend.Count > 0)
                {
                    List<int> listScores = new List<int>();
                    listScores.Add(GameState.GetMapMax());

                    foreach (ObjFriend objFriend in lisObjFriend)
                    {
                        if (objFriend.score != 0 && !listScores.Contains(objFriend.score) && objFriend.id != GameState.GetUserID())
                        {
                            listScores.Add(objFriend.score);

                            int idTarget = objFriend.score - 1;
                            var objFace = Instantiate(pre_ObjFace, objectSelectMap.transform.GetChild(idTarget).position, Quaternion.identity) as GameObject;
                            lis_ObjFace.Add(objFace);
                            objFace.gameObject.transform.SetParent(objectSelectMap.transform.GetChild(idTarget).transform);
                            objFace.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                            objFace.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = objFriend.sprite;
                            objFace.gameObject.transform.GetChild(1).GetComponent<TextMesh>().text = objFriend.name;
                        }
                    }
                }

                if (GameState.GetMapMax() >= 1 && GameState.GetUserSprite() != null)
                {
                    var objFace = Instantiate(pre_ObjFace, objectSelectMap.transform.GetChild(GameState.GetMapMax() - 1).position, Quaternion.identity) as GameObject;
                    lis_ObjFace.Add(objFace);
                    objFace.gameObject.transform.SetParent(objectSelectMap.transform.GetChild(GameState.GetMapMax() - 1).transform);
                    objFace.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    objFace.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GameState.GetUserSprite();
                    objFace.gameObject.transform.GetChild(1).GetComponent<TextMesh>().text = GameState.GetUserName();
                }
            }
        }
    }
}
/// <summary>
/// Holds a date and time. The full constructor also writes each field to PlayerPrefs under its name
/// plus type, so type X gives hourX, and overwrites earlier values. The type-only constructor reads
/// them back, with 0 for missing keys. The empty constructor copies the local clock, leaves type
/// null and does not touch PlayerPrefs.
/// </summary>
public class TimeMobie
{
    public string type;
    public int year;
    public int month;
    public int date;
    public int hour;
    public int minute;
    public int second;

    public TimeMobie(string type, int y, int mo, int d, int h, int mi, int s)
    {
        this.type = type;
        this.year = y;
        this.month = mo;
        this.date = d;
        this.hour = h;
        this.minute = mi;
        this.second = s;
        PlayerPrefs.SetInt("year" + type, y);
        PlayerPrefs.SetInt("month" + type, mo);
        PlayerPrefs.SetInt("date" + type, d);
        PlayerPrefs.SetInt("hour" + type, h);
        PlayerPrefs.SetInt("minute" + type, mi);
        PlayerPrefs.SetInt("second" + type, s);
    }

    public TimeMobie(string type)
    {
        this.type = type;
        year = PlayerPrefs.GetInt("year" + type);
        month = PlayerPrefs.GetInt("month" + type);
        date = PlayerPrefs.GetInt("date" + type);
        hour = PlayerPrefs.GetInt("hour" + type);
        minute = PlayerPrefs.GetInt("minute" + type);
        second = PlayerPrefs.GetInt("second" + type);
    }

    public TimeMobie()
    {
        System.DateTime now = System.DateTime.Now;
        year = now.Year;
        month = now.Month;
        date = now.Day;
        hour = now.Hour;
        minute = now.Minute;
        second = now.Second;
    }
}
