using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Small UI motions shared by the scene: a springy pop of a label and an eased slide of a panel.
/// Both run on real time, so they still play while the game is paused (timeScale 0).
/// </summary>
public class UiGame : MonoBehaviour {
	public static UiGame instan;

	// One running move and one running spring per object; a newer call replaces the older.
	Dictionary<GameObject, Coroutine> dic_MoveObj = new Dictionary<GameObject, Coroutine> ();
	Dictionary<GameObject, Coroutine> dic_SpringyObj = new Dictionary<GameObject, Coroutine> ();
	// The scale an object had before its first spring, so a spring started during another one
	// still comes back to the true scale.
	Dictionary<GameObject, Vector3> dic_ScaleDefault = new Dictionary<GameObject, Vector3> ();

	void Awake ()
	{
		if (instan == null) {
			instan = this;
		}
	}

	/// <summary>
	/// Springs obj to scale (x, y; z is kept) in the first half of time, then back in the second half.
	/// </summary>
	public void SpringyObj (GameObject obj, Vector3 scale, float time)
	{
		if (obj == null) {
			return;
		}
		Coroutine cor;
		if (dic_SpringyObj.TryGetValue (obj, out cor) && cor != null) {
			StopCoroutine (cor);
		}
		Vector3 scaleDefault;
		if (!dic_ScaleDefault.TryGetValue (obj, out scaleDefault)) {
			scaleDefault = obj.transform.localScale;
			dic_ScaleDefault [obj] = scaleDefault;
		}
		obj.transform.localScale = scaleDefault;
		dic_SpringyObj [obj] = StartCoroutine (Springy (obj, new Vector3 (scale.x, scale.y, scaleDefault.z), time, scaleDefault));
	}

	IEnumerator Springy (GameObject obj, Vector3 scaleTo, float time, Vector3 scaleDefault)
	{
		float half = time / 2f;
		float t = 0;
		while (t < time && half > 0) {
			yield return null;
			if (obj == null) {
				yield break;
			}
			t += Time.unscaledDeltaTime;
			float k = t < half ? t / half : (time - t) / half;
			obj.transform.localScale = Vector3.Lerp (scaleDefault, scaleTo, Mathf.Clamp01 (k));
		}
		if (obj != null) {
			obj.transform.localScale = scaleDefault;
		}
		dic_SpringyObj.Remove (obj);
	}

	/// <summary>
	/// Eases obj towards target: each second covers about speed times the remaining way (faster at
	/// first, slower near the end), and it lands exactly on the target.
	/// </summary>
	public void MoveLerpToPos (GameObject obj, Transform target, float speed)
	{
		if (obj == null || target == null) {
			return;
		}
		Coroutine cor;
		if (dic_MoveObj.TryGetValue (obj, out cor) && cor != null) {
			StopCoroutine (cor);
		}
		dic_MoveObj [obj] = StartCoroutine (MoveLerp (obj, target, speed));
	}

	IEnumerator MoveLerp (GameObject obj, Transform target, float speed)
	{
		while (obj != null && target != null) {
			Vector3 posTarget = new Vector3 (target.position.x, target.position.y, obj.transform.position.z);
			if (Vector3.Distance (obj.transform.position, posTarget) < 0.01f) {
				obj.transform.position = posTarget;
				break;
			}
			obj.transform.position = Vector3.Lerp (obj.transform.position, posTarget, Mathf.Clamp01 (speed * Time.unscaledDeltaTime));
			yield return null;
		}
		dic_MoveObj.Remove (obj);
	}
}
