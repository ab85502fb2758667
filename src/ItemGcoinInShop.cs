using UnityEngine;

/// <summary>
/// Marks a shop pack of the coin tab; ButtonShop reads typeBuyGcoin to tell the video pack.
/// </summary>
public class ItemGcoinInShop : MonoBehaviour {
	public enum TypeBuyGcoin {
		Goi4000
	}

	public TypeBuyGcoin typeBuyGcoin;
}
