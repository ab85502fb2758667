using UnityEngine;
using System.Collections;

/// <summary>
/// A placed gun: finds the enemies in its range, picks one by its target mode, turns the current
/// level's gun to it and shoots at the level's rate and damage. A tap on the gun opens the gun menu
/// (MenuButtonParameter); while the gun is chosen, taps on the menu's texts upgrade, sell, change
/// the target mode or start the hellfire. The normal, laze, rocket and light guns are this class
/// with their own fields; the burning and slowing guns derive from it, and so does Item6.
/// </summary>
public class ParentFireCreacker : MonoBehaviour {

	#region Fire
	/// <summary>
	/// One gun picture per level (0..4); only fireCreackerRotat[levelIndex] is active and turned to
	/// the target.
	/// </summary>
	[SerializeField]
	protected GameObject[] fireCreackerRotat = new GameObject[0];
	[SerializeField]
	protected AudioClip clipFire;
	[SerializeField]
	protected float radiusFire = 1.8f;
	[SerializeField]
	protected LayerMask layerEnemy = 1 << (int)LayerIndex.Enemy;
	[SerializeField]
	protected float[] damageEachLevel = new float[0];
	[SerializeField]
	protected float[] timeDelayFireEachLevel = new float[0];
	[SerializeField]
	protected TypeCatrigdeEffect typeCatrigde;
	[SerializeField]
	protected float speedRotation = 12f;
	/// <summary>
	/// "" plays clipFire once per shot; "Laze", "Slow", "BurnFire" or "Light" plays it as that
	/// loop of SoundManager while the gun is firing.
	/// </summary>
	[SerializeField]
	private string typeSoundLoop = "";
	#endregion

	#region Menu
	[SerializeField]
	private string nameFireCreacker;
	[SerializeField]
	private int priseBuy;
	/// <summary>
	/// Price of going from level i to level i + 1 (i = 0..3).
	/// </summary>
	[SerializeField]
	private int[] priseUpLevel = new int[0];
	[SerializeField]
	private float partSell = 0.7f;
	[SerializeField]
	private float timeUpgrate = 0.5f;
	#endregion

	#region Hellfire
	[SerializeField]
	protected string textHellfire = "Hellfire";
	[SerializeField]
	private float multilDamageHellfire = 2f;
	[SerializeField]
	private float timeHellfire = 10f;
	/// <summary>
	/// Percent of hellfire charge each shot adds, up to 100.
	/// </summary>
	[SerializeField]
	private float persendHellFireEachFire = 2f;
	#endregion

	[HideInInspector]
	public int levelIndex;
	[HideInInspector]
	public bool isHellFiring;

	protected bool isFire;
	protected GameObject targetToFire;
	protected string typeTarget = "TargetNearest";
	protected bool isUpgrate;
	protected float persendHellFire;
	protected int idFireCreacker;

	private float timeCountFire;
	private float timeHellFiring;
	private bool isFireOld;
	private int moneySpent;
	private bool isMouseDown;
	private Vector3 posMouseDown;

	/// <summary>
	/// The gun whose menu is open; null when the menu is closed.
	/// </summary>
	static ParentFireCreacker fireCreackerChose;
	static int numberIdFireCreacker;

	const int levelMax = 4;
	const string nameTextSell = "TextPriseSell";

	protected virtual void Start ()
	{
		// ButtonGame only checks the price when the gun is picked up; it is paid once placed.
		if (priseBuy > 0) {
			GameController.instan.AddMoney (-priseBuy);
		}
		GameController.numberFireCreacker++;
		numberIdFireCreacker++;
		idFireCreacker = numberIdFireCreacker;
		moneySpent = priseBuy;
		// The first shot goes as soon as an enemy comes in range.
		timeCountFire = 1000f;
		ShowLevel ();
	}

	protected void Update ()
	{
		ChooseFeature ();
		CommonFireCreacker ();
		FireToTarget ();
	}

