using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's progress kept in PlayerPrefs (highest unlocked map, stars per map) and what the
/// Facebook service answered (the player, the friends' progress).
/// </summary>
public static class GameState
{
	static List<ObjFriend> lis_ObjFriend = new List<ObjFriend>();
	static string str_UserID = string.Empty;
	static string str_UserName = string.Empty;
	static Sprite spr_User;

	/// <summary>
	/// Highest unlocked map; 1 until the first map is won.
	/// </summary>
	public static int GetMapMax()
	{
		return PlayerPrefs.GetInt("MapMax", 1);
	}

	public static void SetMapMax(int mapMax)
	{
		PlayerPrefs.SetInt("MapMax", mapMax);
	}

	/// <summary>
	/// Best number of stars won on map; 0 while the map has not been won.
	/// </summary>
	public static int GetStar(int map)
	{
		return PlayerPrefs.GetInt("NumberStar" + map, 0);
	}

	public static void SetStar(int map, int numberStar)
	{
		PlayerPrefs.SetInt("NumberStar" + map, numberStar);
	}

	/// <summary>
	/// Friends and their highest map, as the Facebook service handed them over; empty while nobody
	/// is signed in.
	/// </summary>
	public static List<ObjFriend> GetLisObjFriend()
	{
		return lis_ObjFriend;
	}

	public static void SetLisObjFriend(List<ObjFriend> lisObjFriend)
	{
		lis_ObjFriend = lisObjFriend ?? new List<ObjFriend>();
	}

	public static string GetUserID()
	{
		return str_UserID;
	}

	public static void SetUserID(string id)
	{
		str_UserID = id ?? string.Empty;
	}

	public static string GetUserName()
	{
		return str_UserName;
	}

	public static void SetUserName(string userName)
	{
		str_UserName = userName ?? string.Empty;
	}

	/// <summary>
	/// The signed-in player's picture; null while nobody is signed in.
	/// </summary>
	public static Sprite GetUserSprite()
	{
		return spr_User;
	}

	public static void SetUserSprite(Sprite sprite)
	{
		spr_User = sprite;
	}
}
