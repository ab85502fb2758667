/*
 * Drives one tray button, whose behaviour is set by its NameItem value: itemShop opens the shop,
 * item1 to item6 spawn that item's prefab and show its count, and enableItem skips setup and
 * spawning. Saved counts come from SaveItem. A PlayerPrefs key "GiftItem" plus index holds a gift
 * state: 0 means never granted, 1 means granted and unused (gift badge shown), 2 means used. Map 1
 * instead uses two local tutorial counters for item1 and item2 and never touches saved counts.
 * Spawned items report back through checkMoveObjDelegate, and the matching callback lowers the
 * count. OnOffAutoItem, OnItem and OffItem slide obj_ParentItem between two positions.
 */
using UnityEngine;

public class ChoseItem : MonoBehaviour {
	[SerializeField]
	NameItem enu_nameItem;
	[SerializeField]
	TextMesh tex_NumberItem;
	[SerializeField]
	GameObject obj_GiftItem;
	[SerializeField]
	GameObject obj_item;
	[SerializeField]
	GameObject obj_ParentItem;
	[SerializeField]
	Transform tra_PosEnableItem;
	[SerializeField]
	Transform tra_PosOffItem;
	[SerializeField]
	float speedEnable;
	[SerializeField]
	Sprite spriteRight;
	[SerializeField]
	Sprite spriteLeft;
	[SerializeField]
	Sprite spriteLock;
	[SerializeField]
	Sprite spriteUnLock;
	[SerializeField]
	AudioClip clip_Clicked;

	/// <summary>
	/// True when the tray is at the enabled position; OnOffAutoItem resyncs it from the tray's real
	/// position before toggling.
	/// </summary>
	[HideInInspector]
	public bool isEnableItem;

	/// <summary>
	/// Map 1 tutorial stock, lowered by the Tuto callbacks and never saved, so each load of map 1
	/// starts again at 10.
	/// </summary>
	int tutoNumberItem1 = 10;
	int tutoNumberItem2 = 10;

	void Start ()
	{
		if (enu_nameItem != NameItem.enableItem) {
			SetAddGift ();

			// On map 1 only item1 and item2 stay active; the first switch already deactivates
			// every other value, itemShop included.
			if (GameController.instan.mapIndex == 1) {
				switch (enu_nameItem) {
				case NameItem.item1:
					break;
				case NameItem.item2:
					break;
				default:
					this.gameObject.SetActive (false);
					break;
				}
				switch (enu_nameItem) {
				case NameItem.itemShop:
					this.gameObject.SetActive (false);
					break;
				}
			}
			DisplayText ();
		}
	}


	/// <summary>
	/// Builds the key from GetIndex; for example item3 writes "GiftItem3". Callers only store 1
	/// (granted) or 2 (used).
	/// </summary>
	void SetGift (NameItem nItem, int a)
	{
		int index = GetIndex (nItem);
		PlayerPrefs.SetInt ("GiftItem" + index, a);
	}

	int GetGift (NameItem nItem)
	{
		int index = GetIndex (nItem);
		// PlayerPrefs.GetInt returns 0 for a missing key, so an item never granted reads state 0.
		return PlayerPrefs.GetInt ("GiftItem" + index);
	}

	/// <summary>
	/// itemShop and enableItem both map to 0 and so share the key "GiftItem0".
	/// </summary>
	int GetIndex (NameItem nI)
	{
		if (nI == NameItem.item1) {
			return 1;
		}
		if (nI == NameItem.item2) {
			return 2;
		}
		if (nI == NameItem.item3) {
			return 3;
		}
		if (nI == NameItem.item4) {
			return 4;
		}
		if (nI == NameItem.item5) {
			return 5;
		}
		if (nI == NameItem.item6) {
			return 6;
		}
		return 0;
	}

	void SetAddAuto ()
	{
		// Grants 2 items only while the state is 0, then stores 1, so running Start again on the
		// same map does not grant again.
		if (GetGift (enu_nameItem) == 0) {
			SaveItem.AddNumberItem (enu_nameItem, 2);
			SetGift (enu_nameItem, 1);
		}
	}

