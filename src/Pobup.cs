/*
 * Keeps one mission banner alive across scenes and picks its text in the menu from a code stored
 * under starMission. A positive code is the number of stars still needed. youWin (0) gives a
 * random congratulation, youLose (-1) a random tip, and mapNotMax (-2) asks for the newest map to
 * be won. SetAddMap runs after a win and calls CheckStar. CheckStar compares the total stars with
 * the missionStar threshold for the current highest map, then either unlocks the next map and
 * submits the score or stores the shortfall. An internet warning with its own fade-out is also
 * handled here.
 */
using System.Runtime.CompilerServices;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
public class Pobup : MonoBehaviour {
	/// <summary>
	/// instan
	/// </summary>
	public static Pobup instan;
	public static readonly int youWin = 0; 
	public static readonly int youLose = -1;
	public static readonly int mapNotMax = -2;
	[SerializeField]
	List<Color> lis_ColorWin = new List<Color>();
	[SerializeField]
	List<Color> lis_ColorFail = new List<Color>();
	[SerializeField]
	Text textMission;
	[SerializeField]
	Text textInternet;
	[SerializeField]
	GameObject obj_BackGroundTextInternet;
	[SerializeField]
	GameObject objBackGroundText;
	[SerializeField]
	Color color_Mission;
	bool isFlick = false;
	Coroutine cor_FlickTex;
	Coroutine coTInter;
	/// <summary>
	/// Static, so only the first DisplayPobupMission call in an app run takes the start-game path.
	/// </summary>
	static bool isStartGame = true;

	/// <summary>
	/// Total stars needed, indexed by highest map minus one. The 36 entries limit the highest map
	/// to 1 through 36 when numberStartNeed indexes them.
	/// </summary>
	readonly int[] missionStar = { 0, 8, 11, 14, 18, 21, 25, 28, 32, 
		36, 40, 44, 48, 50, 54, 58, 62, 66, 68, 73, 78, 83, 86,
		93, 100, 110, 120, 130, 140, 148, 155, 160, 165, 170, 175, 180};

	#region init value

	/// <summary>
	/// The first instance survives scene loads; any later copy is destroyed.
	/// </summary>
	void Awake()
	{
		if(instan == null)
		{
			instan = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// The scene's copy on a return to the menu: the kept one goes on.
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// Shows nothing until map 2 is reached. When enough stars are held, the text depends on
	/// whether the newest map has been won.
	/// </summary>
	void DisplayPobupStartGame()
	{
		if(GameState.GetMapMax() > 1)
		{
			OnPobopUp();
			if(numberStartNeed() <= 0 )
			{
				// hien khi chi thang map
				if(GetMapWined() == GameState.GetMapMax()){
					SetColorText(lis_ColorWin[UnityEngine.Random.Range(0,lis_ColorWin.Count)]);
					textMission.text = "Congratulations you have unlocked map " + GameState.GetMapMax();
				}
				else{
					SetColorText(color_Mission);
					textMission.text = "You need to win map " + GameState.GetMapMax() + " to unlock map " + (GameState.GetMapMax() + 1 );
				}
			}
			else{
				MissionStar();
			}
		}
		else{
			OffPobopUp();
		}
	}

	/// <summary>
	/// Names the first map below 5 stars. If that map is the newest one and has no stars, the text
	/// asks to win it instead. If every map has 5 stars, the text is left as it was. Setting
	/// isFlick enables FlickerTextMission.
	/// </summary>
	void MissionStar()
	{
		isFlick = true;
		SetColorText(color_Mission);
		for( int i = 1; i<= GameState.GetMapMax(); i++)
		{
			if(GameState.GetStar(i) < 5)
			{
				Debug.Log("Map: " + i + " Star: " + GameState.GetStar(i));
				textMission.text = "You need to win 5 stars map " + i;
				if(i == GameState.GetMapMax() && GameState.GetStar(i) == 0)
				{
					textMission.text = "You need to win map " + GameState.GetMapMax() + " to unlock map " + (GameState.GetMapMax() + 1 );
				}
				break;
			}
		}
	}

	public void FlickerTextMission()
	{
		if(isFlick)
		{
			if(cor_FlickTex != null)
			{
				StopCoroutine(cor_FlickTex);
			}
			cor_FlickTex = StartCoroutine(FlickTextMission());
		}
	}

	/// <summary>
	/// Three on/off cycles of 0.05 s each, about 0.3 s in all, always ending visible.
	/// </summary>
	IEnumerator FlickTextMission()
	{
		for( int i =0; i<3; i++){
			textMission.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.05f);
			textMission.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.05f);
		}
		textMission.gameObject.SetActive(true);
	}

