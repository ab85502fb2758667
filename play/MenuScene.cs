using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Menu scene as its scene file held it: the map select (21 maps, ropes, target), the Play
/// button, the quit pop-up, the gift board and button, the warning overlay, the share and invite
/// buttons, the mission text (Pobup), the menu sounds and the service plug-ins.
/// One orthographic camera (size 5, 17.8 x 10 units) sees all of it.
/// </summary>
public static class MenuScene
{
	/// <summary>Maps on the map select (buttons "1".."MapCount" under "Map").</summary>
	public const int MapCount = 21;
	/// <summary>World x spacing of the map buttons.</summary>
	public const float MapSpacing = 2.5f;
	/// <summary>World x at which the highest unlocked map is shown.</summary>
	public const float TargetX = -3f;
	/// <summary>Where the quit pop-up and the gift board rest while hidden.</summary>
	public static readonly Vector3 HiddenPopup = new Vector3(0f, 12f, -5f);
	public static readonly Vector3 ShownPopup = new Vector3(0f, 0f, -5f);

	public static void BuildScene()
	{
		Services.Ensure();

		Camera cam = Build.Camera("Main Camera", 0f, 0f, 5f, 0f, null, "MainCamera");

		// ---- sounds ----
		GameObject soundObj = Build.Obj("SoundSceneBegin");
		SoundSceneBegin sound = Build.Add<SoundSceneBegin>(soundObj,
			"clipMusic", new AudioClip[] { Build.Clip("MusicMenu1", 120f), Build.Clip("MusicMenu2", 140f) },
			"sourceSingle", Build.Source(soundObj),
			"sourceMusic", Build.Source(soundObj));

		// ---- the mission text: the scene holds one at every load; Pobup keeps the first ----
		BuildPobup();

		// ---- the map select ----
		GameObject selectMap = Build.Obj("SelectMap");
		Animator selectAnim = selectMap.AddComponent<Animator>();
		Transform posGooglePlus = Build.Obj("PosGooglePlus", selectMap.transform, 7.5f, -4.2f).transform;
		Build.Add<SetAnimationNextScene>(selectMap, "posGooglePlus", posGooglePlus);
		Build.Add<SoundWellCome>(selectMap,
			"clipCloseWellCome", Build.Clip("CloseWellCome"),
			"clipOpenWellCome", Build.Clip("OpenWellCome"));
		selectMap.AddComponent<CloseShowIntertitial>();
		// The select-map clips: opening ends in FinishAnimationSelectMap, closing (a map chosen) shows
		// an interstitial and then loads SceneLoading; the open and close sounds play on the way.
		selectAnim.AddEvent("isSelectMap", true, 0.2f, "SoundOpenWellCome");
		selectAnim.AddEvent("isSelectMap", true, 1f, "FinishAnimationSelectMap");
		selectAnim.AddEvent("isClose", true, 0.1f, "OffPopup");
		selectAnim.AddEvent("isClose", true, 0.2f, "SoundCloseWellCome");
		selectAnim.AddEvent("isClose", true, 0.5f, "ShowIntertitial");
		selectAnim.AddEvent("isClose", true, 1f, "WhenCloseLoadScenePlay");

		// The strip of maps: children 0..20 are the maps 1..21 (ControllerSeneBegin indexes them).
		GameObject map = Build.Obj("Map", selectMap.transform, 0f, 0f, 0f);
		map.AddComponent<Rigidbody2D>();
		for (int i = 1; i <= MapCount; i++)
		{
			float y = (i % 2 == 1) ? 0.8f : -0.8f;
			SpriteRenderer btn = Build.SpriteObj(i.ToString(), map.transform, MapSpacing * (i - 1), y);
			btn.sprite = Build.Sprite("MapLocked");
			Build.Box(btn.gameObject, 1f, 1f);
			// The map's number, drawn on its button.
			btn.gameObject.AddComponent<TextMesh>().text = i.ToString();
			Build.SpriteObj("Star", btn.transform, 0f, -0.6f);
			Build.SpriteObj("Finished", btn.transform, 0f, 0f, false);
		}
		// Another game's icon at the end of the strip.
		GameObject defense99 = Build.SpriteObj("Defense99", map.transform, MapSpacing * MapCount, 0f).gameObject;
		Build.Box(defense99, 1.2f, 1.2f);
		// Ropes between map i and i+1.
		GameObject rope = Build.Obj("Rope", map.transform, 0f, 0f, 0.5f);
		for (int i = 1; i < MapCount; i++)
		{
			SpriteRenderer r = Build.SpriteObj("Rope" + i, rope.transform, MapSpacing * (i - 1) + MapSpacing / 2f, 0f);
			r.sprite = Build.Sprite("RopeEmpty");
		}
		GameObject target = Build.SpriteObj("Target", map.transform, 0f, 0f).gameObject;
		target.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		Animator targetAnim = target.AddComponent<Animator>();
		targetAnim.SetBool("isTargetNormal", true);
		targetAnim.enabled = false;
		Transform positionDisplayTarget = Build.Obj("PositionDisplayTarget", selectMap.transform, TargetX, 0f).transform;

		// The strip is dragged along x; anchors and the resting band in world x.
		float last = -MapSpacing * (MapCount - 1);
		Transform anchorLeft = Build.Obj("PosAnchorLeft", selectMap.transform, TargetX + last - 4f, 0f).transform;
		Transform anchorRight = Build.Obj("PosAnchorRight", selectMap.transform, TargetX + 4f, 0f).transform;
		Transform moveLeft = Build.Obj("PosMoveLeft", selectMap.transform, TargetX + last - 0.5f, 0f).transform;
		Transform moveRight = Build.Obj("PosMoveRight", selectMap.transform, TargetX + 0.5f, 0f).transform;
		GameObject swipe = Build.Obj("SwipeMap");
		Build.Add<SwipeMap1>(swipe,
			"stypeSwipe", StypeSwipe.X,
			"speed", 5f,
			"force", 5f,
			"selectMapObject", map,
			"posAnchorLeft", anchorLeft,
			"posAnchorRight", anchorRight,
			"posMoveLeft", moveLeft,
			"posMoveRight", moveRight);

		// Friend avatar: child 0 the picture, child 1 the name.
		GameObject face = Build.Obj("ObjFace");
		Build.SpriteObj("Avatar", face.transform, 0f, 0.2f);
		Build.Text("Name", face.transform, 0f, -0.5f, "");
		EngineHost.Prefab(face);

		Sprite[] ropeSprites = new Sprite[5];
		for (int i = 0; i < ropeSprites.Length; i++)
		{
			ropeSprites[i] = Build.Sprite("Rope" + i);
		}
		Sprite[] stars = new Sprite[5];
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = Build.Sprite("Star" + (i + 1));
		}
		Build.Add<ControllerSeneBegin>(Build.Obj("ControllerSeneBegin"),
			"pre_ObjFace", face,
			"objRope", rope,
			"arr_Sprite", ropeSprites,
			"objectTarget", target,
			"objectSelectMap", map,
			"spriteMapTarget", Build.Sprite("MapTarget"),
			"spriteMapFinished", Build.Sprite("MapFinished"),
			"spriteStar", stars,
			"positionDisplayTarget", positionDisplayTarget,
			"lis_MapDifficle", new List<int> { 6, 12, 21 });

