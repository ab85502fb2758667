// Stand-in for the game's Facebook friends plug-in (FBLoginAndGetFriend, on top of the Facebook
// SDK's scores API): the friends' progress is whatever play/ puts in lis_Friend, handed to GameState
// as the real service's answer would be.
using System.Collections.Generic;
using Facebook.Unity;

public class FBLoginAndGetFriend
{
	public delegate void UserFriend();

	/// <summary>Runs once the friends' scores have been handed to GameState.</summary>
	public static UserFriend userFriend;

	/// <summary>
	/// The friends and their progress (score = highest map) the service answers with; play/ or tests
	/// fill it. Empty by default.
	/// </summary>
	public static List<ObjFriend> lis_Friend = new List<ObjFriend>();

	/// <summary>Hands GameState the friends' scores, then runs userFriend. Nothing while signed out.</summary>
	public static void GetScores()
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}
		GameState.SetLisObjFriend(new List<ObjFriend>(lis_Friend));
		if (userFriend != null)
		{
			userFriend();
		}
	}

	/// <summary>Hands GameState the signed-in player's id, name and picture. Nothing while signed out.</summary>
	public static void GetInfomationUser1()
	{
		if (!FB.IsLoggedIn || FBManager.instan == null)
		{
			return;
		}
		GameState.SetUserID(FBManager.instan.userId);
		GameState.SetUserName(FBManager.instan.userName);
		GameState.SetUserSprite(FBManager.instan.spriteUser);
	}
}
