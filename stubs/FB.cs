// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): only the signed-in state, which
// FBManager's login stand-in sets.
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get; internal set; }

		/// <summary>Signs the local player out: nobody's id, name, picture or friends are kept.</summary>
		public static void LogOut()
		{
			IsLoggedIn = false;
			GameState.SetUserID(string.Empty);
			GameState.SetUserName(string.Empty);
			GameState.SetUserSprite(null);
			GameState.SetLisObjFriend(new System.Collections.Generic.List<ObjFriend>());
		}
	}
}
