// Stand-in for the game's Facebook plug-in manager (FBManager, on top of the Facebook SDK): login
// signs in a local player, and friend invites are reported instead of opening Facebook's dialog.
using UnityEngine;
using Facebook.Unity;

public class FBManager : MonoBehaviour
{
	public static FBManager instan;

	public delegate void LoginCallBack();
	public delegate void ButtonInviteCallBack();

	/// <summary>Runs once the login has finished.</summary>
	public LoginCallBack loginCallBack;
	/// <summary>Runs once the invite dialog has been sent.</summary>
	public ButtonInviteCallBack buttonInviteCallBack;

	/// <summary>The local player the login signs in (scene data, set by play/).</summary>
	public string userId = "local-player";
	public string userName = "Player";
	public Sprite spriteUser;

	/// <summary>
	/// Kept across scene loads, as the plug-in's manager is (play/ makes one only when none is alive).
	/// </summary>
	void Awake()
	{
		if (instan == null)
		{
			instan = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// Signs in the local player: FB is logged in, GameState gets the player's id, name and picture
	/// and the friends' scores, then loginCallBack runs.
	/// </summary>
	public void FBLogin()
	{
		if (spriteUser == null)
		{
			spriteUser = new Sprite { name = "PictureUser" };
		}
		FB.IsLoggedIn = true;
		EngineHost.Report("Facebook: signed in as " + userName);
		FBLoginAndGetFriend.GetInfomationUser1();
		FBLoginAndGetFriend.GetScores();
		if (loginCallBack != null)
		{
			loginCallBack();
		}
	}

	/// <summary>Reports the invite the real dialog would send, then runs buttonInviteCallBack.</summary>
	public void OnInviteFriendClicked()
	{
		EngineHost.Report("Facebook: invite friends to play");
		if (buttonInviteCallBack != null)
		{
			buttonInviteCallBack();
		}
	}
}