	#region Fire
	/// <summary>
	/// Enemies in range (tag "Enemy", still alive); targetToFire becomes the one the mode picks:
	/// nearest, weakest (least heart) or strongest (most heart). False when there is none.
	/// </summary>
	protected bool CheckEnemy ()
	{
		Collider2D[] lisEnemy = Physics2D.OverlapCircleAll (transform.position, radiusFire, layerEnemy);
		GameObject target = null;
		float valueTarget = 0;
		foreach (Collider2D cc in lisEnemy) {
			if (cc == null || cc.gameObject.tag != "Enemy") {
				continue;
			}
			Enemy enemy = cc.gameObject.GetComponent<Enemy> ();
			if (enemy == null || enemy.heart <= 0) {
				continue;
			}
			// Smaller is better for every mode.
			float value;
			switch (typeTarget) {
			case "TargetWeak":
				value = enemy.heart;
				break;
			case "TargetStrong":
				value = -enemy.heart;
				break;
			default:
				value = Vector2.Distance (transform.position, cc.gameObject.transform.position);
				break;
			}
			if (target == null || value < valueTarget) {
				target = cc.gameObject;
				valueTarget = value;
			}
		}
		targetToFire = target;
		return target != null;
	}

	/// <summary>
	/// Per-frame work every gun shares: the target, the turn of the current level's gun, the fire
	/// cooldown and the hellfire time.
	/// </summary>
	protected void CommonFireCreacker ()
	{
		isFire = CheckEnemy () && !isUpgrate;

		if (targetToFire != null && levelIndex < fireCreackerRotat.Length) {
			Vector3 dir = targetToFire.transform.position - transform.position;
			float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 90f;
			Transform rotat = fireCreackerRotat [levelIndex].transform;
			rotat.rotation = Quaternion.Slerp (rotat.rotation, Quaternion.Euler (0, 0, angle), Time.deltaTime * speedRotation);
		}

		if (timeCountFire < 1000f) {
			timeCountFire += Time.deltaTime;
		}

		if (isHellFiring) {
			timeHellFiring += Time.deltaTime;
			if (timeHellFiring >= timeHellfire) {
				isHellFiring = false;
				timeHellFiring = 0;
			}
		}
	}

	/// <summary>
	/// Shoots at the level's rate while there is a target; each shot charges the hellfire.
	/// </summary>
	protected virtual void FireToTarget ()
	{
		if (isFire != isFireOld) {
			isFireOld = isFire;
			OnOffFire (isFire);
		}
		if (isFire && timeCountFire >= TimeDelayFire ()) {
			timeCountFire = 0;
			Shoot (targetToFire.GetComponent<Enemy> ());
			if (!isHellFiring) {
				persendHellFire = Mathf.Min (100f, persendHellFire + persendHellFireEachFire);
			}
		}
	}

	protected virtual void Shoot (Enemy enemy)
	{
		enemy.LossHeartEnemy (GetDamage ());
		enemy.EffectWhenCatrigded ((int)typeCatrigde);
		if (typeSoundLoop == "") {
			SoundManager.instan.PlaySingle (clipFire);
		}
	}

	/// <summary>
	/// Called when the gun starts and stops firing: the loop sound of laze, slow, burning and light
	/// guns.
	/// </summary>
	protected virtual void OnOffFire (bool isOn)
	{
		switch (typeSoundLoop) {
		case "Laze":
			if (isOn) {
				SoundManager.instan.PlayLazeLoop (clipFire, idFireCreacker);
			} else {
				SoundManager.instan.StopLazeLoop (clipFire, idFireCreacker);
			}
			break;
		case "Slow":
			if (isOn) {
				SoundManager.instan.PlaySlowLoop (clipFire, idFireCreacker);
			} else {
				SoundManager.instan.StopSlowLoop (clipFire, idFireCreacker);
			}
			break;
		case "BurnFire":
			if (isOn) {
				SoundManager.instan.PlayBurnFireLoop (clipFire, idFireCreacker);
			} else {
				SoundManager.instan.StopBurnFireLoop (clipFire, idFireCreacker);
			}
			break;
		case "Light":
			if (isOn) {
				SoundManager.instan.PlayLightLoop (clipFire, idFireCreacker);
			} else {
				SoundManager.instan.StopLightLoop (clipFire, idFireCreacker);
			}
			break;
		}
	}

	protected float GetDamage ()
	{
		float damage = DamageLevel (levelIndex);
		if (isHellFiring) {
			damage *= multilDamageHellfire;
		}
		return damage;
	}

	float DamageLevel (int level)
	{
		if (damageEachLevel.Length == 0) {
			return 0;
		}
		return damageEachLevel [Mathf.Min (level, damageEachLevel.Length - 1)];
	}

