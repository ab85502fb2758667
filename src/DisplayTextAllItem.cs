/*
 * Writes the saved counts of item1 through item6 into six TextMesh labels, and exposes the first
 * instance to start as a static handle.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayTextAllItem : MonoBehaviour {
	public static DisplayTextAllItem instan;
	public List<TextMesh> lis_TextItem = new List<TextMesh> ();



	void Start ()
	{
		// Only the first instance to run Start claims instan; later ones leave it unchanged.
		if (instan == null) {
			instan = this;
		}
	}

	/// <summary>
	/// The list needs at least six entries, with index 0 for item1 through index 5 for item6.
	/// </summary>
	public void DisplayTextItem ()
	{
		lis_TextItem [0].text = string.Empty + SaveItem.GetNumberItem (NameItem.item1);
		lis_TextItem [1].text = string.Empty + SaveItem.GetNumberItem (NameItem.item2);
		lis_TextItem [2].text = string.Empty + SaveItem.GetNumberItem (NameItem.item3);
		lis_TextItem [3].text = string.Empty + SaveItem.GetNumberItem (NameItem.item4);
		lis_TextItem [4].text = string.Empty + SaveItem.GetNumberItem (NameItem.item5);
		lis_TextItem [5].text = string.Empty + SaveItem.GetNumberItem (NameItem.item6);
	}
}