	void SetAddGift ()
	{
		// Gifts are granted only when GameData.xGcoin is 1, and each map grants at most one item:
		// map 2 gives item1, map 3 item2, map 5 item3, map 8 item4, map 12 item5 and map 15 item6.
		// Maps 13, 14 and all others grant nothing.
		if (GameData.xGcoin == 1) {
			switch (GameController.instan.mapIndex) {
			case 13:
				break;
			case 14:
				break;
			case 2:
				if (this.enu_nameItem == NameItem.item1) {
					SetAddAuto ();
				}
				break;
			case 3:
				if (this.enu_nameItem == NameItem.item2) {
					SetAddAuto ();
				}
				break;
			case 5:
				if (this.enu_nameItem == NameItem.item3) {
					SetAddAuto ();
				}
				break;
			case 8:
				if (this.enu_nameItem == NameItem.item4) {
					SetAddAuto ();
				}
				break;
			case 12:
				if (this.enu_nameItem == NameItem.item5) {
					SetAddAuto ();
				}
				break;
			case 15:
				if (this.enu_nameItem == NameItem.item6) {
					SetAddAuto ();
				}
				break;
			}
		}
	}

	#region Lock
	void LockThis ()
	{
		GetComponent<SpriteRenderer> ().sprite = spriteLock;
		// With the collider off, OnMouseDown and OnMouseUp stop firing for this button.
		GetComponent<BoxCollider> ().enabled = false;
	}

	void UnLockThis ()
	{
		GetComponent<SpriteRenderer> ().sprite = spriteUnLock;
		GetComponent<BoxCollider> ().enabled = true;

	}
	#endregion

