using UnityEngine;

/// <summary>
/// Coins and item stock, kept in PlayerPrefs; and what a rewarded video gives.
/// </summary>
public static class SaveItem
{
	/// <summary>
	/// Money a rewarded video gives during a level.
	/// </summary>
	public static int moneyWhenSceneVideo = 200;
	/// <summary>
	/// Coins a rewarded video gives in the shop.
	/// </summary>
	public static int gcoinWhenSceneVideo = 400;

	static readonly string str_idCoin = "GCoin";
	static readonly string str_idNumberItem = "NumberItem";

	public static int GetCoin()
	{
		return PlayerPrefs.GetInt(str_idCoin, 0);
	}

	/// <summary>
	/// Adds number coins; a negative number spends them.
	/// </summary>
	public static void AddCoin(int number)
	{
		PlayerPrefs.SetInt(str_idCoin, GetCoin() + number);
	}

	public static int GetNumberItem(NameItem nameItem)
	{
		return PlayerPrefs.GetInt(str_idNumberItem + nameItem, 0);
	}

	/// <summary>
	/// Adds number items of nameItem; a negative number uses them.
	/// </summary>
	public static void AddNumberItem(NameItem nameItem, int number)
	{
		PlayerPrefs.SetInt(str_idNumberItem + nameItem, GetNumberItem(nameItem) + number);
	}
}
