using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GamePlay scene as its scene file held it. Five orthographic cameras, each looking at its own
/// region of the world: the main camera (HUD labels, CameraController) with the map's
/// zoom camera "CameraZoomMove" under it, CameraBuy (the buy buttons), CameraNGUI (pause, faster,
/// wave and setting buttons) and CameraButton (items, shop, gun menu: ShopBuilder and GunBuilder;
/// the setting and end-game panel). GameController, ButtonGame, SoundManager, TutoClickVideo,
/// CameraController, TestTimeDeltatime and the service plug-ins are set up here; the maps come from
/// MapBuilder.
/// </summary>
public static class GamePlayScene
{
	public const float BuyX = 100f;
	public const float NguiX = 300f;
	public const float ButtonX = 400f;

	/// <summary>Screen row (world y) of the buy buttons, and x of buy button i (1..8) relative to CameraBuy.</summary>
	public const float BuyY = -4.3f;
	public static float BuyButtonX(int i) { return -5.2f + (i - 1) * 1f; }

	/// <summary>Names of the end-game panel's six buttons as the scene first has them (GameController renames them).</summary>
	public static readonly string[] EndButtonNames = { "Restart Mission", "Back Map", "Rate Game", "More_Game", "InviteFace", "FaceBook" };
	static readonly string[] EndButtonTexts = { "Restart Mission", "Back Map", "Rate Game", "More Games", "Invite Friends", "Facebook" };

	/// <summary>Columns (x relative to CameraButton) and rows (y) of the setting / end panel's buttons.</summary>
	public static readonly float[] PanelX = { -4.8f, -2.6f, -0.4f, 1.8f };
	public const float PanelTop1 = 3.55f, PanelTop2 = 2.85f, PanelBottom1 = -2.85f, PanelBottom2 = -3.55f;
	public const float PanelButtonWidth = 2f, PanelButtonHeight = 0.6f;

	/// <summary>Starting money per map (index = map number; index 0 is not used; maps past the end get 120).</summary>
	public static readonly int[] SetMoney = {
		0, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200,
		210, 220, 230, 240, 250, 260, 270, 280, 290, 300 };

