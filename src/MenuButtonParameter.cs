/*
 * Fills a pop-up menu of text meshes that describes one selected firing unit: name, sell and
 * upgrade prices, damage, fire delay, hellfire percent and target mode. Each entry is tinted
 * selectable or dimmed, and then the menu slides into view. ParameterFireCracker is the entry
 * point. It reads the player's money from GameController.instan, takes current and next fire
 * delays from one of two per-level arrays, and finishes by calling OnOffMenuButton(1). The open
 * and close slides share one coroutine handle, so starting a slide stops the one in progress.
 * Start must run before ParameterFireCracker, because it records the base width of the hellfire
 * bar.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuButtonParameter : MonoBehaviour
{
	#region scriptStatic
	/// <summary>
	/// Set by the first instance to run Start; later instances leave it unchanged.
	/// </summary>
	public static MenuButtonParameter instan;
	#endregion

	#region movePosMenuButton
	[SerializeField]
	public Transform posMenuButtonAppear;
	[SerializeField]
	private Transform posMenuButtonEnable;
	[SerializeField]
	private float speedMoveMenuButton;
	#endregion

	#region objsParameter
	[SerializeField]
	public GameObject menuButton;
	#endregion

	#region TextMesh
	[SerializeField]
	private TextMesh textDamage;
	[SerializeField]
	private TextMesh textDamageNumber;
	[SerializeField]
	private TextMesh textSpeedFireNumber;

	[SerializeField]
	private TextMesh textDamageUp;
	[SerializeField]
	private TextMesh textDamageUpNumber;
	[SerializeField]
	private TextMesh textSpeedFireNumberUp;

	[SerializeField]
	private TextMesh textMultilDamageHellfire;
	[SerializeField]
	private TextMesh textName;
	[SerializeField]
	private TextMesh textPriseSell;
	[SerializeField]
	public TextMesh textUpgrade;
	[SerializeField]
	public TextMesh textHellFire;

	[SerializeField]
	public TextMesh textTargetNearest;

	[SerializeField]
	public TextMesh textTargetStrongest;
	[SerializeField]
	public TextMesh textTargetWeak;
	#endregion

	#region SettingColor TextMesh
	[SerializeField]
	private Color colorTextChose;
	[SerializeField]
	private Color colorText;
	[SerializeField]
	private Color color_TextMuiltilDamage;
	[SerializeField]
	private Color color_TextDamageNormal;
	#endregion

	#region objPic
	[SerializeField]
	private GameObject obj_picHellfireItem6;
	[SerializeField]
	private GameObject obj_Level;
	[SerializeField]
	private List<Sprite> lis_SpriteLevel = new List<Sprite> ();
	#endregion

	#region stringVariable
	NameFireCracker nameFireCracker = new NameFireCracker();
	#endregion

	#region DelayTurnGun Rocket & normal
	[SerializeField]
	private float[]	timeDelayTurnGunEachLevelNormal;
	[SerializeField]
	private float[]	timeDelayTurnGunEachLevelRocket;
	#endregion

	[SerializeField]
	private GameObject obj_ScaleHellfire;
	/// <summary>
	/// Base x scale of obj_ScaleHellfire, captured once in Start; the bar width is computed from
	/// this base each time, so repeated calls do not shrink it step by step.
	/// </summary>
	private float scaleObjScaleHellfire;

	void Start(){
		if (instan == null) {
			instan = this;
		}
		scaleObjScaleHellfire = obj_ScaleHellfire.transform.localScale.x;
		textTargetNearest.text = "Nearest Target";
		textTargetStrongest.text = "Strongest Target";
		textTargetWeak.text = "Weakest Target";

	}

	public Camera cameraButton;
	public Camera cameraZoomMove;





	public void ParameterFireCracker(string nFireCracker, string nTarget, int pSell, int mUpgrate,
		bool isUpgrate,int pHellFire, bool isHellFire,int level,float damage, float damageUp, float multilDamageHellfire, float hellfirePecent, string textHellfire = "Destroy"){

		// level must be a valid index into lis_SpriteLevel as well as into the delay arrays.
		obj_Level.GetComponent<SpriteRenderer> ().sprite = lis_SpriteLevel [level];

		textName.text = nFireCracker;
		textPriseSell.text = "Sell " + pSell + "$";
		textUpgrade.text = "Up Level " + mUpgrate + "$";
		textHellFire.text = textHellfire + " " + pHellFire + "%";
		// These defaults remain when nFireCracker matches neither known name, so both delay labels
		// then read 0.05s.
		float speedFireLevel = 0.05f;
		float speedFireLevelNext = 0.05f; 
		// From level 4 upward there is no next level, so the current and next delays show the same
		// array entry.
		if (level >= 4) {
			textUpgrade.text = "Level Max";
			PateColorTextNormal (textUpgrade);

			if (nFireCracker.Equals (nameFireCracker.nameFireNormal)) {
				speedFireLevel = timeDelayTurnGunEachLevelNormal [level];
				speedFireLevelNext = timeDelayTurnGunEachLevelNormal [level];
			} else if (nFireCracker.Equals (nameFireCracker.nameFireRocket)) {
				speedFireLevel = timeDelayTurnGunEachLevelRocket [level];
				speedFireLevelNext = timeDelayTurnGunEachLevelRocket [level];
			}

		} else {
			// Tint rules: without enough money the upgrade entries are dimmed; with enough money,
			// isUpgrate false and hellfire off, they are highlighted and the base numbers reset;
			// with isUpgrate true everything is dimmed. Example: money 50, mUpgrate 80 takes the
			// first branch.
			if (GameController.instan.GetMoney () < mUpgrate) {
				PateColorTextNormal (textUpgrade);
				PateColorTextNormal (textDamageUpNumber);
				PateColorTextNormal (textSpeedFireNumberUp);
			} else if (!isUpgrate) {
				if (isHellFire) {

					PateColorTextNormal (textUpgrade);
					PateColorTextNormal (textDamageUpNumber);
					PateColorTextNormal (textSpeedFireNumberUp);
				} else {
					
					PateColorTextCanChose (textUpgrade);
					PateColorTextCanChose (textDamageUpNumber);
					PateColorTextCanChose (textSpeedFireNumberUp);

					textDamageNumber.color = color_TextDamageNormal;
					textSpeedFireNumber.color = color_TextDamageNormal;
				}

			} else {
				PateColorTextNormal (textUpgrade);
				PateColorTextNormal (textDamageNumber);
				PateColorTextNormal (textDamageUpNumber);
				PateColorTextNormal (textSpeedFireNumber);
				PateColorTextNormal (textSpeedFireNumberUp);
			}

			if (nFireCracker.Equals (nameFireCracker.nameFireNormal)) {
				speedFireLevel = timeDelayTurnGunEachLevelNormal [level];
				// This branch runs only when level is below 4, so level + 1 reaches at most index
				// 4.
				speedFireLevelNext = timeDelayTurnGunEachLevelNormal [level + 1];

			} else if (nFireCracker.Equals (nameFireCracker.nameFireRocket)) {
				speedFireLevel = timeDelayTurnGunEachLevelRocket [level];
				speedFireLevelNext = timeDelayTurnGunEachLevelRocket [level + 1];
			}
		}
			
			



		// The multiplier highlight needs hellfire active and a multiplier other than 1; a
		// multiplier of exactly 1 counts as no bonus.
		if (isHellFire && multilDamageHellfire != 1) {
			textMultilDamageHellfire.color = color_TextMuiltilDamage;
			textDamageNumber.color = color_TextMuiltilDamage;

			// isCheckClickHellfire lets the damage bounce play once per hellfire activation; the
			// else branch clears it, so the next activation bounces again.
			if (!isCheckClickHellfire) {
				UiGame.instan.SpringyObj (textDamageNumber.gameObject, new Vector3 (1.68f, 1.68f, 0), 0.12f);
				isCheckClickHellfire = true;
			}


			obj_ScaleHellfire.SetActive (true);

			Vector3 scaleObjScaleHell = obj_ScaleHellfire.transform.localScale;

			// Width shrinks as hellfirePecent grows. Example: base 2 and hellfirePecent 3 give 2 *
			// (10 - 3) / 10 = 1.4, and at 10 the x scale reaches 0.
			obj_ScaleHellfire.transform.localScale = new Vector3 (scaleObjScaleHellfire * (10-hellfirePecent) / 10f, scaleObjScaleHell.y, scaleObjScaleHell.z);
		} else {
			obj_ScaleHellfire.SetActive (false);
			isCheckClickHellfire = false;

			PateColorTextNormal (textMultilDamageHellfire);

			// Skipped when isUpgrate is true, so the dim colours set in the upgrade branch stay in
			// place.
			if (!isUpgrate) {
				textDamageNumber.color = color_TextDamageNormal;
				textSpeedFireNumber.color = color_TextDamageNormal;
			}
		}

		if (multilDamageHellfire != 1) {
			textMultilDamageHellfire.text = "Damage * " + multilDamageHellfire;
		} else {
			textMultilDamageHellfire.text = "";
		}
			
		textSpeedFireNumber.text = "" + speedFireLevel + "s";
		textSpeedFireNumberUp.text = "" + speedFireLevelNext + "s";
		#region giá trọ Text
		// Rounds to two decimals: 12.3456 becomes 1234.56, then 1235, then 12.35.
		textDamageNumber.text = "" + Mathf.Round(damage*100f)/100f;
		textDamageUpNumber.text = "" + damageUp;
		#endregion
		// pHellFire is an int, so this test passes at 100 or more; the icon and highlight appear
		// only while hellfire is not already active.
		if (pHellFire > 99.9f) {
			if (!isHellFire) {
				obj_picHellfireItem6.SetActive (true);
				PateColorTextCanChose (textHellFire);
			} else {
				obj_picHellfireItem6.SetActive (false);
				PateColorTextNormal (textHellFire);
			}

		} else {

			PateColorTextNormal (textHellFire);
			obj_picHellfireItem6.SetActive (false);

		}

		// All three labels are dimmed first so only the matching one is highlighted; an nTarget
		// value outside the three cases leaves all of them dimmed.
		ResetColorTextTarget ();
		switch (nTarget) {

		case "TargetNearest":
			PateColorTextCanChose (textTargetNearest);
			break;

		case "TargetWeak":
			PateColorTextCanChose (textTargetWeak);
			break;
		
		case "TargetStrong":
			PateColorTextCanChose (textTargetStrongest);
			break;
		
		}

		// The menu is always asked to open last, but OnOffMenuButton still closes it once the game
		// has ended.
		OnOffMenuButton (1);
	}

	public void ResetColorTextTarget(){
		PateColorTextNormal (textTargetNearest);
		PateColorTextNormal (textTargetWeak);
		PateColorTextNormal (textTargetStrongest);

	}

	public void PateColorTextCanChose(TextMesh text){
		text.color = colorTextChose;
	}

	public void PateColorTextNormal(TextMesh text){
		text.color = colorText;
	}




	#region Sử lý vị trí On/Off của Mennu Button
		/// <summary>
		/// on == 1 opens the menu and any other value closes it; the end-of-game flag overrides
		/// both and forces a close.
		/// </summary>
		public void OnOffMenuButton(int on){
		if (GameController.isEndGame) {
			print ("Off");
			OffMenuButton ();
		} else {
			if (on == 1) {
				OnMenuButton ();
			} else {
				OffMenuButton ();
			}
		}

	}
	/// <summary>
	/// Stopping the running slide first keeps two coroutines from writing the menu position in the
	/// same frame.
	/// </summary>
	private void OnMenuButton(){
		if (moveMenu != null) {
			StopCoroutine (moveMenu);
		}
		moveMenu = StartCoroutine (MenuButtonMoveToPos (posMenuButtonAppear));
	}
	private void OffMenuButton(){
		if (moveMenu != null) {
			StopCoroutine (moveMenu);
		}
		moveMenu = StartCoroutine (MenuButtonMoveEnable (posMenuButtonEnable));
	}
	private IEnumerator MenuButtonMoveToPos(Transform posTarget){
		// Here speedMoveMenuButton acts as a fraction of the remaining distance per frame: with
		// 20, each frame covers 20% of the gap, which slows the slide as it nears the target.
		float speedMo = speedMoveMenuButton / 100f;
		while (menuButton.transform.position != posTarget.position) {
			Vector3 positionMediate = Vector3.Lerp (menuButton.transform.position, posTarget.position, speedMo);
			menuButton.transform.position = positionMediate;
			yield return null;
		}
	}
	private IEnumerator MenuButtonMoveEnable(Transform posTarget){
		float speedMo = speedMoveMenuButton /100f;
		while (menuButton.transform.position != posTarget.position) {
			// Here the same setting is a fixed distance per frame: with 20, the menu moves 0.2
			// units a frame until it lands exactly on the target.
			Vector3 positionMediate = Vector3.MoveTowards (menuButton.transform.position, posTarget.position, speedMo);
			menuButton.transform.position = positionMediate;
			yield return null;
		}

	}
	private bool isCheckClickHellfire = false;
	/// <summary>
	/// Handle of the slide in progress; it stays null until the first open or close.
	/// </summary>
	private Coroutine moveMenu;
	#endregion
}
