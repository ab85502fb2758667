/*
 * Drives the in-game HUD. It handles NGUI buttons for pause, 2x speed, next wave and settings,
 * plus raycast-picked buttons for buying fire crackers and for the end-game and settings screens.
 * Update casts a ray from cameraButtonFireCreacker1 first for buy buttons, falls back to
 * cameraButtonFireCreacker for end-game buttons, and matches hit objects by name. Pausing goes
 * through PauseGame, which lets one source at a time (pause button or settings) own Time.timeScale
 * and restores the saved scale on release. The first wave starts repeating timers that charge a
 * bomb stock and a flying cracker; spawned crackers spend those charges through delegates wired in
 * CreatObj.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class ButtonGame : MonoBehaviour
{
	[SerializeField]
	private AudioClip clipButton;

	[SerializeField]
	private AudioClip clipTakeScreenShot;

	[SerializeField]
	private AudioClip clipButtonBuyFireCracker;

	[SerializeField]
	private AudioClip clipNextWave;

	[SerializeField]
	private GameObject obj_BtnScreenShot;

	[SerializeField]
	private GameObject obj_WhenScreenShot;

	/// <summary>
	/// Map index from which the last lock overlay opens and the bomb charge timer may start; both
	/// SetMapOpenFireCreacker and CallBomb compare the current map against it.
	/// </summary>
	[SerializeField]
	private int mapUnlockFireCracker7;

	/// <summary>
	/// Game-time seconds for the bomb charge to go from 0% to 100%; CallBomb ticks CountTimeBomb
	/// every time100FireCreacker7/100 seconds, e.g. 20 gives a tick every 0.2 s.
	/// </summary>
	[SerializeField]
	private float time100FireCreacker7;

	/// <summary>
	/// Same for the flying cracker's CountTimeFly; Start forces it to 30 on map 1, so each tick
	/// there is 0.3 s.
	/// </summary>
	[SerializeField]
	private float time100FireCreacker8;
  
  [SerializeField]
  private GameObject obj_Shop;

  /// <summary>
  /// Prices indexed like fireCreackerObjectStart and positionBuyFireCreacker; CheckMoney reads all
  /// three with one index, so the arrays must line up.
  /// </summary>
  [SerializeField]
  public int[] fireCreackerPrise;

	[SerializeField]
	private GameObject objectBuyFireCreaker;

	/// <summary>
	/// Lock overlays for the buy buttons; SetMapOpenFireCreacker opens entries from index 2 upward
	/// by giving them a collider and removing their children.
	/// </summary>
	[SerializeField]
	private GameObject[] objectOpenBuyFireCreaker;

	[SerializeField]
	private GameObject[] fireCreackerObjectStart;

	[SerializeField]
	private Transform[] positionBuyFireCreacker;

	[SerializeField]
	private UITexture textureButtonBomb;

	[SerializeField]
	private UITexture textureButtonFly;

	[SerializeField]
	private UILabel percentageFireCreacker7;

	[SerializeField]
	private UILabel percentageFireCreacker8;

	[SerializeField]
	private UILabel textNumberFC7;

	/// <summary>
	/// Ray source for the end-game, settings and shop screenshot buttons.
	/// </summary>
	[SerializeField]
	private Camera cameraButtonFireCreacker;

  /// <summary>
  /// Ray source for the buy buttons; Update tries this camera before the other one.
  /// </summary>
  [SerializeField]
  private Camera cameraButtonFireCreacker1;

	[SerializeField]
	private GameObject objectFireCreackerParent;

	[SerializeField]
	private UIButton buttonPause;

	[SerializeField]
	private UIButton buttonFaster;

	[SerializeField]
	private UIButton buttonWave;

	[SerializeField]
	private UIButton buttonSetting;

	[SerializeField]
	private GameObject wellcomClose;

  public TextureUIButton textureUIButton;

  [SerializeField]
  private Color colorButtonEndGame;

  /// <summary>
  /// The first instance to run Start is kept; later instances leave it unchanged.
  /// </summary>
  public static ButtonGame instan;

  /// <summary>
  /// Set true on a wave click and never set back to false in this class.
  /// </summary>
  public static bool isClickWave;

	/// <summary>
	/// Stays 0 until the first wave has been started, which decides between opening the first wave
	/// and calling the next one.
	/// </summary>
	private int ClickWaveCount;

	/// <summary>
	/// True while the pause button has not paused the game; ButtonSetting and ButtonFaster refuse
	/// to act while it is false.
	/// </summary>
	private bool isPause = true;

	/// <summary>
	/// Keeps CallBomb from starting a second CountTimeBomb repeat.
	/// </summary>
	private bool isBomb;

  /// <summary>
  /// Flying cracker charge from 0 to 100; CallFireCreackerFly only starts its timer while this is
  /// 0.
  /// </summary>
  public int percentageFireFight;

	/// <summary>
	/// Time scale saved by PauseGame, so resuming restores 2x if it was active.
	/// </summary>
	private float timeOld = 1.0f;

	public bool isSetting;

	/// <summary>
	/// Pause source that currently owns the pause, or null when nothing holds it.
	/// </summary>
	private string typePauseOld;
  
  private Coroutine checkTimePause;

	/// <summary>
	/// Taps counted by Update while the time scale is 0; CheckTouchScreen only shows an ad if this
	/// stays below 1.
	/// </summary>
	private int checkClickWhenPause;

	private RaycastHit hit;

	private RaycastHit hitBuyFireCreacker;

	/// <summary>
	/// Real time before which Escape is ignored, spacing Escape handling 0.1 s apart since GetKey
	/// is true on every frame the key is held.
	/// </summary>
	private float timeNextEscape;

	/// <summary>
	/// Allows the get-money video reward once; only Start resets it.
	/// </summary>
	public bool isBuyOnce;

	private float timeScaleFaster = 1.0f;

	private Color colorObjDefault = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Bomb stock; CountTimeBomb stops adding at 5 and MinusBomb lowers it when a spawned bomb
	/// reports back.
	/// </summary>
	private int numberFC7;

	/// <summary>
	/// Bomb charge percent, wrapping to 0 each time a bomb is added.
	/// </summary>
	private int percentFC7;

	/// <summary>
	/// True once the flying charge reaches 100; cleared by ResetPersendFly.
	/// </summary>
	private bool isFlight;

	/// <summary>
	/// Holds the object names that Update compares against raycast hits on the end-game screen.
	/// </summary>
	private ButtonEndGame buttonEndGame = new ButtonEndGame();

	/// <summary>
	/// Time.timeScale carries across scene loads, so it is reset to 1 here. Start then opens buy
	/// slots for the current map, greys both charge buttons until their timers fill and hooks the
	/// four NGUI buttons to their handlers.
	/// </summary>
	private void Start()
	{
		if (instan == null) {
			instan = this;
		}
		isBuyOnce = false;
		Time.timeScale = 1;

		if (GameController.instan.mapIndex == 1) {
			time100FireCreacker8 = 30;
		}

		SetMapOpenFireCreacker(GameController.instan.mapIndex);
		textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
		textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
		//---------------Pause-Faster-Wave-Setting--------------------------------
		EventDelegate.Add(buttonPause.onClick, ButtonPause);
		EventDelegate.Add(buttonFaster.onClick, ButtonFaster);
		EventDelegate.Add(buttonWave.onClick, ButtonWave);
		EventDelegate.Add(buttonSetting.onClick, ButtonSetting);
	}

	private void SetMapOpenFireCreacker(int mIndex)
	{
		// length is the smaller of mIndex+1 and the array size. With eight overlays, map 3 opens
		// indexes 2 and 3, while map 10 opens 2 to 6 and leaves index 7 to the
		// mapUnlockFireCracker7 check. Indexes 0 and 1 are never touched here.
		int length = mIndex + 1 < objectOpenBuyFireCreaker.Length ? mIndex + 1 : objectOpenBuyFireCreaker.Length;
		for (int i = 2; i < length; i++) {
			if (i < objectOpenBuyFireCreaker.Length - 1) {
				// The added collider makes the slot hittable by the buy raycast, and removing the
				// overlay's children clears what was drawn over it.
				objectOpenBuyFireCreaker [i].gameObject.AddComponent<BoxCollider> ().size = new Vector3 (0.68f, 0.86f, 0);
				NGUITools.DestroyChildren (objectOpenBuyFireCreaker [i].transform);
			} else {
				if (mIndex >= mapUnlockFireCracker7) {
					objectOpenBuyFireCreaker [i].gameObject.AddComponent<BoxCollider> ().size = new Vector3 (0.68f, 0.86f, 0);
					NGUITools.DestroyChildren (objectOpenBuyFireCreaker [i].transform);
				}
			}
		}
	}

	private void ButtonWave()
	{
		//in panel shop
    if (ShopController.instan.isShopOn == true) {
      return;
    }

		if (GameController.isEndGame) {
			return;
		}
		isClickWave = true;
    CallSoundPlaySingle (clipNextWave);
		// The first click starts the charge timers and opens the first wave with CallWave(10);
		// every later click asks GameController for the next wave.
		if (ClickWaveCount == 0) {
      CallFireCreackerFly();
			EnemyMoveController.instan.CallWave (10);
		} else {
			GameController.instan.CallNextWave ();
		}
		ClickWaveCount++;
		// The wave button stays disabled, by both texture and collider, until something calls
		// TextureButtonWaveOnOff("On").
		TextureButtonWaveOnOff ("Off");
	}

  /// <summary>
  /// Starts the charge timers without a wave click if none has happened yet. Because ClickWaveCount
  /// is raised, a later ButtonWave takes the next-wave branch instead of CallWave(10).
  /// </summary>
  public void CallFly()
  {
    if (ClickWaveCount == 0)
    {
      ClickWaveCount++;
      CallFireCreackerFly();
    }
  }

  /// <summary>
  /// Any value other than "On" switches the button off; the collider toggle is what actually stops
  /// taps.
  /// </summary>
  public void TextureButtonWaveOnOff(string type)
	{
		if (type.Equals ("On")) {
			//--------- Texture_ButtonWave---------
			buttonWave.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonNewWaveOn;
			//--------- Enable Button Wave---------
			buttonWave.GetComponent<BoxCollider> ().enabled = true;
		} else {
			//--------- Texture_ButtonWave---------
			buttonWave.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonNewWaveOff;
			//--------- Disable Button Wave---------
			buttonWave.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	private void CallBomb()
	{
		// The isBomb flag and the map check together mean the bomb timer starts at most once and
		// only on maps at or past mapUnlockFireCracker7.
		if (isBomb == false) {
			if (GameController.instan.mapIndex >= mapUnlockFireCracker7) {
				InvokeRepeating ("CountTimeBomb", 0.0f, (time100FireCreacker7 / 100.0f));
				isBomb = true;
			}
		}
	}

	private void CallFireCreackerFly()
	{
		CallBomb ();
		if (percentageFireFight == 0) {
			InvokeRepeating ("CountTimeFly", 0.0f, time100FireCreacker8 / 100.0f);
		}
	}

	//-------------button setting--------------------
	public void ButtonSetting()
	{
    //in panel shop
    if (ShopController.instan.isShopOn == true || GameController.instan.isTutoItem6 == true) {
      return;
    }

		// Settings is blocked in the shop, during the item-6 tutorial, during the map 1 tutorial,
		// after the game ends, while the pause button holds the game, and while isOffHand is
		// false.
		if(GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial) {
			return;
		}

		//state end game
		if (GameController.isEndGame || isPause == false || GameController.instan.isOffHand == false) {
			return;
		}
		if (isSetting == false) {
			isSetting = true;
		} else {
			isSetting = false;
		}

		//call sound button
		CallSoundPlaySingle (clipButton);

		// The settings source then either takes the pause or, on the second press, releases it, in
		// step with the isSetting flip above.
		GameController.instan.PauseGameToSetting ();
		//---------Pause game--------//
		PauseGame (PauseType.buttonSetting);
	}

	//auto OnOf Object
	private void AutoOnOffObject(GameObject oOnOf)
	{
		// Decides by activeInHierarchy, so an object hidden only by an inactive parent is set
		// active rather than off.
		if (oOnOf.activeInHierarchy == false) {
			oOnOf.SetActive (true);
		} else {
			oOnOf.SetActive (false);
		}
	}

	//auto OnOf Object
	private void AutoOnOffObject(GameObject oOnOf, string type)
	{
		// Only the exact string "On" activates; anything else deactivates.
		if (type == "On") {
			oOnOf.SetActive (true);
		} else {
			oOnOf.SetActive (false);
		}
	}

	//-----------Pause Game-------------
	public void PauseGame(string pauseType) {
		// Only one source owns the pause. The first caller records its type, the same type calling
		// again releases it, and any other type is ignored meanwhile. For example, with settings
		// open, a pause-button call returns here without touching the time scale.
		if (typePauseOld == null) {
			typePauseOld = pauseType;
		} else if (pauseType.Equals (typePauseOld)) {
			typePauseOld = null;
		} else {
			return;
		}

		//---------Pause game--------
		if (Time.timeScale >= 0.1f) {
      obj_BtnScreenShot.SetActive (true);
			timeOld = Time.timeScale;
			Time.timeScale = 0f;

			//Mat hieu ung am thanh
			SoundManager.instan.StopAllSoundLoop ();
		} else {
      obj_BtnScreenShot.SetActive (false);
			Time.timeScale = timeOld;
		}
	}

	//------------------button pause--------------//
	private void ButtonPause()
	{
		//in panel shop
		if (ShopController.instan.isShopOn == true) {
			return;
		}

		if (GameController.isEndGame) {
			return;
		}
		//call sound button
		CallSoundPlaySingle (clipButton);

		// In a running game this shows the paused texture, marks isPause false and restarts the
		// 8-second idle check; otherwise it restores the texture. PauseGame then decides whether
		// the pause actually changes.
		if (Time.timeScale >= 0.1f) {
			buttonPause.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonPauseOff;
			isPause = false;
			checkClickWhenPause = 0;
      // Stopping the earlier coroutine keeps only one idle check alive.
      if (checkTimePause != null) {
        StopCoroutine (checkTimePause);
      }
			checkTimePause = StartCoroutine (CheckTouchScreen ());
		} else {
			buttonPause.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonPauseOn;
			isPause = true;
		}

		//---------Pause game--------//
		PauseGame (PauseType.buttonPause);
	}

	private IEnumerator CheckTouchScreen()
	{
		// Real seconds are needed because the game clock is stopped while paused. After 8 s, the
		// ad shows only if no tap was counted and the game is still paused.
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (8));
		if (checkClickWhenPause < 1 && Time.timeScale == 0) {
			ShowFullBanner ();
		}
	}

	private void OnApplicationPause(bool isPause)
	{
		// Going to the background calls ButtonSetting in both branches, so it flips the settings
		// pause the same way Escape does, subject to ButtonSetting's guards; returning does
		// nothing.
		if (isPause == true) { // di vo hinh
			if (isSetting == false) {
				ButtonSetting ();
			} else {
				ButtonSetting ();
			}
		} else { // di ra
			
		}
	}

	public void ShowFullBanner ()
	{
		// Any exception from the ad call is caught and dropped, so it does not reach the caller.
		try {
			AdMobClass.instan.ShowFullBanner ();
		} catch {
			
		}
	}

	private void ShowLeaderBoard ()
	{
    AdMobClass.instan.RankShow();
	}




	//-------------button Faster--------------//
	private void ButtonFaster()
	{
		//in panel shop
		if (ShopController.instan.isShopOn == true) {
			return;
		}

		//state end game
		if (GameController.isEndGame || isPause == false || EnemyMoveController.instan.isTestTimeScale == false) {
			return;
		}

		//call sound button
		CallSoundPlaySingle (clipButton);

		// Speed only changes while the game runs; each press alternates 1x and 2x, and PauseGame
		// later saves whichever is current in timeOld. The guards above also block it while the
		// pause button holds the game or isTestTimeScale is false.
		if (Time.timeScale >= 0.1f) {
			//------------Texture_ButtonWave-----------//
			if (timeScaleFaster == 1.0f) {
				timeScaleFaster = 2.0f;
				buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonFaster2x;
			} else {
				timeScaleFaster = 1.0f;
				buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonFaster1x;
			}
			Time.timeScale = timeScaleFaster;
		}
	}
	// Update is called once per frame
	void Update()
	{
		// The item-6 tutorial suspends all input handling below, including the tap counter used
		// while paused.
		if (GameController.instan.isTutoItem6 == true) {
			return;
		}

		if (Time.timeScale == 0.0f && Input.GetMouseButtonDown (0)) {
			checkClickWhenPause++;
		}

    // While the shop is open, only the screenshot button under the end-game camera responds; the
    // return skips every other input.
    if (ShopController.instan.isShopOn == true)
    {
      if (Input.GetMouseButtonDown (0)) {
        Ray ray1 = cameraButtonFireCreacker.ScreenPointToRay (Input.mousePosition);
        if (Physics.Raycast (ray1, out hitBuyFireCreacker) && hitBuyFireCreacker.collider.gameObject.name == obj_BtnScreenShot.name) {
          CallSoundPlaySingle (clipButton);
          StateButtonEndGame (hitBuyFireCreacker);
          StartCoroutine (StartScreenShot ());
        }
      }
      return;
    }

		// On map 1 the tutorial blocks the remaining input until its fly step is reached.
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial && Tutorial.instan.isTutoFly == false) {
			return;
		}

		// Both branches call ButtonSetting, so Escape toggles the settings screen.
		if (Time.realtimeSinceStartup > timeNextEscape && Input.GetKey (KeyCode.Escape)) {
			timeNextEscape = Time.realtimeSinceStartup + 0.1f;
			if (isSetting == false) {
				ButtonSetting ();
			} else {
				ButtonSetting ();
			}
		}
		//Nut back play game
		if (GameController.isEndGame) {
			if (obj_BtnScreenShot.activeInHierarchy == false) {
				obj_BtnScreenShot.SetActive (true);
			}
			// Escape is not throttled here; repeated ButtonBack calls are held off by
			// LoadSceneMenu, which only loads while wellcomClose is inactive.
			if (Input.GetKey (KeyCode.Escape)) {
				ButtonBack ();
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			TutoClickVideo.instan.SetOnTutoButtonSetting ();
			try {
				// Runs the ad object's internet check before the branches below read isInternet;
				// exceptions are ignored.
				AdMobClass.instan.CheckInternet ();
			} catch {
			}



			// A hit from the buy camera wins. The end-game camera is only tried when this ray hits
			// nothing, so any collider in front of the buy camera blocks the end-game buttons. Buy
			// buttons are matched by exact object name.
			Ray ray2 = cameraButtonFireCreacker1.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray2)) {
				if (Physics.Raycast (ray2, out hitBuyFireCreacker)) {
					string nameObjectRayCast = hitBuyFireCreacker.transform.gameObject.name;
					switch (nameObjectRayCast) {
					case "Button_BuyFireCreacker1":
						BuyFireCreacker1 ();
						break;
					case "Button_BuyFireCreacker2":
						BuyFireCreacker2 ();
            break;
					case "Button_BuyFireCreacker3":
						BuyFireCreacker3 ();
            break;
					case "Button_BuyFireCreacker4":
						BuyFireCreacker4 ();
            break;
					case "Button_BuyFireCreacker5":
						BuyFireCreacker5 ();
            break;
					case "Button_BuyFireCreacker6":
						BuyFireCreacker6 ();
            break;
					case "Button_BuyFireCreacker7":
						BuyFireCreacker7 ();
            break;
					case "Button_BuyFireCreacker8":
						BuyFireCreacker8 ();
            break;
					}
				}
			} else {
				//--------------------Script Buttons End Game---------------------
				Ray ray3 = cameraButtonFireCreacker.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray3, out hitBuyFireCreacker)) {
					// Saved map choice, defaulting to 1, used by the next-map branch.
					int mapIndex = PlayerPrefs.GetInt ("Map", 1);
					string nameObjectRayCast = hitBuyFireCreacker.transform.gameObject.name;
					// Each branch compares the hit name with a name held in buttonEndGame and
					// mostly flashes the button through StateButtonEndGame.
					if (nameObjectRayCast == buttonEndGame.soundNormal) {
						if (SoundManager.instan.ControlSoundNormal ()) {
							DisplayTextSound (hitBuyFireCreacker.collider.gameObject, "Sound On");
						} else {
							DisplayTextSound (hitBuyFireCreacker.collider.gameObject, "Sound Off");
						}
						CallSoundPlaySingle (clipButton);
            StateButtonEndGame (hitBuyFireCreacker);
					} else if (nameObjectRayCast == buttonEndGame.soundTrack) {
						if (SoundManager.instan.ControlSoundTrack ()) {
							DisplayTextSound (hitBuyFireCreacker.collider.gameObject, "Music On");
						} else {
							DisplayTextSound (hitBuyFireCreacker.collider.gameObject, "Music Off");
						}
						CallSoundPlaySingle (clipButton);
            StateButtonEndGame (hitBuyFireCreacker);
					} else if (nameObjectRayCast == buttonEndGame.back) {
            ButtonBack();
            StateButtonEndGame (hitBuyFireCreacker);
					} else if (nameObjectRayCast == buttonEndGame.nextMap) {
            // Advances only when the saved map is below the highest unlocked one, then stores
            // map+1 and reloads the current scene. Map 2 with MapMax 3 becomes 3, while Map 3 with
            // MapMax 3 only flashes the button.
            if (mapIndex < PlayerPrefs.GetInt ("MapMax", 1)) {
              CallSoundPlaySingle (clipButton);
              PlayerPrefs.SetInt ("Map", mapIndex + 1);
              StartCoroutine (LoadSceneMenu ("GamePlay"));
            }
            StateButtonEndGame (hitBuyFireCreacker);
					} else if (nameObjectRayCast == buttonEndGame.restartMission) {
            CallSoundPlaySingle (clipButton);
						StartCoroutine (LoadSceneMenu ("GamePlay"));
            StateButtonEndGame (hitBuyFireCreacker);
					}
          else if (nameObjectRayCast == buttonEndGame.moreGame) {
            CallSoundPlaySingle (clipButton);
            StateButtonEndGame (hitBuyFireCreacker);
            try {
              if (AdMobClass.instan.isInternet == true) {
                OnlineManager.MoreGame();
              } else {
                Pobup.instan.DisplayPobupInternet();
              }
            } catch {
            }
          }
          else if (nameObjectRayCast == buttonEndGame.faceBook) {
            CallSoundPlaySingle (clipButton);
            StateButtonEndGame (hitBuyFireCreacker);
            try {
              // Trang thai co internet - login
              if (AdMobClass.instan.isInternet == true) {
                // When already logged in, FacebookMethod runs now; otherwise it is handed to
                // FBManager as loginCallBack before FBLogin starts.
                if (Facebook.Unity.FB.IsLoggedIn == true) {
                  FacebookMethod ();
                } else {
                  FBManager.instan.loginCallBack = FacebookMethod;
                  FBManager.instan.FBLogin();
                }

              } else {
                Pobup.instan.DisplayPobupInternet();
              }
            } catch {
            }
					}
					else if (nameObjectRayCast == buttonEndGame.shareFace) {
						CallSoundPlaySingle (clipButton);
						StateButtonEndGame (hitBuyFireCreacker);
							Application.OpenURL("https://play.google.com/store/apps/developer?id=DrabeVia");
					}
					else if (nameObjectRayCast == buttonEndGame.inviteFace) {
						CallSoundPlaySingle (clipButton);
						StateButtonEndGame (hitBuyFireCreacker);
						try {
              if (AdMobClass.instan.isInternet == true) {
                if (Facebook.Unity.FB.IsLoggedIn == true) {
                  OnInviteFriendFace ();
                } else {
                  FBManager.instan.loginCallBack = OnInviteFriendFace;
                  FBManager.instan.FBLogin();
                }
							} else {
                Pobup.instan.DisplayPobupInternet();
							}
						} catch {
              
						}
					}
					else if (nameObjectRayCast == buttonEndGame.rate) {
						CallSoundPlaySingle (clipButton);
						StateButtonEndGame (hitBuyFireCreacker);
						Debug.Log ("Rate???");
						try {
              if (AdMobClass.instan.isInternet == true) {
                Application.OpenURL ("https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Alien.war.TD");
              } else {
                Pobup.instan.DisplayPobupInternet();
              }
						} catch {
              
						}
					}
          else if (nameObjectRayCast == obj_BtnScreenShot.name) {
            CallSoundPlaySingle (clipButton);
            StateButtonEndGame (hitBuyFireCreacker);
            StartCoroutine (StartScreenShot());
          }
					else if (nameObjectRayCast == buttonEndGame.leaderBoard) {
            StateButtonEndGame (hitBuyFireCreacker);
            CallSoundPlaySingle (clipButton);
            try {
              if (AdMobClass.instan.isInternet == true) {
                ShowLeaderBoard ();
              } else {
                Pobup.instan.DisplayPobupInternet();
              }
            } catch {
            }
					}
					else if (GameController.isEndGame == false && isBuyOnce == false && nameObjectRayCast == buttonEndGame.getMoney) {
            if (AdColonyControllerB.instan.IsLoadVideoAdcolony () == true) {
              isBuyOnce = true;

              TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickGetMoney);
              MenuButtonParameter.instan.PateColorTextNormal(GameController.instan.textGetHealt);
              StateButtonEndGame (hitBuyFireCreacker);
						}
					} else if (nameObjectRayCast == buttonEndGame.ButtonShop) {
            // The shop opens only when its panel sits within 0.2 units of its off position.
            if (Vector2.Distance (ShopController.instan.getObj_Shop.transform.position, ShopController.instan.getTra_PosOff.position) < 0.2f) {
              ShopController.instan.OnOffShop (true);
            }
          }
				}
        else if(ShopController.instan.isShopOn == false && isSetting == true) {
          ButtonSetting();
        }
			}
		}
	}

  private IEnumerator StartScreenShot()
  {
    yield return UploadPNG ();
  }

  IEnumerator UploadPNG() {
    // We should only read the screen after all rendering is complete
    yield return new WaitForEndOfFrame();

    // Create a texture the size of the screen, RGB24 format
    CallSoundPlaySingle (clipTakeScreenShot);
    // The texture is sized from the current screen so the whole frame fits, and RGB24 drops alpha.
    int width = Screen.width;
    int height = Screen.height;
    Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

    // Read screen contents into the texture
    tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
    tex.Apply();

    //------------shutter------------
    obj_WhenScreenShot.SetActive(true);
    float speedA = 0.2f;
    float speedADown = -0.2f;
    SpriteRenderer sprRenderer = obj_WhenScreenShot.GetComponent<SpriteRenderer>();

    // Shutter flash: alpha starts at 0.2 and rises 0.2 per frame until it passes about 0.4, then
    // falls 0.2 per frame, ending once alpha is 0 or below, a few frames in all. Frame yields keep
    // it running while the time scale is 0.
    sprRenderer.color = new Color(1, 1, 1, 0.2f);
    do {
      sprRenderer.color = sprRenderer.color + new Color(0, 0, 0, speedA);
      if (sprRenderer.color.a > (0.6f-speedA)) {
        speedA = speedADown;
      }
      yield return null;
    } while (sprRenderer.color.a > 0f);
    obj_WhenScreenShot.SetActive(false);
    AndroidSocialGate.StartShareIntent (string.Empty, string.Empty, tex); 
    // The captured texture is destroyed once the share call returns.
    Destroy (tex);
  }

  private void OnInviteFriendFace() {
    FBManager.instan.OnInviteFriendClicked();
  }

  /// <summary>
  /// Reports the click to TutoClickVideo only when logged in, then opens the page in the app whose
  /// package is checked if it is installed, otherwise in the browser.
  /// </summary>
  private void FacebookMethod()
  {
    if (Facebook.Unity.FB.IsLoggedIn == true) {
      TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickButtonFace);
    }
    if (checkPackageAppIsPresent ("com.facebook.katana")) {
      Application.OpenURL("fb://page/000000000000000");
    } else {
      Application.OpenURL("https://www.facebook.com/DrabeViaGames");
    }
  }

  /// <summary>
  /// Reaches the PackageManager through the Java bridge and the current activity, walks the
  /// installed package list and returns true on the first matching name. Each PackageInfo proxy is
  /// disposed right after its name is read. This needs the Android Java runtime.
  /// </summary>
  private bool checkPackageAppIsPresent(string package) {
    AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
    AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");

    AndroidJavaObject installedPackagesList = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
    int size = installedPackagesList.Call<int>("size");

    for (int i = 0; i < size; i++) {
      AndroidJavaObject p = installedPackagesList.Call<AndroidJavaObject>("get", i);
      string name = p.Get<string>("packageName");
      p.Dispose();
      if (name.CompareTo(package) == 0)
      {
        // App exist
        return true;
      }
    }
    // App not exist
    return false;
  }

	/// <summary>
	/// Flashes the hit button's first child, which must carry a SpriteRenderer.
	/// </summary>
	private void StateButtonEndGame(RaycastHit hitBuyFireCreacker)
	{
		if (hitBuyFireCreacker.transform.GetChild (0) != null) {
      StartCoroutine (StateButtonSettingEndGame (hitBuyFireCreacker.transform.GetChild (0).gameObject));
		}
	}

  /// <summary>
  /// The tint lasts 0.3 real seconds, so the flash also ends while paused, and then the sprite goes
  /// to opaque white rather than back to its earlier color.
  /// </summary>
  private IEnumerator StateButtonSettingEndGame(GameObject objButton) {
    objButton.GetComponent<SpriteRenderer>().color = colorButtonEndGame;
    yield return CoroutineUtil.WaitForRealSeconds(0.3f);
    objButton.GetComponent<SpriteRenderer>().color = colorObjDefault;
  }

	//------------button back-----------------
	private void ButtonBack()
	{
    //call sound button
    CallSoundPlaySingle (clipButton);
		// The static flag tells the menu scene it was reached from gameplay. Quitting from the
		// settings screen mid-game first records the mission through Pobup, and errors there are
		// ignored.
		ButtonSceneBegin.isBackFromGamePlay = true;
		if (isSetting == true && GameController.isEndGame == false) {
			try {
        Pobup.instan.SetStarMission(Pobup.mapNotMax);
			}
			catch {
				
			}
		}
    StartCoroutine(LoadSceneMenu("Menu"));
	}

	private void DisplayTextSound(GameObject obj, string tex)
	{
		obj.GetComponent<TextMesh>().text = "" + tex;
	}

	//------------load lại scene--------------------
	private IEnumerator LoadSceneMenu(string nameScene)
	{
		// wellcomClose doubles as a guard: once active, later calls skip loading, so double taps
		// do not load twice. The 1.68 s wait uses real time because the game may be paused. "Menu"
		// loads by name; any other name reloads the current level by index, so "GamePlay" acts as
		// a restart.
		if (wellcomClose.activeInHierarchy == false) {
			wellcomClose.SetActive (true);
      yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.68f));
      if (nameScene == "Menu") {
        Application.LoadLevel("" + nameScene);
      } else {
        Application.LoadLevel(Application.loadedLevel);
      }
    }
		// The time scale goes back to 1 on every call, so the next scene does not start paused.
		Time.timeScale = 1;
		yield return null;
	}

	//-------------------Check Buy FireCreacker 1--------------------
	private void BuyFireCreacker1()
	{
		// Buy buttons 1 to 6 map to indexes 0 to 5 in CheckMoney; the buy sound plays only when a
		// cracker was spawned.
		if (CheckMoney(0) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 2--------------------
	private void BuyFireCreacker2()
	{
		// On map 1, button 2 stays locked until isOffHand turns true.
		if (GameController.instan.mapIndex == 1 && GameController.instan.isOffHand == false) {
			return;
		}

		if (CheckMoney(1) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 3--------------------
	private void BuyFireCreacker3()
	{
		if (CheckMoney(2) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 4--------------------
	private void BuyFireCreacker4()
	{
		if (CheckMoney(3) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 5--------------------

	private void BuyFireCreacker5()
	{
		if (CheckMoney(4) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 6--------------------

	private void BuyFireCreacker6()
	{
		if (CheckMoney(5) == true) {
			CallSoundPlaySingle (clipButtonBuyFireCracker);
		}
	}

	//-------------------Check Buy FireCreacker 7--------------------
	private void BuyFireCreacker7()
	{
		// Uses stored bombs instead of money. The stock is lowered by MinusBomb when the spawned
		// object calls its BombCalledFirst delegate, not here.
		if (numberFC7 > 0) {
			CreatObj (fireCreackerObjectStart [6], positionBuyFireCreacker [6].position);
		}
	}

	private void MinusBomb()
	{
		numberFC7--;
		textNumberFC7.text = "" + numberFC7;
	}

	private void CountTimeBomb()
	{
		// Charge only advances below 5 bombs. Each tick adds 1%, and at 100% one bomb is added and
		// the percent wraps; with time100FireCreacker7 = 20 that is one bomb per 20 s of game
		// time.
		if (numberFC7 < 5) {
			percentFC7++;
			percentageFireCreacker7.text = "" + percentFC7 + "%";
			if (percentFC7 >= 100) {
				numberFC7++;
				textNumberFC7.text = "" + numberFC7;
				percentFC7 = 0;
			}
		}
		if (numberFC7 > 0) {
			textureButtonBomb.color = colorObjDefault;
		} else {
			textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
		}
	}

  private void CountTimeFly()
  {
    // The label shows the value before this tick's increment. From 0, a hundred ticks reach 100
    // and the next one sets isFlight, about 30 s on map 1 at 0.3 s per tick. The timer keeps
    // running and holds at 100 until ResetPersendFly sets the charge back to 0.
    percentageFireCreacker8.text = "" + percentageFireFight + "%";
    if (percentageFireFight >= 100)
    {
      if(textureButtonFly.color == GameController.instan.colorButtonFireNotMoney)
        textureButtonFly.color = new Color (1.0f, 1.0f, 1.0f);
      isFlight = true;
      percentageFireFight = 100;
    }
    else
    {
      // After a reset the button is still white, so the first tick below 100 greys it again.
      if (textureButtonFly.color == colorObjDefault) {
        textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
      }

      percentageFireFight++;
    }
  }

  private void BuyFireCreacker8()
  {
		if (GameController.isEndGame) {
			return;
		}
		// The buy sound plays even when the cracker is not charged; the spawn only happens once
		// isFlight is set.
		CallSoundPlaySingle (clipButtonBuyFireCracker);
    if (isFlight)
    {
      CreatObj(fireCreackerObjectStart[7], positionBuyFireCreacker[7].position);
    }
  }

  /// <summary>
  /// Called through the FlyCallFirst delegate; the charge restarts from 0 while CountTimeFly keeps
  /// repeating.
  /// </summary>
  private void ResetPersendFly()
  {
    isFlight = false;
    percentageFireFight = 0;

  }

	//------------------Check Money-------------------//
	private bool CheckMoney(int fireCreackerIdex) {
		// Money is only compared with the price here, and nothing is subtracted in this method.
		// The index is the buy button number minus one.
		if (GameController.isEndGame) {
			return false;
		}

		if (GameController.instan.GetMoney() >= fireCreackerPrise[fireCreackerIdex]) {
			CreatObj(fireCreackerObjectStart[fireCreackerIdex], positionBuyFireCreacker[fireCreackerIdex].position);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Spawns under objectFireCreackerParent and wires callbacks by component. Fly crackers reset
	/// the fly charge, bombs lower the stock, and item-6 spawns report to
	/// chosItemScript.CheckMoveHand, so chosItemScript must be non-null when isItem6 is true.
	/// </summary>
	public void CreatObj(GameObject obj, Vector3 posAppear, bool isItem6 = false, ChoseItem chosItemScript = null) {
    GameObject fireCreacker = Instantiate (obj, posAppear, Quaternion.identity) as GameObject;
    fireCreacker.transform.SetParent(objectFireCreackerParent.transform);

    if (fireCreacker.GetComponent<FlyCallFirst>() != null)
    {
      fireCreacker.GetComponent<FlyCallFirst>().checkMoveObjDelegate = ResetPersendFly;
    }

    if (fireCreacker.GetComponent<BombCalledFirst>() != null)
    {
      fireCreacker.GetComponent<BombCalledFirst>().checkMoveObjDelegate = MinusBomb;
    }
	
		if (isItem6 == true && fireCreacker.GetComponent<FireCreackerCalledFirst> () != null) {
			print ("Item6");
			fireCreacker.GetComponent<FireCreackerCalledFirst> ().checkMoveObjDelegate = chosItemScript.CheckMoveHand;
		}

  }

	private void CallSoundPlaySingle(AudioClip c) {
		SoundManager.instan.PlaySingle(c);
	}
}