	public static void BuildScene()
	{
		Services.Ensure();

		// ---------------- cameras ----------------
		Camera mainCam = Build.Camera("Main Camera", 0f, 0f, 5f, 0f, null, "MainCamera");
		Camera zoomCam = Build.Camera("CameraZoomMove", 0f, 0f, 1f, 1f, mainCam.transform);
		VibrateCamera vibrate = Build.Add<VibrateCamera>(zoomCam.gameObject);
		Camera buyCam = Build.Camera("CameraBuy", BuyX, 0f, 5f, 2f);
		Camera nguiCam = Build.Camera("CameraNGUI", NguiX, 0f, 5f, 4f);
		Camera buttonCam = Build.Camera("CameraButton", ButtonX, 0f, 5f, 5f);

		// UiGame (made by the shop) must wake before GameController, which uses it in Awake.
		ShopBuilder.Build(buttonCam, zoomCam, buyCam);
		MenuButtonParameter gunMenu = GunBuilder.BuildGunMenu(buttonCam, zoomCam);

		// ---------------- sounds ----------------
		GameObject soundObj = Build.Obj("SoundManager");
		AudioSource[] singles = new AudioSource[6];
		for (int i = 0; i < singles.Length; i++)
		{
			singles[i] = Build.Source(soundObj);
		}

		// ---------------- HUD (main camera) ----------------
		GameObject hud = Build.Obj("HUD");
		TextMesh labelWave = Build.Text("LabelWave", hud.transform, 4.4f, 4.6f, "");
		TextMesh labelMap = Build.Text("LabelMap", hud.transform, 7.4f, 4.6f, "");
		TextMesh labelHealth = Build.Text("LabelHealth", hud.transform, 4.4f, 3.9f, "");
		TextMesh labelMoney = Build.Text("LabelMoney", hud.transform, 7.4f, 3.9f, "");
		TextMesh labelGcoin = Build.Text("LabelGcoin", hud.transform, 7.4f, 3.2f, "");
		GameObject backgroundNumberEnemy = Build.SpriteObj("BackgroundTextNumberEnemy", hud.transform, 4.4f, 3.2f, false).gameObject;
		TextMesh numberEnemy = Build.Text("TextNumberEnemyInWave", hud.transform, 4.4f, 3.2f, "");
		GameObject iconBoat = Build.SpriteObj("IconBoat", hud.transform, 3.4f, 3.2f, false).gameObject;
		TextMesh labelCountTime = Build.Text("LabelCountTimeNextWave", hud.transform, 0f, 3.6f, "");
		GameObject alarm = Build.Text("Alarm", hud.transform, 0f, 2.8f, "Alarm! Enemies near the base!", false).gameObject;
		GameObject alarmNewWave = Build.Text("AlarmNewWaveEnemy", hud.transform, 0f, 2.2f, "Enemies are coming!", false).gameObject;

		// ---------------- buy buttons (CameraBuy) ----------------
		GameObject buyParent = Build.Obj("BuyFireCreacker", null, BuyX, 0f);
		GameObject[] buyButtons = new GameObject[8];
		GameObject posBuyParent = Build.Obj("PositionBuyFireCreacker");
		Transform[] posBuy = new Transform[8];
		for (int i = 1; i <= 8; i++)
		{
			GameObject b = Build.Obj("Button_BuyFireCreacker" + i, buyParent.transform, BuyButtonX(i), BuyY, -1f);
			b.AddComponent<UITexture>().mainTexture = Build.Tex("TextureBuyFireCreacker" + i);
			if (i <= 2 || i == 8)
			{
				// Slots 0 and 1 and the helicopter are always open; the others (3..7, the time bomb last)
				// get their collider when their map opens them.
				b.AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0f);
			}
			else
			{
				Build.SpriteObj("Lock", b.transform, 0f, 0f);
			}
			buyButtons[i - 1] = b;
			posBuy[i - 1] = Build.Obj("PositionBuy" + i, posBuyParent.transform, BuyButtonX(i), BuyY).transform;
		}
		// The bar behind the NGUI buttons' row: a press on pause, faster, wave or setting is not a press
		// on empty space (which would slide the item panel, ButtonShop, or close the setting panel,
		// ButtonGame).
		GameObject barTop = Build.Obj("BarTop", buyParent.transform, -0.75f, 4.4f, 1f);
		Build.Box(barTop, 6.6f, 0.9f);
		List<ButtonFireSprite> buttonFireSprite = new List<ButtonFireSprite>();
		for (int i = 1; i <= 6; i++)
		{
			GameObject price = Build.Obj("PriceBuyFireCreacker" + i, buyParent.transform, BuyButtonX(i), BuyY + 0.7f);
			price.AddComponent<UILabel>().text = GunBuilder.Prices[i - 1] + "$";
			buttonFireSprite.Add(new ButtonFireSprite { buttonBuyFire = buyButtons[i - 1], moneyBuyFireText = price, moneyBuy = GunBuilder.Prices[i - 1] });
		}
		UILabel percent7 = Build.Obj("PercentageFireCreacker7", buyParent.transform, BuyButtonX(7), BuyY + 0.7f).AddComponent<UILabel>();
		percent7.text = "0%";
		UILabel number7 = Build.Obj("TextNumberFireCreacker7", buyParent.transform, BuyButtonX(7), BuyY + 1.3f).AddComponent<UILabel>();
		number7.text = "0";
		UILabel percent8 = Build.Obj("PercentageFireCreacker8", buyParent.transform, BuyButtonX(8), BuyY + 0.7f).AddComponent<UILabel>();
		percent8.text = "0%";

		// The map 1 tutorial hand: shown over the first buy button, its child animated to the free places.
		GameObject hand = Build.Obj("Hand", null, BuyX + BuyButtonX(1), BuyY, -3f, false);
		GameObject handAnim = Build.Obj("HandAnimation", hand.transform, 0f, 0.9f);
		handAnim.AddComponent<Animator>();
		handAnim.AddComponent<TextMesh>().text = "Drag this gun onto the land";
		GameObject tutorialPlaces = Build.Obj("PosTutorialPut");
		List<Transform> places = MapBuilder.BuildTutorialPlaces(tutorialPlaces.transform);