	float TimeDelayFire ()
	{
		if (timeDelayFireEachLevel.Length == 0) {
			return 1f;
		}
		return timeDelayFireEachLevel [Mathf.Min (levelIndex, timeDelayFireEachLevel.Length - 1)];
	}

	/// <summary>
	/// Only the current level's gun is shown; it keeps the direction of the one before.
	/// </summary>
	protected virtual void ShowLevel ()
	{
		if (levelIndex >= fireCreackerRotat.Length) {
			return;
		}
		Quaternion rotation = fireCreackerRotat [levelIndex].transform.rotation;
		for (int i = 0; i < fireCreackerRotat.Length; i++) {
			if (fireCreackerRotat [i].activeSelf) {
				rotation = fireCreackerRotat [i].transform.rotation;
			}
			fireCreackerRotat [i].SetActive (false);
		}
		fireCreackerRotat [levelIndex].SetActive (true);
		fireCreackerRotat [levelIndex].transform.rotation = rotation;
	}
	#endregion

	#region Menu
	/// <summary>
	/// Reads taps (pointer down and up at the same place): a tap on this gun through the map camera
	/// opens the gun menu; while this gun is chosen, a tap on the menu's texts through the button
	/// camera acts on it, and a tap elsewhere closes the menu. The open menu is refreshed each
	/// frame.
	/// </summary>
	protected void ChooseFeature ()
	{
		MenuButtonParameter menu = MenuButtonParameter.instan;
		if (GameController.isEndGame) {
			isMouseDown = false;
			if (fireCreackerChose == this) {
				fireCreackerChose = null;
				menu.OnOffMenuButton (0);
			}
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			isMouseDown = true;
			posMouseDown = Input.mousePosition;
		} else if (Input.GetMouseButtonUp (0) && isMouseDown) {
			isMouseDown = false;
			// A drag (camera move, gun placing) is not a tap.
			if (Vector3.Distance (posMouseDown, Input.mousePosition) < 10f && !ShopController.instan.isShopOn) {
				ClickFireCreacker (menu);
			}
		}

		if (fireCreackerChose == this) {
			DisplayParameter ();
		}
	}

	void ClickFireCreacker (MenuButtonParameter menu)
	{
		GameObject objButton = ObjectUnderMouse (menu.cameraButton);
		if (objButton != null) {
			if (fireCreackerChose == this) {
				if (IsInMenu (objButton.transform, menu)) {
					ClickMenuButton (objButton, menu);
				} else {
					// Another button (item panel, shop): the menu gives way.
					CloseMenu (menu);
				}
			}
			return;
		}

		GameObject objMap = ObjectUnderMouse (menu.cameraZoomMove);
		if (objMap == gameObject) {
			if (GameObject.FindWithTag ("ToBuy") == null && !ButtonGame.instan.isSetting) {
				ChooseThis ();
			}
		} else if (fireCreackerChose == this) {
			// A tap on another gun lets that gun take the menu; anywhere else closes it.
			if (objMap == null || objMap.GetComponent<ParentFireCreacker> () == null) {
				CloseMenu (menu);
			}
		}
	}

