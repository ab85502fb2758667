/*
 * Runs the menu scene's input each frame. It casts a ray from cameraView at the pointer and sends
 * each click, by the hit object's name, to share, invite, gift, map-choice or quit-panel actions.
 * The quit panel pobUp and the gift board slide between two marker transforms through the
 * PobQuitGame and PobGift coroutines. Most branches test whether pobUp sits at posEnablePobUp, its
 * rest spot, before they act. A full-screen AdMobClass ad shows after idle time and on resume,
 * gated by the static isStartGame and by isShowWhenContunueGame, which button handlers clear. Once
 * ChooseMap sets isLoadScene, Update ignores all input.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class ButtonSceneBegin : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value for the whole run: it starts true, and the first held mouse
    /// button clears it, after which idle and resume ads may show.
    /// </summary>
    static bool isStartGame = true;
    /// <summary>
    /// When true at Start, the map selector animator opens straight away instead of waiting for the
    /// play button.
    /// </summary>
    public static bool isBackFromGamePlay;
    [SerializeField]
    private GameObject pobUp;
    [SerializeField]
    private Transform posAppearPobUp;
    [SerializeField]
    private Transform posEnablePobUp;
    [SerializeField]
    private GameObject objHack;
    [SerializeField]
    private GameObject objIconDefense2;
    [SerializeField]
    private GameObject boardGift;
    [SerializeField]
    private GameObject textGift;
    [SerializeField]
    private GameObject textGiftEven;
    [SerializeField]
    private GameObject textDegreaseTime;
    [SerializeField]
    private AudioClip clipButton;
    [SerializeField]
    private GameObject SelectMap;
    [SerializeField]
    private GameObject target;
    [SerializeField]
    private Camera cameraView;
    [SerializeField]
    private GameObject obj_WhenScreenShot;
    [SerializeField]
    private AudioClip clipTakeScreenShot;

    /// <summary>
    /// Kept so a new slide can stop the running one; two slides toward different targets would
    /// otherwise both move the same transform each frame.
    /// </summary>
    Coroutine corPobUpQuit;
    Coroutine corPobUpGift;

    /// <summary>
    /// Cleared by each handler that leaves the app or opens a popup, so the next resume skips one
    /// ad; OnApplicationPause sets it back.
    /// </summary>
    bool isShowWhenContunueGame = true;

    /// <summary>
    /// Realtime deadline for the idle ad; each held press pushes it 28 seconds ahead.
    /// </summary>
    float timeCheckIntertitial;

    /// <summary>
    /// Set only by ChooseMap and never cleared in this class, so once a map is chosen no further
    /// input is handled here.
    /// </summary>
    bool isLoadScene;

    /// <summary>
    /// True between a press on a collider other than the play button and its release; together with
    /// posMouseOld it tells a tap from a drag.
    /// </summary>
    bool isChoseMap;

    RaycastHit hit;

    Vector3 posMouseOld;

    /// <summary>
    /// Time.time before which Escape is ignored, because GetKey stays true every frame while the
    /// key is held.
    /// </summary>
    float timeNextEscape;

    void Start()
    {
        isShowWhenContunueGame = true;

        // The first idle ad may come 60 s after the scene starts; later ones wait 28 s.
        timeCheckIntertitial = Time.realtimeSinceStartup + 60;

        if (isBackFromGamePlay)
        {
            SelectMap.GetComponent<Animator>().SetBool("isSelectMap", true);
        }

        // The objIconDefense2 button appears only once GetMapMax reaches 9.
        if (GameState.GetMapMax() >= 9)
        {
            objIconDefense2.SetActive(true);
        }
    }
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
        }
        else
        {
            // The return from a share, invite or gift button skips the ad once.
            if (isShowWhenContunueGame == false)
            {
                isShowWhenContunueGame = true;
                return;
            }
            // Resume ads show only in the Menu scene and only after the player has pressed at
            // least once in this run.
            if(SceneManager.GetActiveScene().name == "Menu" && isStartGame == false && isShowWhenContunueGame)
            {
                AdMobClass.instan.ShowFullBanner();
            }
        }
    }
    void Update()
    {
        if (isLoadScene)
        {
            return;
        }
        // While the objHack warning is shown, the only input accepted is a release over
        // BtnOffWarning, and everything below is skipped.
        if (objHack.activeInHierarchy)
        {
            Ray HackRay = cameraView.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonUp(0))
            {
                if (Physics.Raycast(HackRay, out hit))
                {
                    if (hit.collider.gameObject.name == "BtnOffWarning")
                    {
                        objHack.SetActive(false);
                    }
                }
            }
            return;
        }
        // The gift countdown text is refreshed every frame, except while the max map is still 1.
        if (GameState.GetMapMax() != 1)
        {
            Gift.instan.DisplayTexTimeRemain();
        }
        // A held button counts as activity, so the ad fires only after 28 s without a press. For
        // example, with presses at 10 s and 20 s the next ad can come at 48 s.
        if (Input.GetMouseButton(0))
        {
            isStartGame = false;
            timeCheckIntertitial = Time.realtimeSinceStartup + 28;
        }
        else
        {
            if (Time.realtimeSinceStartup > timeCheckIntertitial)
            {
                if(isStartGame == false)
                {
                    // Exceptions from the ad call are swallowed; if it throws, the deadline is not
                    // moved and the call is tried again next frame.
                    try
                    {
                        AdMobClass.instan.ShowFullBanner();
                        timeCheckIntertitial = Time.realtimeSinceStartup + 28;
                    }
                    catch
                    {
                    }
                }
            }
        }
        // Escape toggles the quit panel: from the rest spot it slides to posAppearPobUp and drops
        // any pending map tap; otherwise it slides back to rest.
        if ((Time.time > timeNextEscape && Input.GetKey(KeyCode.Escape)))
        {
            timeNextEscape = Time.time + 0.3f;
            if (corPobUpQuit != null)
            {
                StopCoroutine(corPobUpQuit);
            }
            if (pobUp.transform.position == posEnablePobUp.position)
            { 
                corPobUpQuit = StartCoroutine(PobQuitGame(posAppearPobUp));
                isChoseMap = false;
            }
            else
            {
                corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
            }
        }
        Ray ray = cameraView.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            // On a fresh press the named special buttons are checked first, and each returns, so
            // the map and quit handling below never sees the same click.
            if (Input.GetMouseButtonDown(0))
            {
                try
                {
                    AdMobClass.instan.CheckInternet();
                }
                catch
                {
                }
                GameObject gobjectHit = hit.collider.gameObject;
                if(gobjectHit.name == NameButtonFaceSceneBegin.btnScreenShot)
                {
                    isShowWhenContunueGame = false;
                    OnShareFriendFace();
                    return;
                }
                if(gobjectHit.name == NameButtonFaceSceneBegin.btnInvite)
                {
                    isShowWhenContunueGame = false;
                    // Without internet a popup is shown; without a Facebook session, login runs
                    // first and loginCallBack continues with the invite.
                    if (AdMobClass.instan.isInternet == true)
                    {
                        if (FB.IsLoggedIn == true)
                        {
                            OnInviteFriendFace();
                        }
                        else
                        {
                            FBManager.instan.loginCallBack = OnInviteFriendFace;
                            FBManager.instan.FBLogin();
                        }
                    }
                    else
                    {
                        Pobup.instan.DisplayPobupInternet();
                    }
                    return;
                }
                // Works only with the quit panel at rest. It calls SetXGcoin(5), slides the board
                // in and turns on one of three texts: the wait text while any of hour, minute or
                // second remains above zero, otherwise textGift when xGcoin is 5, else
                // textGiftEven.
                if (gobjectHit.name == NameButtonFaceSceneBegin.btnGift && pobUp.transform.position == posEnablePobUp.position)
                {
                    isShowWhenContunueGame = false;
                    Gift.instan.SetXGcoin(5);
                    if (corPobUpGift != null)
                    {
                        StopCoroutine(corPobUpGift);
                    }
                    corPobUpGift = StartCoroutine(PobGift(posAppearPobUp));
                    textGift.SetActive(false);
                    textGiftEven.SetActive(false);
                    textDegreaseTime.SetActive(false);
                    TimeMobie timeRemain = Gift.instan.GetTimeRemain();
                    if (timeRemain.hour > 0 || timeRemain.minute > 0 || timeRemain.second > 0)
                    {
                        textDegreaseTime.SetActive(true);
                    }
                    else
                    {
                        if (GameData.xGcoin == 5)
                        {
                            textGift.SetActive(true);
                        }
                        else
                        {
                            textGiftEven.SetActive(true);
                        }
                    }
                    return;
                }
                if (gobjectHit.name == NameButtonFaceSceneBegin.btnGiftNo)
                {
                    isShowWhenContunueGame = false;
                    if (corPobUpGift != null)
                    {
                        StopCoroutine(corPobUpGift);
                    }
                    corPobUpGift = StartCoroutine(PobGift(posEnablePobUp));
                    return;
                }
                if (gobjectHit.name == NameButtonFaceSceneBegin.btnGiftYes)
                {
                    isShowWhenContunueGame = false;
                    // Which text is showing decides the path. A ready gift opens GetMapGift's map
                    // and calls NextTimeTarget(-9999). While the wait runs, an AdColonyControllerB
                    // ad is played and DecreaseTimeGift is set as its addDele callback.
                    if (textGift.activeInHierarchy || textGiftEven.activeInHierarchy)
                    {
                        ChooseMap(GameData.GetMapGift());
                        Gift.instan.NextTimeTarget(-9999);
                        
                    }
                    else
                    {
                        AdColonyControllerB.instan.addDele = DecreaseTimeGift;
                        AdColonyControllerB.instan.ShowAdColony();
                    }
                    return;
                }
                if (gobjectHit == objIconDefense2)
                {
                    isShowWhenContunueGame = false;
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.defense2");
                    return;
                }
            }
            // Taps are compared in world space: press and release must lie within 0.1 units on
            // both x and y, so dragging across the map is not taken as a choice.
            Vector3 posScreeen = cameraView.ScreenToWorldPoint(Input.mousePosition);
            GameObject gameObj = hit.collider.gameObject;
            // Play and map colliders react only with the quit panel at rest; otherwise clicks go
            // to the quit panel's buttons in the else branch.
            if (pobUp.transform.position == posEnablePobUp.position)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    switch (gameObj.name)
                    {
                        case "ButtonPlay":
                            ControllerSeneBegin.instan.DisPlayRope();
                            // Disabling the collider stops a second press from starting the rope
                            // animation again.
                            gameObj.GetComponent<BoxCollider>().enabled = false;
                            PlaySoundSingle(clipButton);
                            SelectMap.GetComponent<Animator>().SetBool("isSelectMap", true);
                            break;
                        default:
                            isChoseMap = true;
                            posMouseOld = posScreeen;
                            break;
                    }
                }
                // Map choices are accepted only while SetAnimationNextScene reports the selector
                // as open.
                if (SetAnimationNextScene.instan.isSelectMap)
                {
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (isChoseMap == true)
                        {
                            if (Mathf.Abs(posMouseOld.x - posScreeen.x) < 0.1f && Mathf.Abs(posMouseOld.y - posScreeen.y) < 0.1f)
                            {
                                if (gameObj.name != "Defense99")
                                {
                                    isChoseMap = false;
                                    // The parsed number must not exceed the stored MapMax and the
                                    // selector animator must be open; xGcoin is reset to 1 for a
                                    // normal choice, unlike the gift path.
                                    int indexChooseMap = 1;
                                    // Only a collider named by a map number chooses a map.
                                    if (int.TryParse(gameObj.name, out indexChooseMap) && indexChooseMap <= PlayerPrefs.GetInt("MapMax", 1) && SelectMap.GetComponent<Animator>().GetBool("isSelectMap") == true)
                                    {
                                        target.transform.position = gameObj.transform.position;
                                        GameData.xGcoin = 1;
                                        ChooseMap(indexChooseMap);
                                    }
                                }
                                else
                                {
                                    Application.OpenURL("https://play.google.com/apps/publish/?dev_acc=DEV_ACCOUNT_ID#AppDashboardPlace:p=com.example.defense2");
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    switch (gameObj.name)
                    {
                        case "Yes":
                            Application.Quit();
                            break;
                        case "Moregame":
                            Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
                            break;
                        // Any other hit while the quit panel is up slides the panel back to rest.
                        default:
                            if (corPobUpQuit != null)
                            {
                                StopCoroutine(corPobUpQuit);
                            }
                            corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
                            break;
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                try
                {
                    Pobup.instan.FlickerTextMission();
                }
                catch
                {
                }
            }
        }
    }
    /// <summary>
    /// Callback after the gift ad: it asks Gift to shorten the wait, then slides the board back to
    /// posEnablePobUp, which is also the board's rest spot.
    /// </summary>
    void DecreaseTimeGift()
    {
        Gift.instan.DegreaseTimeWait();
        if (corPobUpGift != null)
        {
            StopCoroutine(corPobUpGift);
        }
        corPobUpGift = StartCoroutine(PobGift(posEnablePobUp));
    }
    /// <summary>
    /// Stores the chosen map under the Map key and starts the close animations; no scene load is
    /// started here.
    /// </summary>
    void ChooseMap(int map)
    {
        PlaySoundSingle(clipButton);
        target.GetComponent<Animator>().SetBool("isClicktarget", true);
        SelectMap.GetComponent<Animator>().SetBool("isClose", true);
        isLoadScene = true;
        PlayerPrefs.SetInt("Map", map);
    }

    // chia se ket qua
    IEnumerator StartScreenShot()
    {
        yield return UploadPNG();
    }
    /// <summary>
    /// Waits for the end of the frame so that ReadPixels copies the finished frame. It then flashes
    /// obj_WhenScreenShot and hands the texture to the Android share intent.
    /// </summary>
    IEnumerator UploadPNG()
    {
        yield return new WaitForEndOfFrame();
        PlaySoundSingle(clipTakeScreenShot);

        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        obj_WhenScreenShot.SetActive(true);
        float speedA = 0.2f;
        float speedADown = -0.2f;
        SpriteRenderer sprRenderer = obj_WhenScreenShot.GetComponent<SpriteRenderer>();
        sprRenderer.color = new Color(1, 1, 1, 0.2f);
        // Alpha starts at 0.2 and rises 0.2 per frame until it nears 0.6, then falls 0.2 per
        // frame; the loop ends on the first frame the alpha is no longer above 0.
        do
        {
            sprRenderer.color += new Color(0, 0, 0, speedA);
            if (sprRenderer.color.a > 0.6f - speedA)
            {
                speedA = speedADown;
            }
            yield return null;
        } while (sprRenderer.color.a > 0);
        obj_WhenScreenShot.SetActive(false);

        AndroidSocialGate.StartShareIntent("", "", tex, "");
        // Frees the texture's native memory; nothing here refers to it afterwards.
        Destroy(tex);
    }
    // ket thuc
    void OnShareFriendFace()
    {
        // Registers DisplayIconFriend as FBManager's buttonInviteCallBack before the screenshot
        // starts.
        FBManager.instan.buttonInviteCallBack = DisplayIconFriend;
        StartCoroutine(StartScreenShot());
    }
    void OnInviteFriendFace()
    {
        FBManager.instan.buttonInviteCallBack = DisplayIconFriend;
        FBManager.instan.OnInviteFriendClicked();
        FBLoginAndGetFriend.GetInfomationUser1();
    }
    /// <summary>
    /// Hands off to ControllerSeneBegin, which redraws the avatars after its delay.
    /// </summary>
    void DisplayIconFriend()
    {
        ControllerSeneBegin.instan.DelaySetFriend();
    }
    #region UI
    /// <summary>
    /// Covers 68% of the remaining distance each frame, so the motion eases out; it stops when
    /// Vector3 equality, which allows a tiny tolerance, reports arrival.
    /// </summary>
    IEnumerator PobQuitGame(Transform tPos)
    {
        while (pobUp.transform.position != tPos.position)
        {
            var pos = Vector3.Lerp(pobUp.transform.position, tPos.position, 0.68f);
            pobUp.transform.position = pos;
            yield return null;
        }
    }
    /// <summary>
    /// Uses the same easing as PobQuitGame, with 48% per frame for the gift board.
    /// </summary>
    IEnumerator PobGift(Transform tPos)
    {
        while (boardGift.transform.position != tPos.position)
        {
            var pos = Vector3.Lerp(boardGift.transform.position, tPos.position, 0.48f);
            boardGift.transform.position = pos;
            yield return null;
        }
    }
    #endregion
    void PlaySoundSingle(AudioClip clip)
    {
        SoundSceneBegin.instan.PlaySingle(clip);
    }
}
