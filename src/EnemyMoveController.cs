using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the map's waves (dataMap, as CreatMap writes it) along the path: each wave's enemies are
/// made at once and set off one after another; the next wave is called by itself after a
/// countdown; the level is won once the last wave is gone.
/// </summary>
public class EnemyMoveController : MonoBehaviour
{
	public static EnemyMoveController instan;

	/// <summary>
	/// Seconds between two enemies of one sort when the wave data gives none.
	/// </summary>
	public static float timeCallOneEnmeyDefault = 1f;

	public GameObject landPutFireCracker;

	[HideInInspector]
	public bool isTestTimeScale;

	[SerializeField]
	private CrateDataMap dataMap;

	/// <summary>
	/// One prefab per enemy sort: sort n is enemyObject[n - 1].
	/// </summary>
	[SerializeField]
	private GameObject[] enemyObject;

	/// <summary>
	/// The path's points close together, in world coordinates.
	/// </summary>
	[SerializeField]
	private List<Vector3> lis_PosPath = new List<Vector3>();

	[SerializeField]
	private int alarmIndex;

	[SerializeField]
	private bool isSea;

	private List<float> lis_RotateZ = new List<float>();

	private List<Enemy> lis_Enemy = new List<Enemy>();

	private int waveIndex;

	private int numberEnemy;

	private int timeNextWave = 10;

	// Handed to Enemy.Move: 1 at 60 frames a second, larger on slower devices so enemies take
	// longer steps along the path.
	private float testDevice = 1f;

	private Coroutine countTimeNextWave;

	private bool isWin;

	private void Awake()
	{
		if (instan == null)
		{
			instan = this;
		}
		// TestTimeDeltatime removes itself at once when a stable frame time was saved before, so
		// the saved value is used here.
		float timeStable = PlayerPrefs.GetFloat("DentaTimeStable", -1f);
		if (timeStable != -1f && timeStable != 0f)
		{
			SetSpeedEnemy(timeStable);
		}
	}

	private void Start()
	{
		// Heading at each point, in degrees, from the point to the next; the last keeps the one
		// before it.
		for (int i = 0; i < lis_PosPath.Count; i++)
		{
			int j = Mathf.Min(i, lis_PosPath.Count - 2);
			Vector3 d = lis_PosPath[j + 1] - lis_PosPath[j];
			lis_RotateZ.Add(Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg);
		}
		GameController.instan.SetNumberWaveMax(dataMap.parameterMap.Count);
		GameController.instan.DisplayText();
	}

	private void Update()
	{
		if (isWin || GameController.isEndGame || waveIndex == 0 || waveIndex < dataMap.parameterMap.Count || numberEnemy > 0)
		{
			return;
		}
		// Dead enemies keep their object for a moment (heart below 0) and are then switched off and
		// destroyed, as are those that reached the end.
		foreach (Enemy e in lis_Enemy)
		{
			if (e != null && e.gameObject.activeInHierarchy && e.heart > 0)
			{
				return;
			}
		}
		isWin = true;
		GameController.instan.YouWin();
	}

	/// <summary>
	/// Calls the next wave now; from then on each wave is followed by the next one after seconds.
	/// </summary>
	public void CallWave(int seconds)
	{
		timeNextWave = seconds;
		CallWave();
	}

	public void CallWave()
	{
		if (waveIndex >= dataMap.parameterMap.Count || GameController.isEndGame)
		{
			return;
		}
		if (countTimeNextWave != null)
		{
			StopCoroutine(countTimeNextWave);
			countTimeNextWave = null;
		}
		List<CallEnemy> lis_CallEnemy = new List<CallEnemy>();
		int count = 0;
		foreach (ParameterSortEnemy p in dataMap.parameterMap[waveIndex].lisEnemySortInWave)
		{
			CallEnemy callEnemy = new CallEnemy();
			callEnemy.sortEnemy = Mathf.Clamp(p.enemySort, 1, enemyObject.Length);
			callEnemy.numberEnemy = p.numberEnemy;
			if (p.timeAppearEnemy > 0f)
			{
				callEnemy.timeCallOneEnemy = p.timeAppearEnemy;
			}
			lis_CallEnemy.Add(callEnemy);
			count += p.numberEnemy;
		}
		waveIndex++;
		GameController.instan.SetWave(waveIndex);
		GameController.instan.DisplayTimeNextWave(string.Empty);
		GameController.instan.OnOffAlarm("On");
		SoundManager.instan.PlaySingle(GameController.instan.clipNewWave);
		AddNumberAndDisplayEnemy(count);
		// Sorts come one after another, small enemies first, as the wave data lists them.
		float timeDelay = 0f;
		foreach (CallEnemy callEnemy in lis_CallEnemy)
		{
			for (int i = 0; i < callEnemy.numberEnemy; i++)
			{
				CreatEnemy(callEnemy.sortEnemy, timeDelay);
				timeDelay += callEnemy.timeCallOneEnemy;
			}
		}
		countTimeNextWave = StartCoroutine(CountTimeNextWave());
	}

	private void CreatEnemy(int sort, float timeDelay)
	{
		// Enemies wait off the map, where this controller stands, until they set off along the path.
		GameObject obj = Instantiate(enemyObject[sort - 1], transform.position, Quaternion.Euler(0f, 0f, -90f + lis_RotateZ[0])) as GameObject;
		obj.transform.SetParent(transform);
		Enemy enemy = obj.GetComponent<Enemy>();
		enemy.pos_Lis = lis_PosPath;
		enemy.rotateZ_lis = lis_RotateZ;
		enemy.alarmIndex = alarmIndex;
		enemy.Move(timeDelay, testDevice);
		lis_Enemy.Add(enemy);
	}

	/// <summary>
	/// Once every enemy of the wave has set off, the wave button is on again and the next wave
	/// comes by itself when the countdown ends.
	/// </summary>
	private IEnumerator CountTimeNextWave()
	{
		while (numberEnemy > 0)
		{
			yield return null;
		}
		GameController.instan.OnOffAlarm("Off");
		if (waveIndex >= dataMap.parameterMap.Count)
		{
			yield break;
		}
		ButtonGame.instan.TextureButtonWaveOnOff("On");
		for (int i = timeNextWave; i > 0; i--)
		{
			GameController.instan.DisplayTimeNextWave(string.Empty + i);
			yield return new WaitForSeconds(1f);
			// A lost game stops the countdown.
			if (GameController.isEndGame)
			{
				GameController.instan.DisplayTimeNextWave(string.Empty);
				yield break;
			}
		}
		countTimeNextWave = null;
		ButtonGame.instan.TextureButtonWaveOnOff("Off");
		CallWave();
	}

	/// <summary>
	/// n is added to the count of enemies still to set off (each enemy adds -1 as it sets off).
	/// </summary>
	public void AddNumberAndDisplayEnemy(int n)
	{
		numberEnemy += n;
		GameController.instan.DisplayNumberEnemyInWave(numberEnemy, isSea);
	}

	/// <summary>
	/// timeStable is the stable frame time in seconds: the frame factor is 1 at 60 frames a second.
	/// </summary>
	public void SetSpeedEnemy(float timeStable)
	{
		testDevice = timeStable * 60f;
		isTestTimeScale = true;
	}
}