	void ChooseThis ()
	{
		fireCreackerChose = this;
		if (GameController.instan.isTutoItem6) {
			ChooseItem6 ();
		}
		TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickMenuButton);
		DisplayParameter ();
	}

	void CloseMenu (MenuButtonParameter menu)
	{
		fireCreackerChose = null;
		menu.OnOffMenuButton (0);
	}

	void ClickMenuButton (GameObject objButton, MenuButtonParameter menu)
	{
		if (objButton == menu.textUpgrade.gameObject) {
			UpgrateFireCreacker ();
		} else if (objButton.name == nameTextSell) {
			SellFireCreacker (menu);
			return;
		} else if (objButton == menu.textHellFire.gameObject) {
			WhenClickFireItem6 ();
			HellFire ();
		} else if (objButton == menu.textTargetNearest.gameObject) {
			ChangeTarget ("TargetNearest", SoundManager.instan.clipButtonTargetNearest);
		} else if (objButton == menu.textTargetStrongest.gameObject) {
			ChangeTarget ("TargetStrong", SoundManager.instan.clipButtonTargetStrongest);
		} else if (objButton == menu.textTargetWeak.gameObject) {
			ChangeTarget ("TargetWeak", SoundManager.instan.clipButtonTargetWeakest);
		}
		if (fireCreackerChose == this) {
			DisplayParameter ();
		}
	}

	void DisplayParameter ()
	{
		int priseUp = levelIndex < levelMax && levelIndex < priseUpLevel.Length ? priseUpLevel [levelIndex] : 0;
		float damageUp = DamageLevel (levelIndex < levelMax ? levelIndex + 1 : levelIndex);
		MenuButtonParameter.instan.ParameterFireCracker (nameFireCreacker, typeTarget, GetPriseSell (), priseUp,
			isUpgrate, (int)persendHellFire, isHellFiring, levelIndex, GetDamage (), damageUp,
			multilDamageHellfire, timeHellFiring * 10f / timeHellfire, textHellfire);
	}

	int GetPriseSell ()
	{
		return (int)(moneySpent * partSell);
	}

	void UpgrateFireCreacker ()
	{
		if (levelIndex >= levelMax || levelIndex >= priseUpLevel.Length || isUpgrate || isHellFiring) {
			return;
		}
		int prise = priseUpLevel [levelIndex];
		if (GameController.instan.GetMoney () < prise) {
			return;
		}
		GameController.instan.AddMoney (-prise);
		moneySpent += prise;
		StartCoroutine (UpLevel ());
	}

	/// <summary>
	/// The gun stops firing while it is upgraded, then shows its next level.
	/// </summary>
	IEnumerator UpLevel ()
	{
		isUpgrate = true;
		SoundManager.instan.PlaySingle (SoundManager.instan.clipUpLevel);
		yield return new WaitForSeconds (timeUpgrate);
		levelIndex++;
		ShowLevel ();
		SoundManager.instan.PlaySingle (SoundManager.instan.clipUpComplete);
		isUpgrate = false;
	}

	void SellFireCreacker (MenuButtonParameter menu)
	{
		GameController.instan.AddMoney (GetPriseSell ());
		SoundManager.instan.PlaySingle (SoundManager.instan.clipButtonSell);
		if (isFireOld) {
			OnOffFire (false);
		}
		CloseMenu (menu);
		GameController.numberFireCreacker--;
		Destroy (gameObject);
	}

	void ChangeTarget (string type, AudioClip clip)
	{
		typeTarget = type;
		SoundManager.instan.PlaySingle (clip);
		CheckEnemy ();
	}

	/// <summary>
	/// The menu is closed and no longer refreshed while the item-6 hint holds the game.
	/// </summary>
	protected void StopParameterUpdateTutorial ()
	{
		if (fireCreackerChose != null) {
			fireCreackerChose = null;
			MenuButtonParameter.instan.OnOffMenuButton (0);
		}
	}

	GameObject ObjectUnderMouse (Camera cam)
	{
		Ray ray = cam.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}

	bool IsInMenu (Transform tra, MenuButtonParameter menu)
	{
		while (tra != null) {
			if (tra == menu.menuButton.transform) {
				return true;
			}
			tra = tra.parent;
		}
		return false;
	}
	#endregion

	#region Hellfire and Item6
	/// <summary>
	/// Starts the hellfire once it is charged to 100%.
	/// </summary>
	public virtual void HellFire ()
	{
		if (persendHellFire >= 100f && !isHellFiring && !isUpgrate) {
			HellFireStart ();
		}
	}

	/// <summary>
	/// Damage is multiplied by multilDamageHellfire for timeHellfire seconds; the charge starts
	/// again from 0.
	/// </summary>
	protected virtual void HellFireStart ()
	{
		isHellFiring = true;
		timeHellFiring = 0;
		persendHellFire = 0;
		SoundManager.instan.PlaySingle (SoundManager.instan.clipHellFire);
	}

	/// <summary>
	/// Called when this gun is chosen while the item-6 hint holds the game.
	/// </summary>
	protected virtual void ChooseItem6 ()
	{
	}

	/// <summary>
	/// Called when the menu's hellfire text is tapped while this gun is chosen.
	/// </summary>
	protected virtual void WhenClickFireItem6 ()
	{
	}

	/// <summary>
	/// Item6's reload percent, shown in the menu's hellfire text.
	/// </summary>
	protected virtual void FiredItem6 (int perLoad)
	{
		persendHellFire = perLoad;
	}
	#endregion
}
