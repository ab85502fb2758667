/*
 * Runs one play session on a map: it picks the map from saved prefs, spawns its prefab, tracks
 * money, health and waves, and keeps the on-screen labels current. Health and money changes come
 * in through SetHelth and AddMoney. A loss is scheduled once health reaches 0, and YouWin is
 * called from outside. Both end paths, and the pause menu, go through ButtonWinPauseFail, which
 * toggles one shared panel (youLose). The static isEndGame flag is reset in Awake and set by
 * either ending. The win path then awards and animates G coins per star.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
	[HideInInspector]
	public int mapIndex;

	/// <summary>
	/// Static, so other scripts can check whether the session has ended; Awake clears it for each
	/// new scene.
	/// </summary>
	public static bool isEndGame = false;

	public static int numberFireCreacker;

	public bool isUseItem = true;

	public bool isTutoItem6;

	[SerializeField]
	private TextMesh tex_GCoin;

	[SerializeField]
	private GameObject objNoteRate;

	[SerializeField]
	private int[] setMoney;

	[SerializeField]
	private float timeEndGame;

	[SerializeField]
	private AudioClip clipWin;

	[SerializeField]
	private AudioClip clipStarWin;

	[SerializeField]
	private AudioClip clipGCoinWin;

	[SerializeField]
	private AudioClip clipFalse;

	[Range(0f, 20f)]
	public int numberRoadRandom;

	[Range(0.01f, 1f)]
	public float widthRoad;

	[SerializeField]
	private GameObject[] objectMap;

	[SerializeField]
	public Color colorButtonFireNotMoney;

	[SerializeField]
	private GameObject youLose;

	[SerializeField]
	public TextMesh textGetHealt;

	[SerializeField]
	private GameObject objectAlarm;

	[SerializeField]
	private GameObject alarmNewWaveEnemy;

	[SerializeField]
	private GameObject objHand;

	[SerializeField]
	private GameObject obj_BackgroundTextNumberEnemy;

	[SerializeField]
	private GameObject objIconBoat;

	[SerializeField]
	private TextMesh labelGcoin;

	[SerializeField]
	private TextMesh labelMoney;

	[SerializeField]
	private TextMesh labelHealth;

	[SerializeField]
	private TextMesh labelWave;

	[SerializeField]
	private TextMesh labelCountTimeNextWave;

	[SerializeField]
	private TextMesh tex_NumberEnemyInWave;

	[SerializeField]
	private TextMesh labelMap;

	[SerializeField]
	private Sprite spriteWin;

	[SerializeField]
	private Sprite spritePause;

	[SerializeField]
	private Sprite spriteYouLose;

	public static GameController instan;

	public AudioClip clipNewWave;

	[SerializeField]
	private List<string> idAchievement = new List<string>();

	private EnemyMoveController enemyMoveControllerScript;

	/// <summary>
	/// Starting cash; SetMap overwrites it before anything reads it.
	/// </summary>
	private int money = 10;

	[SerializeField]
	private int helth = 30;

	/// <summary>
	/// Full health as set in the inspector, captured in Awake before any damage; GetStarMap grades
	/// remaining health against it.
	/// </summary>
	private int helthDefault;

	public List<ButtonFireSprite> buttonFireSprite = new List<ButtonFireSprite>();

	private int wave = 1;

	/// <summary>
	/// Total waves, shown as the denominator of the wave label; set from outside through
	/// SetNumberWaveMax.
	/// </summary>
	private int numberMaveInMap;

	/// <summary>
	/// Largest enemy count seen in the current wave; cleared by DisplayTimeNextWave.
	/// </summary>
	private int numberEnemyMaxInWave;

	/// <summary>
	/// True while the end/pause panel is open; OnOffYouLose only shows or hides the panel while
	/// this is set.
	/// </summary>
	private bool isButtonYoulose;

	/// <summary>
	/// Step used when counting the per-star G coin label up; the final total count-up uses this
	/// plus 5.
	/// </summary>
	private int stepCoin = 5;

	/// <summary>
	/// Running sum of G coins already animated for earned stars during the win screen.
	/// </summary>
	private int totalGoinEndGame;

	private int moneyTotal;

	[SerializeField]
	private List<Transform> lis_PosTutorialPut = new List<Transform>();

	public bool isOffHand;

	[SerializeField]
	private LayerMask layerFireCracker;

	private void Awake()
	{
		if (GameController.instan == null)
		{
			// Only the first instance registers itself; a second one stays alive but is not
			// reachable through instan.
			GameController.instan = this;
		}
		// Must run before the Instantiate below, because mapIndex selects the prefab.
		this.SetMap();
		GameController.isEndGame = false;
		// Prefab array is 1-based by map: map 1 uses objectMap[0]. It spawns at the prefab's own
		// position.
		GameObject objMap = Instantiate(this.objectMap[this.mapIndex - 1], this.objectMap[this.mapIndex - 1].transform.position, Quaternion.identity) as GameObject;
		// The spawned map must contain a child named exactly "EnemyMoveController"; CallNextWave
		// forwards to it.
		this.enemyMoveControllerScript = objMap.transform.FindChild("EnemyMoveController").GetComponent<EnemyMoveController>();
		GameController.numberFireCreacker = 0;
		this.helthDefault = this.helth;
		// Tints the buy buttons for the starting money.
		this.DisplayMoneyEnoughBuyFire(this.money);
		// A G coin multiplier other than 1 marks a gift round, which gets a "GIFT" label instead
		// of the map number.
		if (GameData.xGcoin == 1)
		{
			this.labelMap.text = "Map " + this.mapIndex;
		}
		else
		{
			this.labelMap.text = "GIFT";
		}
		Invoke("DelayUnlockAchievent", 1f);
		// -10 is the sentinel that makes DisplayTextGcoin read the saved coin total.
		this.DisplayTextGcoin(-10);
		try
		{
			// Any exception from the popup is swallowed so Awake finishes.
			Pobup.instan.DisplayPobupMission();
		}
		catch
		{
		}
	}

	public void DisplayNumberEnemyInWave(int number, bool isSea)
	{
		// The maximum is updated before the clamp, so the denominator shows the largest count this
		// wave. For example, reports of 8 then 5 show "5/8".
		if (number > this.numberEnemyMaxInWave)
		{
			this.numberEnemyMaxInWave = number;
		}
		if (number < 0)
		{
			number = 0;
		}
		this.tex_NumberEnemyInWave.text = string.Empty + number + "/" + this.numberEnemyMaxInWave;
		this.obj_BackgroundTextNumberEnemy.SetActive(true);
		if (isSea)
		{
			// The boat icon is only switched on here; DisplayTimeNextWave hides it again.
			this.objIconBoat.SetActive(true);
		}
	}

	/// <summary>
	/// Called between waves: it clears the enemy counter and its icons and shows the countdown
	/// text.
	/// </summary>
	public void DisplayTimeNextWave(string t)
	{
		this.numberEnemyMaxInWave = 0;
		this.tex_NumberEnemyInWave.text = string.Empty;
		this.obj_BackgroundTextNumberEnemy.SetActive(false);
		this.objIconBoat.SetActive(false);
		this.labelCountTimeNextWave.text = t;
	}

	private void DelayUnlockAchievent()
	{
		if (this.mapIndex - 1 < this.idAchievement.Count)
		{
			this.UnlockAchievement(this.mapIndex - 1);
		}
	}

	private void UnlockAchievement(int idIndex)
	{
	}

	public void SetNumberWaveMax(int a)
	{
		this.numberMaveInMap = a;
	}

	private void SetMap()
	{
		// Saved map number, defaulting to 1 and capped at the number of map prefabs.
		this.mapIndex = PlayerPrefs.GetInt("Map", 1);
		if (this.mapIndex > this.objectMap.Length)
		{
			this.mapIndex = this.objectMap.Length;
		}
		// Unlike objectMap, setMoney is indexed by mapIndex directly, so setMoney[0] is never
		// read. Maps past the array start with 120.
		if (this.mapIndex < this.setMoney.Length)
		{
			this.money = this.setMoney[this.mapIndex];
		}
		else
		{
			this.money = 120;
		}
		// Gift rounds multiply the starting cash, for example 120 × 2 = 240.
		this.money *= GameData.xGcoin;
	}

	private void YouLose()
	{
		GameController.isEndGame = true;
		// Pauses first; the result panel is shown by the coroutine.
		ButtonGame.instan.PauseGame(PauseType.endGame);
		try
		{
			Pobup.instan.SetStarMission(Pobup.youLose);
		}
		catch
		{
		}
		StartCoroutine(this.ButtonWinPauseFail("Fail"));
	}

	public void YouWin()
	{
		GameController.isEndGame = true;
		// Coins are saved at once, before the delayed win screen, so DisplayStarWin later
		// subtracts them back to find the previous balance.
		this.AddGcoin();
		Invoke("DelayYouWin", this.timeEndGame);
	}

	private void AddGcoin()
	{
		int starMap = this.GetStarMap();
		int gcoinWin = 0;
		// Each star earned adds its own reward: 3 stars give Star1 + Star2 + Star3.
		for (int i = 1; i <= starMap; i++)
		{
			gcoinWin += this.GetGcoinNumberStar(i);
		}
		SaveItem.AddCoin(gcoinWin);
	}

	private void DelayYouWin()
	{
		ButtonGame.instan.PauseGame(PauseType.endGame);
		StartCoroutine(this.ButtonWinPauseFail("Win"));
		print("YOU WIN");
	}

	public void PauseGameToSetting()
	{
		StartCoroutine(this.ButtonWinPauseFail("Pause"));
	}

	/// <summary>
	/// Acts as a toggle. If the panel is hidden, it builds and shows the Win, Fail or Pause
	/// variant. Otherwise it closes the panel and re-enables items, so a second pause call resumes.
	/// </summary>
	private IEnumerator ButtonWinPauseFail(string type)
	{
		if (ButtonGame.instan.isBuyOnce)
		{
			MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
		}
		if (!youLose.activeInHierarchy)
		{
			this.isUseItem = false;
			this.isButtonYoulose = true;
			// Button name source; FixButtonEndGame renames the panel's buttons from it so their
			// handlers can tell them apart.
			ButtonEndGame btnName = new ButtonEndGame();
			if (type == "Win")
			{
				string[] nameButton;
				// Gift round: no stars are saved and the first button returns to the menu.
				if (GameData.xGcoin != 1)
				{
					nameButton = new string[]
					{
						btnName.back,
						btnName.back,
						btnName.rate,
						btnName.moreGame,
						btnName.inviteFace,
						btnName.faceBook
					};
					this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<TextMesh>().text = btnName.back;
				}
				else
				{
					int numberStar = this.GetStarMap();
					// The saved star count only ever increases.
					if (numberStar > GameState.GetStar(this.mapIndex))
					{
						GameState.SetStar(this.mapIndex, numberStar);
					}
					try
					{
						Pobup.instan.SetAddMap(this.mapIndex);
					}
					catch
					{
					}
					// The last map offers a restart instead of a next map.
					if (this.mapIndex < GameState.GetMapMax())
					{
						nameButton = new string[]
						{
							btnName.nextMap,
							btnName.back,
							btnName.rate,
							btnName.moreGame,
							btnName.inviteFace,
							btnName.faceBook
						};
						this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<TextMesh>().text = btnName.nextMap;
					}
					else
					{
						nameButton = new string[]
						{
							btnName.restartMission,
							btnName.back,
							btnName.rate,
							btnName.moreGame,
							btnName.inviteFace,
							btnName.faceBook
						};
						this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<TextMesh>().text = btnName.restartMission;
					}
				}
				// With isText false, only the GameObject names change. The visible label of the
				// first button is set separately above.
				this.FixButtonEndGame(nameButton, this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject, false);
				// The 3 s wait uses real-time seconds because the game was paused in DelayYouWin.
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
				this.tex_GCoin.gameObject.SetActive(true);
				this.youLose.SetActive(true);
				this.CallSoundSingle(this.clipWin);
				this.youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = this.spriteWin;
				// Hides the second child of the panel on the win screen.
				this.youLose.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
				// Star and coin animation runs on the panel's second child, which holds one child
				// per star.
				StartCoroutine(this.DisplayStarWin(this.youLose.transform.GetChild(1).gameObject));
				yield return null;
			}
			else if (type == "Fail")
			{
				this.tex_GCoin.gameObject.SetActive(false);
				MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
				this.youLose.SetActive(true);
				this.CallSoundSingle(this.clipFalse);
				this.youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = this.spriteYouLose;
				string[] nameButton = new string[]
				{
					btnName.restartMission,
					btnName.back,
					btnName.rate,
					btnName.moreGame,
					btnName.inviteFace,
					btnName.faceBook
				};
				this.FixButtonEndGame(nameButton, this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject, false);
				// The fail panel appears before the wait, unlike the win panel.
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
			}
			else
			{
				this.tex_GCoin.gameObject.SetActive(false);
				if (ButtonGame.instan.isBuyOnce)
				{
					MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
				}
				else
				{
					try
					{
						// The health-for-video text is shown as selectable only when a video is
						// loaded. If the ad check throws, it is shown as selectable anyway.
						if (AdColonyControllerB.instan.IsLoadVideoAdcolony())
						{
							MenuButtonParameter.instan.PateColorTextCanChose(textGetHealt);
						}
						else
						{
							MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
						}
					}
					catch
					{
						MenuButtonParameter.instan.PateColorTextCanChose(textGetHealt);
					}
				}
				TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickOnSetting);
				this.youLose.SetActive(true);
				this.youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = this.spritePause;
				string[] nameButton = new string[]
				{
					btnName.restartMission,
					btnName.back,
					btnName.rate,
					btnName.moreGame,
					btnName.inviteFace,
					btnName.faceBook
				};
				this.FixButtonEndGame(nameButton, this.youLose.transform.GetChild(0).transform.GetChild(0).gameObject, false);
			}
		}
		else
		{
			this.isButtonYoulose = false;
			TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickOffSetting);
			this.isUseItem = true;
			this.youLose.SetActive(false);
		}
	}

	public void OnOffYouLose(bool isOn)
	{
		if (this.isButtonYoulose)
		{
			if (isOn)
			{
				this.youLose.SetActive(true);
			}
			else
			{
				this.youLose.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Renames child i of the parent to nameButton[i], so the parent needs at least as many
	/// children as names; here that is 6.
	/// </summary>
	private void FixButtonEndGame(string[] nameButton, GameObject parentButtonEndGame, bool isText = true)
	{
		for (int i = 0; i < nameButton.Length; i++)
		{
			if (isText)
			{
				parentButtonEndGame.transform.GetChild(i).GetComponent<TextMesh>().text = nameButton[i];
			}
			parentButtonEndGame.transform.GetChild(i).gameObject.name = nameButton[i];
		}
	}

	/// <summary>
	/// Stars follow remaining health against the starting value. With 30 health: 30 or more gives
	/// 5, 28-29 gives 4, 22-27 gives 3, 16-21 gives 2, 15 or less gives 1. At full health the first
	/// call of a win also shows the rate note and counts it.
	/// </summary>
	private int GetStarMap()
	{
		int result = 1;
		if (this.helth >= this.helthDefault)
		{
			if (PlayerPrefs.GetInt("NoteRate", 0) < 10 && !this.objNoteRate.activeSelf)
			{
				this.objNoteRate.SetActive(true);
				PlayerPrefs.SetInt("NoteRate", PlayerPrefs.GetInt("NoteRate", 0) + 1);
			}
			result = 5;
		}
		else if (this.helth > this.helthDefault * 9 / 10)
		{
			result = 4;
		}
		else if (this.helth > this.helthDefault * 7 / 10)
		{
			result = 3;
		}
		else if (this.helth > this.helthDefault * 5 / 10)
		{
			result = 2;
		}
		return result;
	}

	private IEnumerator DisplayStarWin(GameObject objStar)
	{
		// Waits for the panel to appear before the first star.
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.68f));
		int numberStar = this.GetStarMap();
		int i = 0;
		// The do-while shows at least one star, which matches GetStarMap never returning below 1.
		do
		{
			objStar.transform.GetChild(i).gameObject.SetActive(true);
			this.CallSoundSingle(this.clipStarWin);
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.268f));
			// Incremented before DisplayGCoin, so the stars are numbered 1 to numberStar.
			i++;
			yield return StartCoroutine(this.DisplayGCoin(i));
		}
		while (i < numberStar);
		// Saved coins minus the already-added reward gives the balance before this win.
		int gcoinCurrent = SaveItem.GetCoin() - this.totalGoinEndGame;
		int j = 0;
		while (j < this.totalGoinEndGame)
		{
			// Counts up in steps of 10 (stepCoin 5 + 5). With a 35 coin reward, the loop runs 4
			// times, adding 40 to the label.
			int numberGcoinInStar = this.stepCoin + 5;
			gcoinCurrent += numberGcoinInStar;
			this.DisplayTextGcoin(gcoinCurrent);
			this.CallSoundSingle(this.clipGCoinWin);
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.0268f));
			j += numberGcoinInStar;
		}
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.8f));
		// Ends any gift multiplier once the win animation is done.
		GameData.xGcoin = 1;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.68f));
		ButtonGame.instan.ShowFullBanner();
	}

	private IEnumerator DisplayGCoin(int number_star)
	{
		// Animates tex_GCoin from the running total to the total plus this star's reward, then
		// adds that reward to the total.
		int gcoinInStar = this.GetGcoinNumberStar(number_star);
		yield return StartCoroutine(this.DisplayGCoinToCoin(gcoinInStar + this.totalGoinEndGame, this.totalGoinEndGame, this.stepCoin, true, this.tex_GCoin));
		this.totalGoinEndGame += gcoinInStar;
		yield return null;
	}

	public IEnumerator DisplayGCoinToCoin(int coinTarget, int gcoinCurrent, int step, bool isScale = false, TextMesh label = null)
	{
		// A null label falls back to the top-bar G coin label.
		if (label == null)
		{
			label = this.labelGcoin;
		}
		int i = gcoinCurrent;
		// The do-while shows at least one value even when the start already meets the target. The
		// last shown value can pass the target: start 0, target 12, step 5 shows 0, 5, 10 and then
		// "15G".
		do
		{
			label.text = string.Empty + i + "G";
			if (isScale)
			{
				UiGame.instan.SpringyObj(label.gameObject, new Vector3(2f, 2f, 0f), 0.2f);
			}
			this.CallSoundSingle(this.clipGCoinWin);
			i += step;
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.0368f));
		}
		while (i < coinTarget);
		label.text = string.Empty + i + "G";
		yield return null;
	}

	/// <summary>
	/// Same count-up as DisplayGCoinToCoin, fixed to the money label with the bounce always on. It
	/// can likewise end past the target by up to one step.
	/// </summary>
	public IEnumerator DisplayMoneyToMoney(int moneyTarget, int moneyCurrent, int step)
	{
		TextMesh label = this.labelMoney;
		int i = moneyCurrent;
		do
		{
			label.text = string.Empty + i + "$";
			UiGame.instan.SpringyObj(label.gameObject, new Vector3(2f, 2f, 0f), 0.2f);
			this.CallSoundSingle(this.clipGCoinWin);
			i += step;
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.0368f));
		}
		while (i < moneyTarget);
		label.text = string.Empty + i + "$";
		yield return null;
	}

	private int GetGcoinNumberStar(int number_star)
	{
		// Star1's reward is the default, so any number other than 2 to 5 also gets it.
		int result = GcoinWin.Star1();
		switch (number_star)
		{
		case 2:
			result = GcoinWin.Star2();
			break;
		case 3:
			result = GcoinWin.Star3();
			break;
		case 4:
			result = GcoinWin.Star4();
			break;
		case 5:
			result = GcoinWin.Star5();
			break;
		}
		return result;
	}

	public void AddMoney(int m, bool isDisplayText = true)
	{
		// A negative m spends money. Only gains add to moneyTotal, so spending never lowers it.
		this.money += m;
		if (m > 0)
		{
			this.moneyTotal += m;
		}
		// With isDisplayText false, the labels and button tints stay as they were until the next
		// displayed change.
		if (isDisplayText)
		{
			UiGame.instan.SpringyObj(this.labelMoney.gameObject, new Vector3(1.4f, 1.4f, 0f), 0.1f);
			this.DisplayText();
			this.DisplayMoneyEnoughBuyFire(this.money);
		}
	}

	public void SetWave(int w)
	{
		this.wave = w;
		this.DisplayText();
	}

	public void CallNextWave()
	{
		this.enemyMoveControllerScript.CallWave();
	}

	public void SetHelth(int h)
	{
		// h is added, so damage is passed as a negative number.
		this.helth += h;
		UiGame.instan.SpringyObj(this.labelHealth.gameObject, new Vector3(1.4f, 1.4f, 0f), 0.1f);
		// Health is clamped at 0 and the game is marked ended at once, but YouLose runs only after
		// timeEndGame seconds, once; further hits then just keep it at 0.
		if (this.helth <= 0)
		{
			this.helth = 0;
			if (!GameController.isEndGame)
			{
				Invoke("YouLose", this.timeEndGame);
			}
			GameController.isEndGame = true;
		}
		this.DisplayText();
	}

	public int GetMoney()
	{
		return this.money;
	}

	public int GetMoneyTotal()
	{
		return this.moneyTotal;
	}

	public void Alarm()
	{
		this.objectAlarm.SetActive(true);
		// Each call schedules its own OffAlarm, so an earlier one can hide an alarm shown later.
		Invoke("OffAlarm", 1.86f);
	}

	public void OnOffAlarm(string type)
	{
		if (type == "On")
		{
			this.alarmNewWaveEnemy.SetActive(true);
		}
		else
		{
			this.alarmNewWaveEnemy.SetActive(false);
		}
	}

	private void OffAlarm()
	{
		this.objectAlarm.SetActive(false);
	}

	public void DisplayTextGcoin(int gcoin = -10)
	{
		// Because -10 is the sentinel, a real value of -10 can never be displayed.
		if (gcoin == -10)
		{
			gcoin = SaveItem.GetCoin();
		}
		this.labelGcoin.text = gcoin + "G";
		UiGame.instan.SpringyObj(this.labelGcoin.gameObject, new Vector3(2f, 2f, 0f), 0.2f);
	}

	public void DisplayText()
	{
		this.labelMoney.text = this.money + "$";
		this.labelWave.text = "WAVE " + this.wave + "/" + this.numberMaveInMap;
		this.labelHealth.text = string.Empty + this.helth;
	}

	private void DisplayMoneyEnoughBuyFire(int money)
	{
		foreach (ButtonFireSprite current in this.buttonFireSprite)
		{
			if (money < current.moneyBuy)
			{
				// The three-argument Color sets alpha to 1, so only the RGB of
				// colorButtonFireNotMoney is used.
				current.buttonBuyFire.GetComponent<UITexture>().color = new Color(this.colorButtonFireNotMoney.r, this.colorButtonFireNotMoney.g, this.colorButtonFireNotMoney.b);
				current.moneyBuyFireText.GetComponent<UILabel>().color = new Color(this.colorButtonFireNotMoney.r, this.colorButtonFireNotMoney.g, this.colorButtonFireNotMoney.b);
			}
			else
			{
				current.buttonBuyFire.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
				current.moneyBuyFireText.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
			}
		}
	}

	public void OffHandTest()
	{
		this.objHand.SetActive(false);
	}

	/// <summary>
	/// Shows the tutorial hand pointing at the first free spot, or hides it when all spots are
	/// taken.
	/// </summary>
	public void OnHandTest()
	{
		int indexPos = this.PosPutFirecrackerIndex();
		if (indexPos != -1)
		{
			this.isOffHand = false;
			// Resets the main camera first; it must carry a CameraController.
			Camera.main.gameObject.GetComponent<CameraController>().SetDefaultCamera();
			this.objHand.SetActive(true);
			// The Animator uses the 1-based spot number to choose the hand animation.
			this.objHand.transform.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("TypeHand", indexPos);
		}
		else
		{
			this.OffHand();
		}
	}

	public void OffHand()
	{
		this.objHand.SetActive(false);
		this.isOffHand = true;
	}

	private int PosPutFirecrackerIndex()
	{
		for (int i = 0; i < this.lis_PosTutorialPut.Count; i++)
		{
			print("LayerMask: " + LayerMask.NameToLayer("FireCreacker"));
			// A spot counts as free when no collider on layerFireCracker lies within radius 1.
			if (!Physics2D.OverlapCircle(this.lis_PosTutorialPut[i].position, 1f, this.layerFireCracker))
			{
				print("CheckPos1: " + Physics2D.OverlapCircle(this.lis_PosTutorialPut[i].position, 1f, this.layerFireCracker));
				// Returns a 1-based index, so 0 is never returned and -1 means no spot is free.
				return i + 1;
			}
		}
		return -1;
	}

	private void CallSoundSingle(AudioClip ac)
	{
		// Every game sound effect goes through the shared SoundManager pool.
		SoundManager.instan.PlaySingle(ac);
	}
}