	public void OffPobopUp()
	{
		objBackGroundText.SetActive(false);
		textMission.gameObject.SetActive(false);
	}

	public void OnPobopUp()
	{
		objBackGroundText.SetActive(true);
		textMission.gameObject.SetActive(true);
		if(GameState.GetMapMax() <= 1)
		{
			SetColorText(color_Mission);
			textMission.text = "Please select map 1 for play tutorial.";
		}
	}

	public void SetStarMission( int numberStar)
	{
		PlayerPrefs.SetInt("starMission",numberStar);
	}

	public int GetStarMission()
	{
		// The default of -10 matches none of the codes, so the menu shows the banner without
		// changing its text.
		return PlayerPrefs.GetInt("starMission",-10);
	}
	/// <summary>
	/// Sets the color text.
	/// </summary>
	/// <param name="color">Color.</param>
	void SetColorText( Color color)
	{
		objBackGroundText.GetComponent<SpriteRenderer>().color = color;
		textMission.color = color;
	}

	public void SetMapWined ( int m){ 
		PlayerPrefs.SetInt("Wined",m);
    }
    private int GetMapWined (){
		return PlayerPrefs.GetInt("Wined",0);
    }

	public void DisplayPobupInternet()
	{
		// Toggling off then on restarts the text object. The alpha reset and the stopped coroutine
		// undo any earlier fade.
		textInternet.gameObject.SetActive(false);
		textInternet.gameObject.SetActive(true);

		Color coTexInter = textInternet.color;
		textInternet.color = new Color(coTexInter.r,coTexInter.g,coTexInter.b,1);

		textInternet.text = "You need to connect internet.";
		obj_BackGroundTextInternet.GetComponent<Image>().color = new Color(0,0,0,1);
		obj_BackGroundTextInternet.SetActive(true);
		if(coTInter != null)
		{
			StopCoroutine(coTInter);
		}
		coTInter = StartCoroutine(offTextInternetAuto());
	}