		// ---- buttons ----
		GameObject play = Build.Obj("ButtonPlay", null, 0f, -3.4f, -1f);
		play.AddComponent<SpriteRenderer>().sprite = Build.Sprite("ButtonPlay");
		play.AddComponent<TextMesh>().text = "Play";
		Build.Box(play, 3f, 1.2f);

		GameObject shot = Build.SpriteObj(NameButtonFaceSceneBegin.btnScreenShot, null, 7.6f, 4.2f).gameObject;
		Build.Box(shot, 1.2f, 1f);
		GameObject invite = Build.SpriteObj(NameButtonFaceSceneBegin.btnInvite, null, 7.6f, 2.9f).gameObject;
		Build.Box(invite, 1.2f, 1f);
		GameObject iconDefense2 = Build.SpriteObj("IconDefense2", null, -7.6f, 4.2f, false).gameObject;
		Build.Box(iconDefense2, 1.2f, 1f);

		// The warning shown when the clock was turned back (Gift); BtnOffWarning closes it.
		GameObject hack = Build.Obj("PobupHack", null, 0f, 0f, -8f, false);
		hack.AddComponent<SpriteRenderer>().sprite = Build.Sprite("BoardWarning");
		Build.Text("TextWarning", hack.transform, 0f, 1f, "The phone's clock was turned back: no gift.");
		GameObject offWarning = Build.Text("BtnOffWarning", hack.transform, 0f, -1.5f, "OK").gameObject;
		Build.Box(offWarning, 2f, 1f);

		// The gift button (its timer below it) and its board.
		GameObject gift = Build.SpriteObj(NameButtonFaceSceneBegin.btnGift, null, -7.6f, -3.9f).gameObject;
		Build.Box(gift, 1.2f, 1.2f);
		GameObject note = Build.SpriteObj("NoteGift", gift.transform, 0.5f, 0.5f, false).gameObject;
		TextMesh giftTime = Build.Text("TextTimeGift", gift.transform, 0f, -0.8f, "");
		Build.Add<Gift>(gift,
			"objNote", note,
			"tex_Time", giftTime,
			"colorWait", new Color(0.5f, 0.5f, 0.5f, 1f),
			"hourTarget", 8,
			"hourDegreaseVideo", 2,
			"objPobupHack", hack);

