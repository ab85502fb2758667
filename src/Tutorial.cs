using UnityEngine;
using System.Collections;

/// <summary>
/// The tutorial of map 1, step by step, each with its hint:
/// 1. a gun placed where GameController's hand points (the hand holds the camera and the setting
///    button through isOffHand; the item panel is held while choseItemIndex is 0);
/// 2. a tap on empty ground opens the item panel (choseItemIndex above stepItem lets it slide in;
///    ButtonShop then reports ChoseOnItemed and holds the panel open with stepItem - 1);
/// 3. item 1 placed (itemClick 1: ChoseItem and BombCalledFirst refuse any other item);
/// 4. item 2 placed (itemClick 2);
/// 5. the helicopter: its charge started through ButtonGame.CallFly (isTutoFly gives the game's
///    buttons back), then used once it is full.
/// Then isTutorial false and isTutorialFinish true. On other maps there is no tutorial.
/// </summary>
public class Tutorial : MonoBehaviour {
	public static Tutorial instan;
	public static int stepItem = 2;

	[SerializeField]
	TextMesh tex_Hint;
	[SerializeField]
	float timeLastHint = 4f;

	[HideInInspector]
	public bool isTutorial;
	[HideInInspector]
	public bool isTutoFly;
	[HideInInspector]
	public bool isTutorialFinish;
	[HideInInspector]
	public int itemClick;
	[HideInInspector]
	public int choseItemIndex;

	bool isFlyFull;

	void Awake ()
	{
		if (instan == null) {
			instan = this;
		}
	}

	void Start ()
	{
		if (GameController.instan.mapIndex == 1) {
			isTutorial = false;
			isTutorialFinish = false;
			choseItemIndex = 0;
			DisplayHint ("Drag the Field Gun onto the land where the hand points");
		} else {
			SetFinish ();
			tex_Hint.gameObject.SetActive (false);
		}
	}

	void Update ()
	{
		if (isTutorialFinish) {
			return;
		}
		// Step 1: the first gun placed ends the hand.
		if (!isTutorial) {
			if (GameController.numberFireCreacker > 0) {
				GameController.instan.OffHand ();
				isTutorial = true;
				choseItemIndex = stepItem + 1;
				DisplayHint ("Tap on empty ground to open the items");
			}
			return;
		}
		// Step 5: the helicopter charges to 100%, then its use starts the charge again.
		if (isTutoFly) {
			if (!isFlyFull && ButtonGame.instan.percentageFireFight >= 100) {
				isFlyFull = true;
				DisplayHint ("The helicopter is ready: drag it onto the enemies' road");
			} else if (isFlyFull && ButtonGame.instan.percentageFireFight < 100) {
				SetFinish ();
				DisplayHint ("Well done! Press the wave button to call the enemies");
				StartCoroutine (OffHint ());
			}
		}
	}

	public void ClickIndex (TypeTutorial type)
	{
		switch (type) {
		case TypeTutorial.ChoseOnItemed:
			if (itemClick == 0 && !isTutoFly) {
				itemClick = 1;
				DisplayHint ("Drag bomb 1 onto the road: it blows up the first enemy on it");
			}
			break;
		case TypeTutorial.ChoseItem1ed:
			if (itemClick == 1) {
				itemClick = 2;
				DisplayHint ("Now drag bomb 2 onto the road: it blasts all around");
			}
			break;
		case TypeTutorial.ChoseItem2ed:
			if (itemClick == 2) {
				itemClick = 0;
				isTutoFly = true;
				ButtonGame.instan.CallFly ();
				DisplayHint ("The helicopter is charging: wait for 100%");
			}
			break;
		}
	}

	void SetFinish ()
	{
		isTutorial = false;
		isTutoFly = false;
		isTutorialFinish = true;
		itemClick = 0;
		// Above stepItem the item panel slides in and out again.
		choseItemIndex = stepItem + 1;
	}

	void DisplayHint (string hint)
	{
		tex_Hint.text = hint;
		tex_Hint.gameObject.SetActive (true);
	}

	IEnumerator OffHint ()
	{
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (timeLastHint));
		tex_Hint.gameObject.SetActive (false);
	}
}