	IEnumerator offTextInternetAuto()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2.468f));
		// Lowers alpha by 0.02 per frame, about 50 frames from full, and clamps it to zero before
		// both objects are hidden.
		while(textInternet.color.a > 0)
		{
			textInternet.color -= new Color(0,0,0,0.02f);
			obj_BackGroundTextInternet.GetComponent<Image>().color -= new Color(0,0,0,0.02f);
			if(textInternet.color.a < 0)
			{
				Color coTexInter = textInternet.color;
				textInternet.color = new Color(coTexInter.r,coTexInter.g,coTexInter.b,0);
				obj_BackGroundTextInternet.GetComponent<Image>().color = new Color(0,0,0,0);
			}
			yield return null;
		}
		textInternet.gameObject.SetActive(false);
		obj_BackGroundTextInternet.SetActive(false);
	}
	#endregion

	public void DisplayPobupMission()
	{
		isFlick = false;
		if(isStartGame)
		{
			DisplayPobupStartGame();
			isStartGame = false;
		}

		else if(SceneManager.GetActiveScene().name == "Menu")
		{
			OnPobopUp();
			// hien khi win map
			if(GetStarMission() > youWin)
			{
				SetColorText(color_Mission);
				textMission.text = "You need add " + GetStarMission() + " stars to unlock map " + (GameState.GetMapMax() + 1 );
			}
			else if(GetStarMission() == youWin)
			{
				SetColorText(lis_ColorWin[UnityEngine.Random.Range(0,lis_ColorWin.Count)]);
				// The upper bound is exclusive, so the value runs from 1 to 11 and every case is
				// covered. Likewise 1 to 18 below.
				switch(UnityEngine.Random.Range(1,12))
				{
					case 1:
						textMission.text = "Perfect! Welcome to the next map.";
						break;
					case 2:
						textMission.text = "Great! You have passed this map " + (GameState.GetMapMax() - 1);
						break;
					case 3:
						textMission.text = "You have completed the task very well.";
						break;
					case 4:
						textMission.text = "Congratulations! you have complete the task at map " + (GameState.GetMapMax() - 1) ;
						break;
					case 5:
						textMission.text = "Excellent! Welcome to the map " + GameState.GetMapMax();
						break;
					case 6:
						textMission.text = "To achieve 5 stars at next map to be a big challenge.";
						break;
					case 7:
						textMission.text = "The real difficulties is waiting for you ahead.";
						break;
					case 8:
						textMission.text = "You've got a very good strategy.";
						break;
					case 9:
						textMission.text = "Congratulations! you have unlocked map " + GameState.GetMapMax();
						break;
					case 10:
						textMission.text = "Wonderful! You have passed map " + (GameState.GetMapMax() - 1);
						break;
					case 11:
						textMission.text = "Fantastic! You have completed the task.";
						break;
				}
			}
			// hien khi lose map
			else if(GetStarMission() == youLose)
			{
				SetColorText(lis_ColorFail[UnityEngine.Random.Range(0,lis_ColorFail.Count)]);
				switch(UnityEngine.Random.Range(1,19))
				{
					case 1:
						textMission.text = "Upgrate the field guns as soon as possible.";
						break;
					case 2:
						textMission.text = "Please use all the field guns.";
						break;
					case 3:
						textMission.text = "Use “hellfire” reasonably.";
						break;
					case 4:
						textMission.text = "Have a better strategy!";
						break;
					case 5:
						textMission.text = "Please observe the terrain carefully before playing.";
						break;
					case 6:
						textMission.text = "Note: Upgrate the field guns.";
						break;
					case 7:
						textMission.text = "Put the field guns into the most favorable position.";
						break;
					case 8:
						textMission.text = "Do not give up!";
						break;
					case 9:
						textMission.text = "“Get money” to get more the field guns.";
						break;
					case 10:
						textMission.text = "“Get coin” to get more items.";
						break;
					case 11:
						textMission.text = "Select “Target type” to elevate tatics.";
						break;
					case 12:
						textMission.text = "Focus on the feature of the field guns.";
						break;
					case 13:
						textMission.text = "Please use items.";
						break;
					case 14:
						textMission.text = "Try to change strategy.";
						break;
					case 15:
						textMission.text = "Do not forget time bombs in emergency situation.";
						break;
					case 16:
						textMission.text = "Do not forget helicopter in emergency situation.";
						break;
					case 17:
						textMission.text = "To win is not easy.";
						break;
					case 18:
						textMission.text = "Requires a better strategy to win.";
						break;
				}
			}
			else if(GetStarMission() == mapNotMax)
			{
				SetColorText(color_Mission);
				if(numberStartNeed() <= 0 )
				{
					// hien khi chi thang map
					textMission.text = "You need to win map " + GameState.GetMapMax() + " to unlock map " + (GameState.GetMapMax() + 1 );
				}
				else{
					MissionStar();
				}
			}
			
		}
		else{
			OffPobopUp();
		}
	}

	#region win
	/// <summary>
	/// When the newest map is won, it is recorded, and the equality check right after always holds,
	/// so CheckStar runs. Winning an older map counts only if the newest map was already won.
	/// </summary>
	public void SetAddMap( int mapIndex ){
		if(mapIndex == GameState.GetMapMax())
		{
			// thang map le
			SetMapWined(mapIndex);
			if(GetMapWined() == GameState.GetMapMax())
			{
				CheckStar();
			}
		}
		else if(GetMapWined() == GameState.GetMapMax())
		{
			// thang map chan khi da thang map cao nhat
			CheckStar();
			
		}
		else{
			// thang map chan khi chua thang map cao nhat
            SetStarMission(mapNotMax);
		}
    }

	void CheckStar()
	{
		if(numberStartNeed() <= 0)
		{
			GameState.SetMapMax(GameState.GetMapMax() + 1);
			SubmitScore();
			SetStarMission(youWin);
		}
		else{
			SetStarMission(numberStartNeed());
		}
	}

	/// <summary>
	/// Unread star counts default to 1 per map. Example: highest map 3 with stars 5, 4 and 1 gives
	/// 10, so 11 - 10 = 1 star is still needed.
	/// </summary>
	int numberStartNeed()
	{
		int totalStar = 0;
		int mapMax = GameState.GetMapMax();
		for( int i = 0; i < mapMax; i ++)
		{
			totalStar += PlayerPrefs.GetInt("NumberStar" + (i + 1),1);
		}
		return missionStar[mapMax - 1] - totalStar;
	}
	/// <summary>
	/// Submits the score.
	/// </summary>
	void SubmitScore()
	{
		AdMobClass.instan.RankSubmit();
	}
	#endregion

}
