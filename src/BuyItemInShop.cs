using UnityEngine;

/// <summary>
/// One pack of the shop: numberItem of nameItem for priceGcoin coins. The coin tab's video pack
/// (it also holds an ItemGcoinInShop Goi4000) plays the rewarded video instead, whose reward is
/// TutoClickVideo.AddGcoin.
/// </summary>
public class BuyItemInShop : MonoBehaviour {
	[SerializeField]
	NameItem nameItem;
	[SerializeField]
	int numberItem;
	[SerializeField]
	int priceGcoin;
	// The item panel's button of this item, whose count is shown anew after a purchase.
	[SerializeField]
	ChoseItem choseItem;

	public void BuyItem ()
	{
		ItemGcoinInShop itemGcoin = GetComponent<ItemGcoinInShop> ();
		if (itemGcoin != null && itemGcoin.typeBuyGcoin == ItemGcoinInShop.TypeBuyGcoin.Goi4000) {
			// No video ready: nothing happens (ButtonShop also calls here when none is loaded).
			try {
				if (AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
					AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate (TutoClickVideo.instan.AddGcoin);
					AdColonyControllerB.instan.ShowAdColony ();
					TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickGetGcoin);
				}
			} catch {
			}
			return;
		}

		if (SaveItem.GetCoin () < priceGcoin) {
			return;
		}
		SaveItem.AddCoin (-priceGcoin);
		SaveItem.AddNumberItem (nameItem, numberItem);
		GameController.instan.DisplayTextGcoin ();
		DisplayTextAllItem.instan.DisplayTextItem ();
		if (choseItem != null) {
			choseItem.DisplayText ();
		}
	}
}