		// ---------------- NGUI buttons (CameraNGUI) ----------------
		UIButton buttonWave = NguiButton("ButtonWave", -3f);
		UIButton buttonPause = NguiButton("ButtonPause", -1.5f);
		UIButton buttonFaster = NguiButton("ButtonFaster", 0f);
		UIButton buttonSetting = NguiButton("ButtonSetting", 1.5f);
		TextureUIButton textures = new TextureUIButton
		{
			textureUIButtonDefault = new TexttureUIButtonDefault
			{
				buttonNewWaveOn = Build.Tex("NewWaveOn"),
				buttonPauseOn = Build.Tex("PauseOn"),
				buttonFaster1x = Build.Tex("Faster1x"),
				buttonSettingOn = Build.Tex("SettingOn"),
			},
			textureUIButtonClicked = new TexttureUIButtonClicked
			{
				buttonNewWaveOff = Build.Tex("NewWaveOff"),
				buttonPauseOff = Build.Tex("PauseOff"),
				buttonFaster2x = Build.Tex("Faster2x"),
				buttonSettingOff = Build.Tex("SettingOff"),
			},
		};
		buttonWave.GetComponent<UITexture>().mainTexture = textures.textureUIButtonDefault.buttonNewWaveOn;
		buttonPause.GetComponent<UITexture>().mainTexture = textures.textureUIButtonDefault.buttonPauseOn;
		buttonFaster.GetComponent<UITexture>().mainTexture = textures.textureUIButtonDefault.buttonFaster1x;
		buttonSetting.GetComponent<UITexture>().mainTexture = textures.textureUIButtonDefault.buttonSettingOn;

