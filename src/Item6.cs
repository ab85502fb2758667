/*
 * A firecracker with a single charged shot built on ParentFireCreacker. While an enemy is present,
 * isFire is set and the shot is ready, it shows the fire indicator. The first time ever, it pauses
 * the game and shows a hand hint, recorded in PlayerPrefs "FirstItem6". Firing launches the next
 * cartridge from the pool toward the target with damage 99999. It then recharges from 0 to 100%
 * through InvokeRepeating, after which the cartridge is reparented and the pool index advances
 * round-robin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item6 : ParentFireCreacker {
	[SerializeField]
	GameObject obj_fired;
	[SerializeField]
	float speedMoveCartrigde;
	[SerializeField]
	TextMesh tex_Fired;
	[SerializeField]
	Sprite spriteFire;
	[SerializeField]
	Sprite spriteNormal;
	[SerializeField]
	List<GameObject> lis_CartrigdeItem6 = new List<GameObject> ();
	[SerializeField]
	GameObject obj_HandItem6;

	/// <summary>
	/// Total recharge time in seconds, split into 100 steps of 0.068 s.
	/// </summary>
	float timeFired = 6.8f;
	/// <summary>
	/// Recharge percent; 100 means charged.
	/// </summary>
	int persend = 100;
	/// <summary>
	/// Ready flag, cleared on firing and set again in fired.
	/// </summary>
	bool isFired6 = true;
	/// <summary>
	/// Pool slot used by the next shot.
	/// </summary>
	int cartrigdeIndex;

	bool isChooseItem6;

	protected override void Start ()
	{
		base.Start ();

	}

	protected void Update ()
	{
		ChooseFeature ();
		CommonFireCreacker ();
		FireStraight1 ();
		FiredItem6 (persend);
	}


	protected override void ChooseItem6 ()
	{
		// The guard makes the base ChooseItem6 and the hint coroutine run once per instance.
		if (!isChooseItem6) {
			isChooseItem6 = true;
			base.ChooseItem6 ();
			StartCoroutine (SetPosTutoItem6 ());
		}
	}

	IEnumerator SetPosTutoItem6 ()
	{
		// Waits in real time, since the hint is only moved while the game is paused (timeScale at
		// or below 0.1).
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.48f));
		if (obj_HandItem6.activeInHierarchy && Time.timeScale <= 0.1f) {
			obj_HandItem6.transform.position = GameObject.Find ("posHellfire").transform.position;
		}
	}

	protected override void WhenClickFireItem6 ()
	{
		base.WhenClickFireItem6 ();
		// A shot taken while the hint is up hides it, stores FirstItem6 = 1 so the hint never
		// returns, and calls PauseGame with the same "PauseItem6" key.
		if (isFire && isFired6) {
			if (obj_HandItem6.activeInHierarchy && Time.timeScale <= 0.1f) {
				obj_HandItem6.SetActive (false);
				GameController.instan.isTutoItem6 = false;
				PlayerPrefs.SetInt ("FirstItem6", 1);
				ButtonGame.instan.PauseGame ("PauseItem6");
			}
			// The cartridge starts at this object with the rotation of fireCreackerRotat[4].
			CartrigdeFly cartrigdeShoot = lis_CartrigdeItem6 [cartrigdeIndex].GetComponent<CartrigdeFly> ();
			cartrigdeShoot.gameObject.transform.position = this.gameObject.transform.position;
			cartrigdeShoot.gameObject.transform.rotation = fireCreackerRotat [4].transform.rotation;
			cartrigdeShoot.speedMove = speedMoveCartrigde;
			// The position is copied, so the shot keeps flying to where the target was when fired.
			cartrigdeShoot.posTarget = targetToFire.transform.position;
			cartrigdeShoot.damage = 99999;
			lis_CartrigdeItem6 [cartrigdeIndex].SetActive (true);
			// Unparented so it moves on its own; fired puts it back under this object once
			// recharge ends.
			lis_CartrigdeItem6 [cartrigdeIndex].transform.SetParent (null);

			StartCoroutine (fireChangSprite ());


			isFired6 = false;
			persend = 0;
			// Each call adds 1%, so 100 calls reach 100% and the next call finishes: 101 × 0.068 ≈
			// 6.87 s.
			InvokeRepeating ("DisplayPersend", timeFired / 100f, timeFired / 100f);
			obj_fired.SetActive (false);
		}
	}

	IEnumerator fireChangSprite ()
	{
		// The sprite swap uses levelIndex, while the cartridge rotation above uses index 4.
		fireCreackerRotat [levelIndex].GetComponent<SpriteRenderer> ().sprite = spriteFire;
		yield return new WaitForSeconds (0.68f);
		fireCreackerRotat [levelIndex].GetComponent<SpriteRenderer> ().sprite = spriteNormal;

	}

	/// <summary>
	/// HellFire and HellFireStart are overridden with empty bodies, so this firecracker does
	/// nothing on them.
	/// </summary>
	public override void HellFire ()
	{

	}

	protected override void HellFireStart ()
	{
	}

	protected override void  FiredItem6 (int perLoad)
	{
		base.FiredItem6 (perLoad);
	}

	void DisplayPersend ()
	{
		if (persend < 100) {
			persend++;
			tex_Fired.text = string.Empty + persend + "%";
		} else {
			CancelInvoke ("DisplayPersend");
			tex_Fired.text = string.Empty;
			persend = 100;
			fired ();
		}
	}



	/// <summary>
	/// The pool index wraps around; with 3 cartridges the slots go 0, 1, 2, 0.
	/// </summary>
	void fired ()
	{

		isFired6 = true;

		lis_CartrigdeItem6 [cartrigdeIndex].transform.SetParent (this.gameObject.transform);
		cartrigdeIndex++;
		if (cartrigdeIndex > lis_CartrigdeItem6.Count - 1) {
			cartrigdeIndex = 0;
		}
	}

	protected void FireStraight1 ()
	{
		// With no enemy, only the indicator is hidden and no tutorial check runs.
		if (!CheckEnemy ()) {
			obj_fired.SetActive (false);
			return;
		}
		if (isFire && isFired6) {
			obj_fired.SetActive (true);
			// The hint only triggers while FirstItem6 is unset and the game runs at timeScale 0.5
			// or above, so it does not fire again while already paused.
			if (PlayerPrefs.GetInt ("FirstItem6", 0) == 0 && Time.timeScale >= 0.5f) {
				StopParameterUpdateTutorial ();
				obj_HandItem6.SetActive (true);
				ButtonGame.instan.PauseGame ("PauseItem6");
				GameController.instan.isTutoItem6 = true;
			}
		} else if (!isFire) {
			obj_fired.SetActive (false);
		}
	}

	/// <summary>
	/// Plays clipFire, which is inherited from ParentFireCreacker.
	/// </summary>
	protected void CallSoundFire ()
	{
		SoundManager.instan.PlaySingle (clipFire);
	}
}
