// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): only the signed-in state, which
// FBManager's login stand-in sets.
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get; internal set; }
	}
}