	void OnMouseDown ()
	{
		// item3 and item5 act on release in OnMouseUp; every other item acts on press. itemShop
		// opens the shop without the isUseItem check.
		if (enu_nameItem != NameItem.item3 && enu_nameItem != NameItem.item5) {
			if (enu_nameItem == NameItem.itemShop) {
				CallSoundPlaySingle (clip_Clicked);

				ShopController.instan.OnOffShop (true);

				TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopNow);

			} else if (enu_nameItem != NameItem.enableItem) {
				ChoseItemItem ();
			}
		}
	}

	void OnMouseUp ()
	{
		if (enu_nameItem == NameItem.item3 || enu_nameItem == NameItem.item5) {
			if (!GameController.instan.isUseItem) {
				return;
			}
			// item3 and item5 are spent right away through CheckMoveHand, not through a spawned
			// object's callback.
			ChoseItemItem ();
			CheckMoveHand ();
		}
	}

	public void OnOffAutoItem ()
	{
		// If the tray is mid-move, neither distance check matches and the flag keeps its last
		// value.
		SetIsEnableItem ();
		CallSoundPlaySingle (clip_Clicked);

		if (!isEnableItem) {
			// On map 1 the toggle is blocked while choseItemIndex is at or below stepItem; this is
			// the same guard that OnItem and OffItem use.
			if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem) {
				return;
			}
			UiGame.instan.MoveLerpToPos (obj_ParentItem, tra_PosEnableItem, speedEnable);
			GetComponent<SpriteRenderer> ().sprite = spriteLeft;
			isEnableItem = true;
		} else {
			if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem) {
				return;
			}
			UiGame.instan.MoveLerpToPos (obj_ParentItem, tra_PosOffItem, speedEnable);
			GetComponent<SpriteRenderer> ().sprite = spriteRight;
			isEnableItem = false;
		}

	}

	void SetIsEnableItem ()
	{
		if (Vector2.Distance (obj_ParentItem.transform.position, tra_PosEnableItem.position) < 0.1f) {
			isEnableItem = true;
		} 
		if (Vector2.Distance (obj_ParentItem.transform.position, tra_PosOffItem.position) < 0.1f) {
			isEnableItem = false;
		}
	}

	/// <summary>
	/// Opens the tray like the enabled branch of OnOffAutoItem, without toggling or playing a
	/// sound.
	/// </summary>
	public void OnItem ()
	{
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem) {
			return;
		}
		UiGame.instan.MoveLerpToPos (obj_ParentItem, tra_PosEnableItem, speedEnable);
		GetComponent<SpriteRenderer> ().sprite = spriteLeft;
		isEnableItem = true;
	}

	public void OffItem ()
	{
		if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem) {
			return;
		}
		UiGame.instan.MoveLerpToPos (obj_ParentItem, tra_PosOffItem, speedEnable);
		GetComponent<SpriteRenderer> ().sprite = spriteRight;
		isEnableItem = false;
	}

	void ChoseItemItem ()
	{
		if (!GameController.instan.isUseItem) {
			return;
		}

		// During the map 1 tutorial, itemClick 1 allows only item1 and itemClick 2 allows only
		// item2. This branch spawns against the tutorial counters and always returns before the
		// saved-count path.
		if (GameController.instan.mapIndex == 1) {
			if (!Tutorial.instan.isTutorialFinish) {
				if (Tutorial.instan.itemClick == 1) {
					if (enu_nameItem != NameItem.item1) {
						return;
					}
				}
				if (Tutorial.instan.itemClick == 2) {
					if (enu_nameItem != NameItem.item2) {
						return;
					}
				}
			}
			switch (enu_nameItem) {
			case NameItem.item1:
				if (tutoNumberItem1 > 0) {
					GameObject objBom1 = Instantiate (obj_item);
					if (objBom1.GetComponent<BombCalledFirst> () != null) {
						// The callback goes to whichever of BombCalledFirst or FlyCallFirst the
						// prefab carries; the counter drops when the spawned object calls it, not
						// at spawn.
						objBom1.GetComponent<BombCalledFirst> ().checkMoveObjDelegate = CheckMoveHandTuto1;
					} else if (objBom1.GetComponent<FlyCallFirst> () != null) {
						objBom1.GetComponent<FlyCallFirst> ().checkMoveObjDelegate = CheckMoveHandTuto1;
					}
				}
				break;
			case NameItem.item2:
				if (Tutorial.instan.isTutorialFinish && tutoNumberItem2 <= 0) {
					return;
				} else if (tutoNumberItem2 > 0) {
					GameObject objBom2 = Instantiate (obj_item);
					if (objBom2.GetComponent<BombCalledFirst> () != null) {
						objBom2.GetComponent<BombCalledFirst> ().checkMoveObjDelegate = CheckMoveHandTuto2;
					} else if (objBom2.GetComponent<FlyCallFirst> ()) {
						objBom2.GetComponent<FlyCallFirst> ().checkMoveObjDelegate = CheckMoveHandTuto2;
					}
				}
				break;
			}
			return;
		}

		CallSoundPlaySingle (clip_Clicked);
		// With a saved count of 0, the tap opens the shop instead of spawning. item6 is created
		// through ButtonGame.CreatObj at (-10, -10, 0) with this button passed in; other items are
		// instantiated and get CheckMoveHand as their callback.
		if (SaveItem.GetNumberItem (enu_nameItem) > 0) {
			if (enu_nameItem == NameItem.item6) {
				ButtonGame.instan.CreatObj (obj_item, new Vector3 (-10, -10, 0), true, this);
			} else {
				GameObject objBom1 = Instantiate (obj_item);
				if (objBom1.GetComponent<BombCalledFirst> () != null) {
					objBom1.GetComponent<BombCalledFirst> ().checkMoveObjDelegate = CheckMoveHand;
				} else if (objBom1.GetComponent<FlyCallFirst> () != null) {
					objBom1.GetComponent<FlyCallFirst> ().checkMoveObjDelegate = CheckMoveHand;
				}
			}
		} else {
			ShopController.instan.OnOffShop (true);
			TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopNow);
		}
	}

	void CheckMoveHandTuto1 ()
	{
		tutoNumberItem1--;
		DisplayText ();
	}

	void CheckMoveHandTuto2 ()
	{
		tutoNumberItem2--;
		DisplayText ();
	}

	/// <summary>
	/// Spends one item and sets the gift state to 2, which hides the badge and keeps SetAddAuto
	/// from granting again. For example, after a gift the count is 2 and the state is 1; the first
	/// use leaves a count of 1 and a state of 2 with the badge off.
	/// </summary>
	public void CheckMoveHand ()
	{
		if (SaveItem.GetNumberItem (enu_nameItem) > 0) {
			SaveItem.AddNumberItem (enu_nameItem, -1);
			SetGift (enu_nameItem, 2);
			obj_GiftItem.SetActive (false);
			DisplayText ();
		}
	}

	public void DisplayText ()
	{
		// On map 1 only item1 and item2 get text, from the tutorial counters. Elsewhere a count of
		// 0 is shown as "+", and itemShop is left alone.
		if (GameController.instan.mapIndex == 1) {
			switch (enu_nameItem) {
			case NameItem.item1:
				tex_NumberItem.text = string.Empty + tutoNumberItem1;
				break;
			case NameItem.item2:
				tex_NumberItem.text = string.Empty + tutoNumberItem2;
				break;
			}
			return;
		}

		if (enu_nameItem != NameItem.itemShop) {
			if (GetGift (enu_nameItem) == 1) {
				obj_GiftItem.SetActive (true);
			} else {
				obj_GiftItem.SetActive (false);
			}
			int numberItem = SaveItem.GetNumberItem (enu_nameItem);
			if (numberItem > 0) {
				tex_NumberItem.text = string.Empty + numberItem;
			} else {
				tex_NumberItem.text = "+";
			}
		}
	}

	void CallSoundPlaySingle (AudioClip c)
	{
		SoundManager.instan.PlaySingle (c);
	}
}
