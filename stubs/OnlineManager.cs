// Stand-in for the game's online links plug-in class (OnlineManager): "more games" opens the
// developer's store page through Application.OpenURL, which the engine reports.
using UnityEngine;

public static class OnlineManager
{
	public static void MoreGame()
	{
		Application.OpenURL("https://example.com/store/more-games");
	}
}
