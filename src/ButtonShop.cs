/*
 * Routes left-mouse taps each frame, either to the in-game item tray or to the open shop panel,
 * depending on ShopController.instan.isShopOn. With the shop closed, a press that hits no collider
 * under any of the three serialized cameras, followed by a release close to the same point,
 * toggles the tray through ChoseItem. With the shop open, one raycast from the button camera picks
 * an item button, one of the two tab buttons or the close button. Item buys also flash a short
 * click marker at the hit point.
 */
using UnityEngine;
using System.Collections;

public class ButtonShop : MonoBehaviour {
	#region moi
	[SerializeField]
	Camera cameraButton;
	[SerializeField]
	Camera cameraZoomMove;
	[SerializeField]
	Camera cameraBuyFirecracker;
	[SerializeField]
	ChoseItem choseItemScript;
	[SerializeField]
	GameObject obj_ButtonBuyItem;
	[SerializeField]
	GameObject obj_ButtonBuyGcoin;
	[SerializeField]
	Transform tra_Click;


	[SerializeField]
	GameObject obj_ParentButtonItem;
	[SerializeField]
	GameObject obj_ParentButtonGCoin;
	[SerializeField]
	Sprite sp_BuyItem;
	[SerializeField]
	Sprite sp_BuyGcoin;
	[SerializeField]
	SpriteRenderer spriteRendererShop;
	[SerializeField]
	AudioClip clipClicked;

	/// <summary>
	/// Shared by every raycast in Update; only the shop branch reads the collider from it.
	/// </summary>
	RaycastHit hit;
	/// <summary>
	/// Keeps the running marker coroutine so a new click can stop it first, leaving only one timer
	/// to hide the marker.
	/// </summary>
	Coroutine cor_ObjClick;

	/// <summary>
	/// World point of the last press, compared with the release point to tell a tap from a drag.
	/// </summary>
	Vector3 posMouse;
	/// <summary>
	/// Set on press and read on release, so a release only counts if its matching press was on
	/// empty space.
	/// </summary>
	bool isClickSpace;

