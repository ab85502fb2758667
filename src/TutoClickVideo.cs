/*
 * Runs a tutorial overlay as a numbered state machine. UI events arrive as typeClickVideo values
 * through SetStateVideo, which hides every hint, asks GetStateLogicNext for the next state and
 * shows that state's hint through CallMethodState. States 2 and 6 register AddMoney or AddGcoin as
 * the AdColonyControllerB callback and request a video. AddMoney then feeds a sceenVideo event
 * back in, while AddGcoin resets the state to 7 directly. Calls into AdColonyControllerB sit
 * inside try/catch blocks, so an exception there sends control to a fallback path. isInternet, set
 * by a request started in Awake, and FB.IsLoggedIn decide when the login hint (state 13) can
 * appear.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class TutoClickVideo : MonoBehaviour {
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	static public TutoClickVideo instan;

	[SerializeField]
	private GameObject btnChildGetGcoin;

	[SerializeField]
	private GameObject tutoButtonSetting;
	[SerializeField]
	private GameObject tutoButtonGetMoney;
	[SerializeField]
	private GameObject tutoButtonShop;
	[SerializeField]
	private GameObject tutoButtonShopGcoin;
	[SerializeField]
	private GameObject tutoButtonGetGcoin;

	[SerializeField]
	private GameObject tutoButtonFace;
	/// <summary>
	/// Starts false and becomes true only after the request started in Awake completes without an
	/// error.
	/// </summary>
	private bool isInternet;


	/// <summary>
	/// Arms the settings hint: money and gcoin clicks set it, and it is cleared when
	/// SetOnTutoButtonSetting shows the hint or a menu click dismisses it.
	/// </summary>
	private bool isClickVIdeo = true;
	// = 7 là hiện Button setting
	private int state = 7;


	void Awake(){
		if (instan == null) {
			instan = this;
		}
		StartCoroutine (CheckInterNet ());
		// The settings hint starts hidden; SetOnTutoButtonSetting is the only place that shows it.
		tutoButtonSetting.SetActive (false);
	}

	void Start(){
		try{
			// Any exception here is swallowed, so the tutorial still runs when the controller call
			// fails.
			AdColonyControllerB.instan.SetTimeLoad (100f);
		}catch{
		}
	}
	private IEnumerator CheckInterNet() 
	{
		WWW www = new WWW ("http://www.google.com");
		yield return www;
		// Any error on the request leaves isInternet false; Dispose releases the request once its
		// outcome has been read.
		if (www.error != null) {
			isInternet = false;  
		} else {
			isInternet = true; 
		}
		www.Dispose ();
	}
	public void SetStateVideo(typeClickVideo type){
		// Each call first hides every hint and restores the child button. After the game ends it
		// returns here, so the hints stay hidden and state stays unchanged.
		btnChildGetGcoin.SetActive (true);
		tutoButtonGetMoney.SetActive (false);
		tutoButtonShop.SetActive (false);
		tutoButtonShopGcoin.SetActive (false);
		tutoButtonGetGcoin.SetActive (false);
		tutoButtonFace.SetActive (false);
		if (GameController.isEndGame) {
			return;
		}
		if (type == typeClickVideo.clickGetMoney) {
			// When the AdColony controller is missing, the call throws and the video is still
			// attempted through State2. From state 1 the move to state 2 shows the video.
			try {
				if (state != 1 && AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
					State2 ();
				}
			
			}catch {
				State2 ();
			}

		}
		// Re-arms the settings hint after a money or gcoin click.
		if (type == typeClickVideo.clickGetMoney || type == typeClickVideo.clickGetGcoin) {
			isClickVIdeo = true;
		}
		// A menu click while the settings hint is visible dismisses it and disarms it.
		if (tutoButtonSetting.activeInHierarchy) {
			SetTutoButtonSetting (type);
		}
		// Example: from state 7, a clickMenuButton with a loaded video and isBuyOnce false returns
		// 1, and State1 shows the get-money hint.
		state = GetStateLogicNext (type);
		CallMethodState (state);

	}

	/// <summary>
	/// Shows the hint only when it is armed and the state is 7 or 8; if the video check throws, the
	/// catch repeats the test without it.
	/// </summary>
	public void SetOnTutoButtonSetting(){
		try {
			if (isClickVIdeo && AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
				if (state == 7 || state == 8) {
					tutoButtonSetting.SetActive (true);
					isClickVIdeo = false;
				}
			}


		} catch {
			if (isClickVIdeo) {
				if (state == 7 || state == 8) {
					tutoButtonSetting.SetActive (true);
					isClickVIdeo = false;
				}
			}
		}
	}
		
	private void SetOffTutoGetGcoin(){
		tutoButtonGetGcoin.SetActive (false);
		btnChildGetGcoin.SetActive (true);
	}

	private void SetTutoButtonSetting(typeClickVideo type){
		if (type == typeClickVideo.clickMenuButton && tutoButtonSetting.activeInHierarchy) {
			tutoButtonSetting.SetActive (false);
			isClickVIdeo = false;
		}

	}
	void State1(){
		UnityEngine.Debug.Log ("State1 Hien chu y o getMoney");
		tutoButtonGetMoney.SetActive (true);
	}
	void State2(){
		UnityEngine.Debug.Log ("State2 Hien video + addMoney");
		try {
			// The reward delegate is registered before ShowAdColony is called.
			AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate (AddMoney);
			AdColonyControllerB.instan.ShowAdColony ();
		} catch {
		}

	}
	private void AddMoney(){
		// The money total is read before the reward is added, so DisplayMoneyToMoney receives both
		// the new and the previous amounts.
		int moneyRunning = GameController.instan.GetMoney ();

		GameController.instan.AddMoney (SaveItem.moneyWhenSceneVideo, false);
		StartCoroutine (GameController.instan.DisplayMoneyToMoney (GameController.instan.GetMoney (), moneyRunning, 20));
		// Feeds a sceenVideo event back into the machine; from state 2 any event leads to state 8.
		SetStateVideo (typeClickVideo.sceenVideo);
	}

	void State3(){

		UnityEngine.Debug.Log ("State3 hien Button Shop");
		tutoButtonShop.SetActive (true);
	}
	void State4(){
		UnityEngine.Debug.Log ("State3 hien Button Shop Gcoin");
		tutoButtonShopGcoin.SetActive (true);
	}
	void State5(){
		UnityEngine.Debug.Log ("State3 hien Get Gcoin");
		tutoButtonGetGcoin.SetActive (true);
		btnChildGetGcoin.SetActive (false);
	}
	void State6(){
		UnityEngine.Debug.Log ("State6 hien Video + addGoin");
		SetOffTutoGetGcoin ();
		try {
			AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate (AddGcoin);
			AdColonyControllerB.instan.ShowAdColony ();
		} catch {
		}

	}

	void State13(){
		tutoButtonFace.SetActive (true);
	}
	public void AddGcoin(){
		UnityEngine.Debug.Log ("Add Coin");
		int coinRunning = SaveItem.GetCoin ();
		SaveItem.AddCoin (SaveItem.gcoinWhenSceneVideo);
		SetOffTutoGetGcoin ();
		StartCoroutine (GameController.instan.DisplayGCoinToCoin (SaveItem.GetCoin (), coinRunning, 20, true, null));
		// Sets state 7 directly instead of going through GetStateLogicNext; state 7 has no case in
		// CallMethodState, so no hint shows.
		state = 7;
		CallMethodState (state);
		try {
			AdColonyControllerB.instan.SetTimeLoad (100000f);
		} catch {
		}
	}



	/// <summary>
	/// States 7 and 8 have no case and show nothing. 9 and 11 reuse State4, and 10 and 12 reuse
	/// State5: each pair shows the same hint but has different transitions.
	/// </summary>
	void CallMethodState(int stateIndex){
		switch (stateIndex) {
		case 1:
			State1 ();
			break;
		case 2:
			State2 ();
			break;
		case 3:
			State3 ();
			break;
		case 4:
			State4 ();
			break;
		case 5:
			State5 ();
			break;
		case 6:
			State6 ();
			break;
		case 9:
			State4 ();
			break;
		case 10:
			State5 ();
			break;
		case 11:
			State4 ();
			break;
		case 12:
			State5 ();
			break;
		case 13:
			State13 ();
			break;
		default:
			break;
		}
	}

	int GetStateLogicNext(typeClickVideo type){
		// An unknown state returns -1, which CallMethodState ignores; from -1 the default case
		// keeps returning -1.
		switch (state) {
		//  State = 1 là khi hiện  y o videoMoney
		case 1:
			if (type == typeClickVideo.clickOnShop) {
				return 9;
			} else {
				if (type == typeClickVideo.clickGetMoney) {
					return 2;
				} else {
					if (type == typeClickVideo.clickOffSetting) {
						return 7;
					}
					return 1;
				}
			}
			//  State = 2 là khi play video addMoney
		case 2:
			if (type == typeClickVideo.sceenVideo) {
				return 8;
			}
			return 8;
		//  State = 7 là khi hiện  y o Button SeTting
		case 7:
			try {
				// The isBuyOnce flag picks the branch for a menu click with a loaded video: false
				// leads to 1, the get-money hint, and true leads to 3, the get-gcoin path.
				if (type == typeClickVideo.clickMenuButton && AdColonyControllerB.instan.IsLoadVideoAdcolony () && !ButtonGame.instan.isBuyOnce) {
					return 1;
				} else {
					if (type == typeClickVideo.clickMenuButton && AdColonyControllerB.instan.IsLoadVideoAdcolony () && ButtonGame.instan.isBuyOnce) {
						return 3;
					} else {
						if (type == typeClickVideo.clickShopNow && AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
							return 11;
						} else {
							if (isInternet && !FB.IsLoggedIn) {
								// Because && binds tighter than ||, this returns 13 for a menu
								// click without a loaded video, or for a menu click once the game
								// has ended.
								if (type == typeClickVideo.clickMenuButton && !AdColonyControllerB.instan.IsLoadVideoAdcolony () || (GameController.isEndGame && type == typeClickVideo.clickMenuButton)) {
									return 13;
								}
							}
						}
					}
				}
				return 7;
			} catch {
				return 7;
			}
		// State = 9 là khi hiện  y o sceneShop
		case 9:
			if (type == typeClickVideo.clickShopGcoin) {
				return 10;
			} else {
				if (type == typeClickVideo.clickOffShop) {
					return 1;
				} else {
					return 9;
				}
			}

		//  State = 8 là khi hiện  y o Button SeTting Nhưng không có getMoney
		case 8:
			try {
				if (type == typeClickVideo.clickMenuButton && AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
					return 3;
				} else {
					if (type == typeClickVideo.clickShopNow && AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
						return 11;
					} else {
						// Unlike state 7, state 8 offers the login hint only after the game has
						// ended.
						if (isInternet && !FB.IsLoggedIn && GameController.isEndGame && type == typeClickVideo.clickMenuButton) {
							return 13;
						}
					}
				}
				return 8;
			} catch {
				return 8;
			}
		// State = 10 là khi hiện  y o ShopGcoin
		case 10:
			if (type == typeClickVideo.clickGetGcoin) {

				return 6;
			} else {
				if (type == typeClickVideo.clickOffShop) {

					return 1;
				} else {
					if (type == typeClickVideo.clickShopItem) {
						return 9;
					} else {
						return 10;
					}
				}
			}
		//  State = 3 là khi hiện  y o Setting + GetGcoin
		case 3:
			// The chain 3, 4, 5, 6 follows the settings menu, the shop, the gcoin tab and the
			// get-gcoin button; closing the shop at steps 4 or 5 falls back to 8.
			if (type == typeClickVideo.clickOnShop) {
				return 4;
			} else {
				if (type == typeClickVideo.clickOffSetting) {
					return 8;
				} else {
					return 3;
				}
			}
		// State = 6 là khi hiện  y o videoGcoin
		case 6:
			if (type == typeClickVideo.sceenVideo) {
				return 7;
			}
			// After the gcoin video any event returns to state 7.
			return 7;
		// State = 4 là khi hiện  y o sceneShop + GetGcoin
		case 4:
			if (type == typeClickVideo.clickShopGcoin) {
				return 5;
			} else {
				if (type == typeClickVideo.clickOffShop) {
					return 8;
				} else {
					return 4;
				}
			}

		// State = 5 là khi hiện  y o ShopGcoin+ GetGcoin
		case 5:
			if (type == typeClickVideo.clickGetGcoin) {
				return 6;
			} else {
				if (type == typeClickVideo.clickOffShop) {
					return 8;
				} else {
					if (type == typeClickVideo.clickShopItem) {
						return 4;
					} else {
						return 5;
					}

				}
			}

		case 11:
			// In states 11 and 12, closing the shop returns to 7, while states 9 and 10 fall back
			// to 1.
			if (type == typeClickVideo.clickOffShop) {
				return 7;
			}
			if (type == typeClickVideo.clickShopGcoin) {
				return 12;
			}
			return 11;

		case 12:
			if (type == typeClickVideo.clickOffShop) {
				return 7;
			}
			if (type == typeClickVideo.clickGetGcoin) {
				return 6;
			}
			if (type == typeClickVideo.clickShopItem) {
				return 11;
			} else {
				return 12;
			}



		case 13:
			// Leaves the login hint on a click of the Facebook button, or on any event once
			// FB.IsLoggedIn reports a login.
			if (type == typeClickVideo.clickButtonFace || FB.IsLoggedIn) {
				return 7;
			} else {
				return 13;
			}

		default:
			return -1;
			

		}

	}
}
