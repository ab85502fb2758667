/*
 * A delayed bomb: it shrinks its picture, waits one second, plays a sound, then widens a damage
 * circle in steps, hitting enemies on layerEnemy at each step before it deactivates.
 */
using UnityEngine;
using System.Collections;

public class Item2 : MonoBehaviour {
	[SerializeField]
	float damage;
	[SerializeField]
	float radiusMax;
	[SerializeField]
	float disStep;
	[SerializeField]
	float timeWaitStep;
	[SerializeField]
	float minusScale;
	[SerializeField]
	LayerMask layerEnemy;

	[SerializeField]
	GameObject objEfx;

	[SerializeField]
	GameObject pictureBom;

	[SerializeField]
	AudioClip clipBombEfx;

	Collider2D[] lisEnemy;

	void Start ()
	{
		
		// Unparenting keeps the effect in the scene after this object is deactivated; it is hidden
		// through the invoke scheduled 15 s later.
		objEfx.transform.SetParent (null);
		StartCoroutine (ActionBomb ());
	}

	IEnumerator ActionBomb ()
	{
		pictureBom.transform.localScale -= new Vector3 (minusScale, minusScale, 0);

		yield return new WaitForSeconds (1f);
		SoundManager.instan.PlaySingle (clipBombEfx);
		float radius = 0.1f;
		objEfx.SetActive (true);
		// The loop runs at least once, and an enemy still in range is hit again at every step. For
		// example, with radiusMax 1 and disStep 0.3, passes run at radius 0.1, 0.4 and 0.7, then
		// 1.0 ends the loop.
		do {
				lisEnemy = Physics2D.OverlapCircleAll (transform.position, radius, layerEnemy);
				foreach (Collider2D cc in lisEnemy) {
						if (cc.gameObject) {
							cc.gameObject.GetComponent<Enemy> ().LossHeartEnemy (damage);
						}
				}
				yield return new WaitForSeconds (timeWaitStep);
				radius += disStep;
		} while (radius < radiusMax);

		Invoke ("SetActiveObjEfx", 15f);
		gameObject.SetActive (false);
	}

	void SetActiveObjEfx ()
	{
		objEfx.SetActive (false);
	}

	void SetOff ()
	{
		gameObject.SetActive (false);
	}
}