	bool isCheckSetting;
	float timeDelayWhenOffSetting;
	void Update ()
	{
		if (!ShopController.instan.isShopOn) {
			// While settings stay open, the stamp is refreshed every frame, so the delay below
			// counts from the last frame settings was open.
			if (ButtonGame.instan.isSetting) {//mo setting: true
				isCheckSetting = true;
				timeDelayWhenOffSetting = Time.realtimeSinceStartup;
				return;
			}
			// After settings close, taps are skipped until 0.2 s have passed since the last stamp,
			// which clears the flag.
			if (isCheckSetting) {//dong setting
				if (Time.realtimeSinceStartup - timeDelayWhenOffSetting > 0.2f) {
					isCheckSetting = false;
				}
				return;
			}
			Ray rayButton = cameraButton.ScreenPointToRay (Input.mousePosition);
			Ray rayZoomMove = cameraZoomMove.ScreenPointToRay (Input.mousePosition);
			Ray rayBuyFirecracker = cameraBuyFirecracker.ScreenPointToRay (Input.mousePosition);
			if (Input.GetMouseButtonDown (0)) {
				// Any exception from the connectivity check is swallowed so the tap is still
				// handled.
				try {
					AdMobClass.instan.CheckInternet ();
				} catch {
				}
				// Empty-space taps only register while the menu button is more than 0.1 units from
				// its posMenuButtonAppear transform; otherwise the press is cleared.
				if (Vector2.Distance (MenuButtonParameter.instan.menuButton.transform.position, MenuButtonParameter.instan.posMenuButtonAppear.position) > 0.1f) {
					posMouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					// A press is empty space only when all three rays miss; the && stops at the
					// first ray that hits.
					if (!Physics.Raycast (rayButton, out hit)
					   && !Physics.Raycast (rayZoomMove, out hit)
					   && !Physics.Raycast (rayBuyFirecracker, out hit)) {
						isClickSpace = true;

					} else {
						isClickSpace = false;
					}
				} else {
					isClickSpace = false;
				}
			} else if (isClickSpace && Input.GetMouseButtonUp (0)) {
				Vector3 posMouse2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// Vector2.Distance ignores z, so only x and y matter: press at (1, 2) and release
				// at (1.05, 2) gives 0.05 and toggles, while a release at (1.2, 2) gives 0.2 and
				// is ignored.
				if (Vector2.Distance (posMouse, posMouse2) < 0.1f) {
					choseItemScript.OnOffAutoItem ();

					// On map 1 during the tutorial, once choseItemIndex reaches stepItem the
					// toggle is reported as ChoseOnItemed and the index drops to stepItem - 1, so
					// this does not fire again until the tutorial raises it.
					if (GameController.instan.mapIndex == 1 && !Tutorial.instan.isTutorialFinish) {
						if (Tutorial.instan.choseItemIndex >= Tutorial.stepItem) {
							Tutorial.instan.ClickIndex (TypeTutorial.ChoseOnItemed);
							Tutorial.instan.choseItemIndex = Tutorial.stepItem - 1;

						} 
					}
				}
			}
		} else if (Input.GetMouseButtonDown (0)) {
			try {
				AdMobClass.instan.CheckInternet ();
			} catch {
			}
			Ray rayShop = cameraButton.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (rayShop, out hit)) {
				GameObject objClickedSkin = hit.collider.gameObject;

				// Item buttons are matched by the substring "B_Item"; the three other buttons are
				// matched by exact name.
				if (objClickedSkin.name.Contains ("B_Item")) {

					// For the Goi4000 pack, a loaded AdColony video takes the early return; when
					// no video is loaded, control falls through to the same purchase steps below.
					// Only an exception from the check drops the tap.
					if (objClickedSkin.GetComponent<ItemGcoinInShop> () != null
					    && objClickedSkin.GetComponent<ItemGcoinInShop> ().typeBuyGcoin == ItemGcoinInShop.TypeBuyGcoin.Goi4000) {
						try {
							if (AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
								choseItemScript.OnItem ();

								CallSoundSingle (clipClicked);
								StateCLicked (objClickedSkin.transform.position);
								objClickedSkin.GetComponent<BuyItemInShop> ().BuyItem ();
								return;
							}

						} catch {
							return;
						}
					}
					choseItemScript.OnItem ();

					CallSoundSingle (clipClicked);
					StateCLicked (objClickedSkin.transform.position);
					objClickedSkin.GetComponent<BuyItemInShop> ().BuyItem ();
				}else if(objClickedSkin.name == "BuyItem"){
					TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopItem);

					OnItemIn ();
				}else if(objClickedSkin.name == "BuyGcoin"){
					TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopGcoin);

					BuyGoin ();
				}else if(objClickedSkin.name == "OffShop"){
					CallSoundSingle (clipClicked);

					ShopController.instan.OnOffShop (false);
				}
			}
		}
	}

	/// <summary>
	/// Switches the shop to the item tab and also slides the tray open through ChoseItem.OnItem.
	/// </summary>
	public void OnItemIn ()
	{
		CallSoundSingle (clipClicked);

		spriteRendererShop.sprite = sp_BuyItem;
		obj_ParentButtonItem.SetActive (true);
		obj_ParentButtonGCoin.SetActive (false);
		choseItemScript.OnItem ();
	}

	/// <summary>
	/// Switches the shop to the coin tab; unlike OnItemIn, it leaves the tray where it is.
	/// </summary>
	public void BuyGoin ()
	{
		obj_ParentButtonItem.SetActive (false);
		obj_ParentButtonGCoin.SetActive (true);

		CallSoundSingle (clipClicked);
		spriteRendererShop.sprite = sp_BuyGcoin;
	}

	void StateCLicked (Vector3 posClicked)
	{
		// Stopping the older coroutine keeps it from hiding a marker that was just moved to a new
		// click.
		if (cor_ObjClick != null) {
			StopCoroutine (cor_ObjClick);
		}
		tra_Click.transform.position = posClicked;
		cor_ObjClick = StartCoroutine (SetOffObjClick ());
	}

	IEnumerator SetOffObjClick ()
	{
		tra_Click.gameObject.SetActive (true);
		// Waits in real time, so the marker still hides after 0.1 s while Time.timeScale is 0.
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.1f));
		tra_Click.gameObject.SetActive (false);
	}

	void CallSoundSingle (AudioClip ac)
	{
		SoundManager.instan.PlaySingle (ac);
	}
	#endregion
}
