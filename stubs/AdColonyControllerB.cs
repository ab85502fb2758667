// Stand-in for the game's AdColony rewarded-video plug-in class (AdColonyControllerB): the video is
// ready once the time given to SetTimeLoad has passed; showing it is reported and pays the reward
// through addDele.
using System.Collections;
using UnityEngine;

public class AdColonyControllerB : MonoBehaviour
{
	public static AdColonyControllerB instan;

	public delegate void AddDelegate();

	/// <summary>The reward, run when a video has been watched.</summary>
	public AddDelegate addDele;

	bool isLoading;
	float timeReady;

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

	/// <summary>The next video is ready seconds (real time) from now.</summary>
	public void SetTimeLoad(float seconds)
	{
		isLoading = true;
		timeReady = Time.realtimeSinceStartup + seconds;
	}

	public bool IsLoadVideoAdcolony()
	{
		return isLoading && Time.realtimeSinceStartup >= timeReady;
	}

	public bool IsLoadVideoAdcolonyForGift()
	{
		return IsLoadVideoAdcolony();
	}

	/// <summary>
	/// Shows a ready video: reported, then addDele runs; the next one is not ready until SetTimeLoad
	/// is called again. Nothing when no video is ready.
	/// </summary>
	public void ShowAdColony()
	{
		if (!IsLoadVideoAdcolony())
		{
			return;
		}
		isLoading = false;
		EngineHost.Report("Ad: rewarded video");
		StartCoroutine(Reward(addDele));
	}

	/// <summary>The reward comes once the video has played (the next frame), as the plug-in's callback does.</summary>
	IEnumerator Reward(AddDelegate reward)
	{
		yield return null;
		if (reward != null)
		{
			reward();
		}
	}
}