		// ---------------- setting / end-game panel (CameraButton) ----------------
		GameObject youLose = Build.Obj("YouLose", null, ButtonX, 0f, -2f, false);
		GameObject board = Build.SpriteObj("Board", youLose.transform, 0f, 0f).gameObject;
		GameObject endButtons = Build.Obj("ButtonsEndGame", board.transform, 0f, 0f, -1f);
		// The panel's buttons keep out of the central area (a tap there is empty space), of the item
		// column (x -8..-6 of CameraButton) and of the gun menu (x 3..8.5): two rows at the top, two at
		// the bottom, x -5.8..2.8.
		float[] endX = { PanelX[0], PanelX[1], PanelX[2], PanelX[0], PanelX[1], PanelX[2] };
		float[] endY = { PanelTop1, PanelTop1, PanelTop1, PanelTop2, PanelTop2, PanelTop2 };
		GameObject[] ends = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			ends[i] = PanelButton(EndButtonNames[i], endButtons.transform, endX[i], endY[i], EndButtonTexts[i], PanelButtonWidth);
		}
		Build.SpriteObj("MarkPause", board.transform, 0f, 2.2f);
		GameObject soundNormal = PanelButton("Button_SoundNormal", board.transform, PanelX[0], PanelBottom1, "", PanelButtonWidth);
		GameObject soundTrack = PanelButton("Button_SoundTrack", board.transform, PanelX[1], PanelBottom1, "", PanelButtonWidth);
		GameObject getMoney = PanelButton("Button_GetMoney", board.transform, PanelX[2], PanelBottom1, "Get Money", PanelButtonWidth);
		PanelButton("Button_Shop", board.transform, PanelX[3], PanelBottom1, "Shop", PanelButtonWidth);
		PanelButton("ButtonLeaderBoard", board.transform, PanelX[0], PanelBottom2, "Leaderboard", PanelButtonWidth);
		GameObject hintGetMoney = Hint("TutoButtonGetMoney", board.transform, PanelX[2], -2.2f, "hint: Get Money");
		GameObject hintShop = Hint("TutoButtonShop", board.transform, PanelX[3], -2.2f, "hint: Shop");
		GameObject hintFace = Hint("TutoButtonFace", board.transform, PanelX[2], 2.2f, "hint: Facebook");
		GameObject stars = Build.Obj("Stars", youLose.transform, 0f, 1f);
		for (int i = 0; i < 5; i++)
		{
			Build.SpriteObj("Star" + (i + 1), stars.transform, -2f + i, 0f, false);
		}
		TextMesh texGcoinWin = Build.Text("TextGCoinWin", youLose.transform, 0f, -0.3f, "", false);
		GameObject noteRate = Build.Text("NoteRate", youLose.transform, PanelX[3], PanelTop2, "Rate us 5 stars!", false).gameObject;

		// The screenshot button shows while paused or at the end; FixPosButton brings it in front.
		GameObject btnShot = Build.Obj("ButtonScreenShot", null, ButtonX + PanelX[3], PanelTop1, -1f, false);
		Build.SpriteObj("Light", btnShot.transform);
		btnShot.AddComponent<TextMesh>().text = "Screenshot";
		Build.Box(btnShot, PanelButtonWidth, PanelButtonHeight);
		Build.Add<FixPosButton>(buttonCam.gameObject, "button", new Transform[] { btnShot.transform });
		GameObject flash = Build.SpriteObj("WhenScreenShot", null, ButtonX, 0f, false).gameObject;
		flash.transform.localPosition = new Vector3(ButtonX, 0f, -9f);

		// ---------------- hints of TutoClickVideo ----------------
		GameObject hintSetting = Hint("TutoButtonSetting", null, NguiX + 1.5f, 3.6f, "hint: Setting");
		GameObject hintShopGcoin = Hint("TutoButtonShopGcoin", null, ButtonX + 3f, 3.8f, "hint: Coins");
		GameObject hintGetGcoin = Hint("TutoButtonGetGcoin", null, ButtonX + 3f, -3.8f, "hint: Get coins");
		GameObject childGetGcoin = Build.SpriteObj("ChildGetGcoin", null, ButtonX + 3f, -3.8f).gameObject;

		// ---------------- welcome panels ----------------
		GameObject wellcomOpen = Build.Obj("WellcomOpen", null, 0f, 0f, -8f);
		Animator openAnim = wellcomOpen.AddComponent<Animator>();
		Build.Add<SoundWellComeScenePlay>(wellcomOpen,
			"clipCloseWellCome", Build.Clip("CloseWellCome"),
			"clipOpenWellCome", Build.Clip("OpenWellCome"));
		openAnim.AddEvent(null, null, 0.1f, "SoundOpenWellCome");
		GameObject wellcomClose = Build.Obj("WellcomClose", null, 0f, 0f, -8f, false);
		Animator closeAnim = wellcomClose.AddComponent<Animator>();
		Build.Add<SoundWellComeScenePlay>(wellcomClose,
			"clipCloseWellCome", Build.Clip("CloseWellCome"),
			"clipOpenWellCome", Build.Clip("OpenWellCome"));
		closeAnim.AddEvent(null, null, 0.1f, "SoundCloseWellCome");

		// ---------------- SoundManager ----------------
		Build.Add<SoundManager>(soundObj,
			"sourceLoopLaze", Build.Source(soundObj),
			"sourceLoopSlow", Build.Source(soundObj),
			"sourceLoopBurnFire", Build.Source(soundObj),
			"sourceLoopLight", Build.Source(soundObj),
			"musicSource", Build.Source(soundObj),
			"arrSourceSinger", singles,
			"clipMusic", new AudioClip[] { Build.Clip("MusicGame1", 150f), Build.Clip("MusicGame2", 170f) },
			"clipUpLevel", Build.Clip("UpLevel"),
			"clipUpComplete", Build.Clip("UpComplete"),
			"clipHellFire", Build.Clip("HellFire"),
			"clipButtonTargetNearest", Build.Clip("TargetNearest"),
			"clipButtonTargetStrongest", Build.Clip("TargetStrongest"),
			"clipButtonTargetWeakest", Build.Clip("TargetWeakest"),
			"clipButtonSell", Build.Clip("Sell"),
			"textButtonSoundNormal", soundNormal.GetComponent<TextMesh>(),
			"textButtonSoundTrack", soundTrack.GetComponent<TextMesh>());

		// ---------------- GameController ----------------
		GameObject fireCrackerParent = Build.Obj("FireCreackerParent");
		Build.Add<GameController>(Build.Obj("GameController"),
			"tex_GCoin", texGcoinWin,
			"objNoteRate", noteRate,
			"setMoney", SetMoney,
			"timeEndGame", 2f,
			"clipWin", Build.Clip("Win", 2f),
			"clipStarWin", Build.Clip("StarWin", 0.3f),
			"clipGCoinWin", Build.Clip("GCoinWin", 0.1f),
			"clipFalse", Build.Clip("False", 2f),
			"numberRoadRandom", 0,
			"widthRoad", 0.5f,
			"objectMap", MapBuilder.BuildMapPrefabs(),
			"colorButtonFireNotMoney", new Color(0.4f, 0.4f, 0.4f, 1f),
			"youLose", youLose,
			"textGetHealt", getMoney.GetComponent<TextMesh>(),
			"objectAlarm", alarm,
			"alarmNewWaveEnemy", alarmNewWave,
			"objHand", hand,
			"obj_BackgroundTextNumberEnemy", backgroundNumberEnemy,
			"objIconBoat", iconBoat,
			"labelGcoin", labelGcoin,
			"labelMoney", labelMoney,
			"labelHealth", labelHealth,
			"labelWave", labelWave,
			"labelCountTimeNextWave", labelCountTime,
			"tex_NumberEnemyInWave", numberEnemy,
			"labelMap", labelMap,
			"spriteWin", Build.Sprite("BoardWin"),
			"spritePause", Build.Sprite("BoardPause"),
			"spriteYouLose", Build.Sprite("BoardYouLose"),
			"clipNewWave", Build.Clip("NewWave", 1f),
			"idAchievement", new List<string>(),
			"helth", 30,
			"buttonFireSprite", buttonFireSprite,
			"lis_PosTutorialPut", places,
			"layerFireCracker", 1 << 10);

		// ---------------- ButtonGame ----------------
		Build.Add<ButtonGame>(Build.Obj("ButtonGame"),
			"clipButton", Build.Clip("Button", 0.2f),
			"clipTakeScreenShot", Build.Clip("TakeScreenShot", 0.5f),
			"clipButtonBuyFireCracker", Build.Clip("BuyFireCracker", 0.3f),
			"clipNextWave", Build.Clip("NextWave", 1f),
			"obj_BtnScreenShot", btnShot,
			"obj_WhenScreenShot", flash,
			"mapUnlockFireCracker7", GunBuilder.MapUnlockBomb,
			"time100FireCreacker7", 20f,
			"time100FireCreacker8", 40f,
			"fireCreackerPrise", GunBuilder.Prices,
			"objectBuyFireCreaker", buyParent,
			"objectOpenBuyFireCreaker", buyButtons.Take(7).ToArray(),
			"fireCreackerObjectStart", GunBuilder.BuildStarters(),
			"positionBuyFireCreacker", posBuy,
			"textureButtonBomb", buyButtons[6].GetComponent<UITexture>(),
			"textureButtonFly", buyButtons[7].GetComponent<UITexture>(),
			"percentageFireCreacker7", percent7,
			"percentageFireCreacker8", percent8,
			"textNumberFC7", number7,
			"cameraButtonFireCreacker", buttonCam,
			"cameraButtonFireCreacker1", buyCam,
			"objectFireCreackerParent", fireCrackerParent,
			"buttonPause", buttonPause,
			"buttonFaster", buttonFaster,
			"buttonWave", buttonWave,
			"buttonSetting", buttonSetting,
			"wellcomClose", wellcomClose,
			"textureUIButton", textures,
			"colorButtonEndGame", new Color(0.6f, 0.6f, 0.6f, 1f));

		// ---------------- TutoClickVideo ----------------
		Build.Add<TutoClickVideo>(Build.Obj("TutoClickVideo"),
			"btnChildGetGcoin", childGetGcoin,
			"tutoButtonSetting", hintSetting,
			"tutoButtonGetMoney", hintGetMoney,
			"tutoButtonShop", hintShop,
			"tutoButtonShopGcoin", hintShopGcoin,
			"tutoButtonGetGcoin", hintGetGcoin,
			"tutoButtonFace", hintFace);

		// ---------------- CameraController ----------------
		Build.Add<CameraController>(mainCam.gameObject,
			"maxZoomSize", 6.6667f,
			"pixelWidthMap", 2000f,
			"pixelHeightMap", 1200f,
			"objHand", hand,
			"buttonFireNormal", buyButtons[0].transform,
			"cameraButton", buttonCam.gameObject,
			"cameraZoom", zoomCam.gameObject,
			"minZoomSize", 1f,
			"vibrateCameraScript", vibrate);

		// ---------------- frame-time test ----------------
		Build.Add<TestTimeDeltatime>(Build.Obj("TestTimeDeltatime"), "maxTime", 30);
	}

	/// <summary>An NGUI button in the CameraNGUI region's top row: UIButton, UITexture, BoxCollider.</summary>
	static UIButton NguiButton(string name, float x)
	{
		GameObject go = Build.Obj(name, null, NguiX + x, 4.4f, -1f);
		go.AddComponent<UITexture>();
		Build.Box(go, 1.2f, 0.8f);
		return go.AddComponent<UIButton>();
	}

	/// <summary>A panel button: BoxCollider, a TextMesh, child 0 a SpriteRenderer (lit when pressed).</summary>
	static GameObject PanelButton(string name, Transform parent, float x, float y, string text, float width)
	{
		GameObject go = Build.Obj(name, parent, x, y, -0.5f);
		go.AddComponent<TextMesh>().text = text;
		Build.SpriteObj("Light", go.transform);
		Build.Box(go, width, PanelButtonHeight);
		return go;
	}

	/// <summary>A tutorial hint (hidden until TutoClickVideo shows it).</summary>
	static GameObject Hint(string name, Transform parent, float x, float y, string text)
	{
		GameObject go = Build.Text(name, parent, x, y, text, false).gameObject;
		return go;
	}
}
