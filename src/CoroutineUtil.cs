using System.Collections;
using UnityEngine;

// a static class that can hold a utility coroutine(s)
public static class CoroutineUtil
{
	// wait for realtime seconds that are independent from Time.timeScale
	public static IEnumerator WaitForRealSeconds(float time)
	{
		// Uses realtimeSinceStartup so the wait still ends while Time.timeScale is 0, as when
		// paused.
		float start = Time.realtimeSinceStartup;

		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}