		GameObject boardGift = Build.Obj("BoardGift");
		boardGift.transform.position = HiddenPopup;
		boardGift.AddComponent<SpriteRenderer>().sprite = Build.Sprite("BoardGift");
		GameObject textGift = Build.Text("TextGift", boardGift.transform, 0f, 1.2f, "Play the gift map and win 5 times the coins!", false).gameObject;
		GameObject textGiftEven = Build.Text("TextGiftEven", boardGift.transform, 0f, 1.2f, "Gift event: play the gift map for a big prize!", false).gameObject;
		GameObject textDegrease = Build.Text("TextDegreaseTime", boardGift.transform, 0f, 1.2f, "Watch a video to wait 2 hours less?", false).gameObject;
		GameObject giftYes = Build.Text(NameButtonFaceSceneBegin.btnGiftYes, boardGift.transform, -2f, -1.2f, "Yes").gameObject;
		giftYes.transform.localPosition = new Vector3(-2f, -1.2f, -1f);
		Build.Box(giftYes, 2f, 1f);
		GameObject giftNo = Build.Text(NameButtonFaceSceneBegin.btnGiftNo, boardGift.transform, 2f, -1.2f, "No").gameObject;
		giftNo.transform.localPosition = new Vector3(2f, -1.2f, -1f);
		Build.Box(giftNo, 2f, 1f);

		// The quit pop-up, hidden above the screen until Escape.
		GameObject pobUp = Build.Obj("PobupQuit");
		pobUp.transform.position = HiddenPopup;
		pobUp.AddComponent<SpriteRenderer>().sprite = Build.Sprite("BoardQuit");
		Build.Text("TextQuit", pobUp.transform, 0f, 1.2f, "Do you want to quit the game?");
		GameObject yes = Build.Text("Yes", pobUp.transform, -2f, -1.2f, "Yes").gameObject;
		yes.transform.localPosition = new Vector3(-2f, -1.2f, -1f);
		Build.Box(yes, 2f, 1f);
		GameObject more = Build.Text("Moregame", pobUp.transform, 2f, -1.2f, "More games").gameObject;
		more.transform.localPosition = new Vector3(2f, -1.2f, -1f);
		Build.Box(more, 2f, 1f);
		Transform posAppear = Build.Obj("PosAppearPobUp").transform;
		posAppear.position = ShownPopup;
		Transform posEnable = Build.Obj("PosEnablePobUp").transform;
		posEnable.position = HiddenPopup;

		// The flash of a screenshot.
		GameObject flash = Build.SpriteObj("WhenScreenShot", null, 0f, 0f, false).gameObject;
		flash.transform.localPosition = new Vector3(0f, 0f, -9f);

		Build.Add<ButtonSceneBegin>(Build.Obj("ButtonSceneBegin"),
			"pobUp", pobUp,
			"posAppearPobUp", posAppear,
			"posEnablePobUp", posEnable,
			"objHack", hack,
			"objIconDefense2", iconDefense2,
			"boardGift", boardGift,
			"textGift", textGift,
			"textGiftEven", textGiftEven,
			"textDegreaseTime", textDegrease,
			"clipButton", Build.Clip("Button", 0.2f),
			"SelectMap", selectMap,
			"target", target,
			"cameraView", cam,
			"obj_WhenScreenShot", flash,
			"clipTakeScreenShot", Build.Clip("TakeScreenShot", 0.5f));
	}

	/// <summary>
	/// The mission pop-up: a background and the mission text, and the "no internet" text with its
	/// background (UI texts on a screen canvas). Pobup keeps itself across scene loads.
	/// </summary>
	static void BuildPobup()
	{
		GameObject pobupObj = Build.Obj("Pobup");
		GameObject background = Build.SpriteObj("BackGroundText", pobupObj.transform, 0f, -2.6f, false).gameObject;
		GameObject mission = Build.Obj("TextMission", pobupObj.transform, 0f, -2.6f, 0f, false);
		Text textMission = mission.AddComponent<Text>();
		textMission.text = "";
		GameObject internetBack = Build.Obj("BackGroundTextInternet", pobupObj.transform, 0f, 2f, 0f, false);
		internetBack.AddComponent<Image>();
		GameObject internet = Build.Obj("TextInternet", pobupObj.transform, 0f, 2f, 0f, false);
		Text textInternet = internet.AddComponent<Text>();
		textInternet.text = "";
		Build.Add<Pobup>(pobupObj,
			"lis_ColorWin", new List<Color> { new Color(1f, 0.9f, 0.2f, 1f), new Color(0.3f, 1f, 0.3f, 1f) },
			"lis_ColorFail", new List<Color> { new Color(1f, 0.4f, 0.3f, 1f), new Color(1f, 0.6f, 0.2f, 1f) },
			"textMission", textMission,
			"textInternet", textInternet,
			"obj_BackGroundTextInternet", internetBack,
			"objBackGroundText", background,
			"color_Mission", new Color(1f, 1f, 1f, 1f));
	}
}

/// <summary>
/// The service plug-ins' objects (ads, rewarded video, Facebook). Each keeps its first instance
/// across scene loads, so a scene builds one only when none is alive.
/// </summary>
public static class Services
{
	public static void Ensure()
	{
		if (AdMobClass.instan == null)
		{
			global::Build.Obj("AdMobClass").AddComponent<AdMobClass>();
		}
		if (AdColonyControllerB.instan == null)
		{
			global::Build.Obj("AdColonyControllerB").AddComponent<AdColonyControllerB>();
		}
		if (FBManager.instan == null)
		{
			global::Build.Obj("FBManager").AddComponent<FBManager>();
		}
	}
}
