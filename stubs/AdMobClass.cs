// Stand-in for the game's AdMob / Google Play Games plug-in class (AdMobClass): interstitial ads and
// the leaderboard are reported instead of shown; the internet check reads the engine's online switch.
using UnityEngine;

public class AdMobClass : MonoBehaviour
{
	public static AdMobClass instan;

	public bool isInternet;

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
		CheckInternet();
	}

	public void CheckInternet()
	{
		isInternet = Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowFullBanner()
	{
		EngineHost.Report("Ad: interstitial");
	}

	/// <summary>Submits the highest unlocked map to the leaderboard.</summary>
	public void RankSubmit()
	{
		EngineHost.Report("Leaderboard: submit map " + GameState.GetMapMax());
	}

	public void RankShow()
	{
		EngineHost.Report("Leaderboard: show");
	}
}
