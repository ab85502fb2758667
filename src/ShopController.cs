using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The shop panel: slides in over the game (modal: the game's buttons check isShopOn) and back to
/// its off place.
/// </summary>
public class ShopController : MonoBehaviour {
	public static ShopController instan;

	[SerializeField]
	GameObject obj_Shop;
	[SerializeField]
	Transform tra_PosOn;
	[SerializeField]
	Transform tra_PosOff;
	[SerializeField]
	float speedMove;
	// The item buttons whose counts are shown anew when the shop closes.
	[SerializeField]
	List<ChoseItem> lis_ChoseItem = new List<ChoseItem> ();

	[HideInInspector]
	public bool isShopOn;

	Coroutine cor_OffShop;

	public GameObject getObj_Shop {
		get { return obj_Shop; }
	}

	public Transform getTra_PosOff {
		get { return tra_PosOff; }
	}

	void Awake ()
	{
		if (instan == null) {
			instan = this;
		}
	}

	public void OnOffShop (bool isOn)
	{
		if (cor_OffShop != null) {
			StopCoroutine (cor_OffShop);
			cor_OffShop = null;
		}
		if (isOn) {
			isShopOn = true;
			UiGame.instan.MoveLerpToPos (obj_Shop, tra_PosOn, speedMove);
			DisplayTextAllItem.instan.DisplayTextItem ();
			TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickOnShop);
		} else {
			UiGame.instan.MoveLerpToPos (obj_Shop, tra_PosOff, speedMove);
			foreach (ChoseItem choseItem in lis_ChoseItem) {
				choseItem.DisplayText ();
			}
			TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickOffShop);
			cor_OffShop = StartCoroutine (SetShopOff ());
		}
	}

	/// <summary>
	/// The shop counts as open until the end of the frame, so the press on "OffShop" is not also
	/// taken by the game's buttons (ButtonGame reads isShopOn later in the same frame).
	/// </summary>
	IEnumerator SetShopOff ()
	{
		yield return new WaitForEndOfFrame ();
		isShopOn = false;
		cor_OffShop = null;
	}
}
