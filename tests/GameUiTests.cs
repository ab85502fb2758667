/*
 * Checks GamePlay's user interface through the same Host commands as the battle tests: items and
 * their gift badges, the item shop and its coin tab, pause, faster and the setting panel,
 * end-screen buttons, the zoom camera, rewarded-video hints and map 1's tutorial. Most tests open
 * a map with Session.Map and optional PlayerPrefs pairs; Loaded goes through the menu instead so
 * the level's first frames can be seen. Lose and Win play maps 7 and 2 until the end panel's Back
 * Map label shows, and several tests then press its buttons. Results are read from label text,
 * Time.timeScale, PlayerPrefs and the text each Run returns.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>GamePlay's items, shop, pause / faster / setting panel, end-screen buttons, camera, video hints and the map 1 tutorial.</summary>
public class GameUiTests
{
	static int Money() { return int.Parse(Session.Text("LabelMoney").TrimEnd('$')); }

	/// <summary>
	/// Invariant culture keeps a decimal point in the command whatever the machine's culture, so
	/// (-2.5, 1.1) gives "-2.5 1.1".
	/// </summary>
	static string At(Vector3 p) { return System.FormattableString.Invariant($"{p.x} {p.y}"); }

	/// <summary>Map chosen on the Menu; returns on the first frames of GamePlay.</summary>
	static Host Loaded(int map, params object[] prefs)
	{
		// Adds MapMax so the chosen map is unlocked, then polls for up to 200 × 0.05 s = 10 s. It
		// returns even if GamePlay has not become active.
		Host h = Session.Menu(prefs.Concat(new object[] { "MapMax", map }).ToArray());
		h.Run("click ButtonPlay");
		h.Run("wait 2");
		h.Run("click " + map);
		for (int i = 0; i < 200 && SceneManager.GetActiveScene().name != "GamePlay"; i++) h.Run("wait 0.05");
		return h;
	}

	/// <summary>Map 7 played without a gun until the end panel shows.</summary>
	static void Lose(Host h)
	{
		h.Run("click ButtonWave");
		h.Run("click ButtonFaster");
		// The end panel counts as shown once its Back Map label has text; the wait is at most 90
		// s.
		for (int i = 0; i < 90 && Session.Text("Back Map") == ""; i++) h.Run("wait 1");
	}

	/// <summary>Map 2 won: five Field Guns on its land, an air strike once each wave has set off.</summary>
	static void Win(Host h)
	{
		// The tap on empty ground opens the item panel, so ButtonItem3 can be clicked below.
		foreach (string p in new[] { "-6 2", "-5 2", "0 1.1", "1 -0.9", "5 -1.5" }) h.Run("drag Button_BuyFireCreacker1 " + p);
		h.Run("tap 0 0");
		h.Run("click ButtonWave");
		for (int i = 0; i < 90 && Session.Text("Back Map") == ""; i++)
		{
			h.Run("wait 1");
			// An empty enemy count means the wave has fully set off; an air strike is then used
			// and the next wave called at once. This needs ButtonItem3 stock, which callers give.
			if (Session.Text("TextNumberEnemyInWave") == "")
			{
				h.Run("click ButtonItem3");
				h.Run("click ButtonWave");
			}
		}
	}

	// ---------------- items ----------------

	[Fact]
	public void TapOnEmptyGroundTogglesItemPanelWithCountsAndGiftBadge()
	{
		Host h = Session.Map(2);
		Assert.Equal("", Session.Text("NumberItem1"));
		h.Run("tap 0 0");
		// Map 2's gift item shows 2; an item with none left shows "+".
		Assert.Equal("2", Session.Text("NumberItem1"));
		Assert.Equal("+", Session.Text("NumberItem2"));
		Assert.True(Session.Obj("GiftItem1").activeInHierarchy);
		Assert.False(Session.Obj("GiftItem2").activeInHierarchy);
		h.Run("tap 0 0");
		Assert.Equal("", Session.Text("NumberItem1"));
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(3, 2)]
	[InlineData(5, 3)]
	[InlineData(8, 4)]
	[InlineData(12, 5)]
	[InlineData(15, 6)]
	public void GiftMapGivesTwoOfItsItemOnlyOnce(int map, int item)
	{
		Host h = Session.Map(map);
		// Loading a gift map stores two of its item and marks the gift as given with 1.
		Assert.Equal(2, PlayerPrefs.GetInt("NumberItemitem" + item));
		Assert.Equal(1, PlayerPrefs.GetInt("GiftItem" + item));
		h.Run("click ButtonSetting");
		// Restart must reload GamePlay.
		Assert.Contains("scene: GamePlay", h.Run("click Restart Mission") + h.Run("wait 3"));
		// The restart does not give the gift again: the total over all six items stays 2.
		Assert.Equal(2, Enumerable.Range(1, 6).Sum(i => PlayerPrefs.GetInt("NumberItemitem" + i)));
	}

	/// <summary>Used in a wave (mine, blast and gunship strike on the road ahead of the enemies, plane): one spent, enemies killed, waves go on.</summary>
	[Theory]
	[InlineData(1, "drag ButtonItem1 road")]
	[InlineData(2, "drag ButtonItem2 road")]
	[InlineData(3, "click ButtonItem3")]
	[InlineData(4, "drag ButtonItem4 road")]
	public void ItemUsedInAWaveKillsEnemiesSpendsOneAndWavesGoOn(int n, string use)
	{
		Host h = Session.Map(4, "NumberItemitem" + n, 1);
		h.Run("click ButtonWave");
		string wave = Session.Text("LabelWave");
		h.Run("wait 2");
		h.Run("tap 0 0");
		int money = Money();
		// "road" is replaced by path point 60, so the item lands ahead of the enemies.
		h.Run(use.Replace("road", At(MapBuilder.PathPoints(4)[60])));
		h.Run("wait 25");
		// The single item is spent, so the panel shows "+" and the saved count is 0.
		Assert.Equal("+", Session.Text("NumberItem" + n));
		Assert.Equal(0, PlayerPrefs.GetInt("NumberItemitem" + n));
		// Kills by the item pay money, and the next wave has started within 25 s.
		Assert.True(Money() > money);
		Assert.NotEqual(wave, Session.Text("LabelWave"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void SuperGunOnTheLandPausesForItsHintThenDestroysOnTap()
	{
		Host h = Session.Map(4, "NumberItemitem6", 1);
		h.Run("tap 0 0");
		h.Run("drag ButtonItem6 -3 0.7");
		Assert.Equal("+", Session.Text("NumberItem6"));
		h.Run("click ButtonWave");
		// Polls for up to 20 s until the hint pauses the game with timeScale 0.
		for (int i = 0; i < 20 && Time.timeScale > 0f; i++) h.Run("wait 1");
		Assert.True(Session.Obj("HandItem6").activeInHierarchy);
		int money = Money();
		// Clicking the placed super gun and then its hellfire text resumes the game at timeScale
		// 1. Kills pay money and FirstItem6 is saved as 1.
		h.Run("click FireCreacker1");
		h.Run("click TextHellFire");
		h.Run("wait 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Money() > money);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstItem6"));
	}

	[Fact]
	public void FreezePlaneHoldsTheEnemiesOnTheRoad()
	{
		Host h = Session.Map(4, "NumberItemitem5", 1);
		h.Run("click ButtonWave");
		h.Run("wait 3");
		h.Run("tap 0 0");
		// Only enemies standing exactly on a road point before the freeze are tracked.
		var road = EngineHost.SceneObjects().Where(o => o.activeInHierarchy && o.GetComponent<Enemy>() != null && MapBuilder.PathPoints(4).Contains(o.transform.position)).ToList();
		h.Run("click ButtonItem5");
		h.Run("wait 2");
		// Positions are recorded 2 s after the plane, once the freeze holds.
		var held = road.ToDictionary(o => o, o => o.transform.position);
		h.Run("wait 3");
		Assert.NotEmpty(road);
		Assert.All(held, e => Assert.Equal(e.Value, e.Key.transform.position));
		Assert.Equal("+", Session.Text("NumberItem5"));
		// When the freeze ends they walk on from where they were held.
		Vector3[] path = MapBuilder.PathPoints(4);
		// Polls for up to 10 s until any held enemy is gone or has moved.
		for (int i = 0; i < 200 && held.All(e => e.Key != null && e.Key.transform.position == e.Value); i++) h.Run("wait 0.05");
		// Each enemy moved forward by 0 to 20 path points from its held point, so none jumped or
		// went back.
		Assert.All(held, e => Assert.InRange(System.Array.IndexOf(path, e.Key.transform.position) - System.Array.IndexOf(path, e.Value), 0, 20));
	}

	[Fact]
	public void UsedGiftItemLosesItsBadgeAndEmptyItemOpensTheShop()
	{
		Host h = Session.Map(2);
		h.Run("tap 0 0");
		// The first use of a gift item lowers the count from 2 to 1, sets GiftItem1 to 2 and hides
		// the badge.
		h.Run("drag ButtonItem1 " + At(MapBuilder.PathPoints(2)[60]));
		Assert.Equal("1", Session.Text("NumberItem1"));
		Assert.Equal(2, PlayerPrefs.GetInt("GiftItem1"));
		Assert.False(Session.Obj("GiftItem1").activeInHierarchy);
		// Item 2 has none, so clicking it opens the shop instead.
		h.Run("click ButtonItem2");
		Assert.NotEqual("", Session.Text("TextOffShop"));
	}

	// ---------------- shop ----------------

	[Fact]
	public void ShopFromItemPanelSellsPackForCoinsAndClosesBackToGame()
	{
		Host h = Session.Map(4, "GCoin", 250);
		h.Run("tap 0 0");
		h.Run("click ButtonShopItem");
		// Reads pack size and price from text such as "x3 - 100G", which gives 3 and 100.
		Match pack = Regex.Match(Session.Text("LabelItem1"), @"x(\d+) - (\d+)G");
		int price = int.Parse(pack.Groups[2].Value), coins = 250 - price;
		// Pause is ignored while the shop is open, so the game keeps running.
		h.Run("click ButtonPause");
		Assert.Equal(1f, Time.timeScale);
		h.Run("click B_Item1");
		Assert.Equal(coins, SaveItem.GetCoin());
		Assert.Equal(coins + "G", Session.Text("LabelGcoin"));
		Assert.Equal(pack.Groups[1].Value, Session.Text("ShopNumberItem1"));
		h.Run("click BuyGcoin");
		Assert.Equal("", Session.Text("LabelItem1"));
		Assert.NotEqual("", Session.Text("LabelItemGcoin"));
		h.Run("click BuyItem");
		Assert.Equal("", Session.Text("LabelItemGcoin"));
		// Closing the shop shows the bought count in the item panel, and pause works again.
		h.Run("click OffShop");
		Assert.Equal("", Session.Text("TextOffShop"));
		Assert.Equal(pack.Groups[1].Value, Session.Text("NumberItem1"));
		h.Run("click ButtonPause");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ShopRefusesPackDearerThanTheCoins()
	{
		Host h = Session.Map(4, "GCoin", 99);
		h.Run("tap 0 0");
		h.Run("click ButtonShopItem");
		h.Run("click B_Item1");
		// 99 coins are too few for the pack, so coins and counts stay unchanged.
		Assert.Equal(99, SaveItem.GetCoin());
		Assert.Equal("0", Session.Text("ShopNumberItem1"));
		Assert.Equal(0, PlayerPrefs.GetInt("NumberItemitem1"));
	}

	[Fact]
	public void CoinTabVideoPackPaysCoinsOnlyWhenTheVideoIsReady()
	{
		Host h = Session.Map(4);
		h.Run("tap 0 0");
		h.Run("click ButtonShopItem");
		h.Run("click BuyGcoin");
		// The video is not ready yet, so the click changes nothing; after 100 s it plays and pays.
		Assert.Equal("(nothing changed)", h.Run("click B_ItemGcoin"));
		h.Run("wait 100");
		Assert.Contains("* Ad: rewarded video", h.Run("click B_ItemGcoin"));
		h.Run("wait 2");
		// With no GCoin saved, the coins afterwards equal exactly the video reward.
		Assert.Equal(SaveItem.gcoinWhenSceneVideo, SaveItem.GetCoin());
		Assert.Equal(SaveItem.gcoinWhenSceneVideo + "G", Session.Text("LabelGcoin"));
	}

	// ---------------- pause, faster, setting, sound, Escape ----------------

	[Fact]
	public void PauseFreezesTheGameUntilPressedAgain()
	{
		Host h = Session.Map(4);
		h.Run("click ButtonWave");
		h.Run("click ButtonPause");
		string enemies = Session.Text("TextNumberEnemyInWave");
		h.Run("wait 3");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(enemies, Session.Text("TextNumberEnemyInWave"));
		// The screenshot button's text shows only while paused.
		Assert.NotEqual("", Session.Text("ButtonScreenShot"));
		h.Run("click ButtonPause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("", Session.Text("ButtonScreenShot"));
	}

	[Fact]
	public void PausedGameShowsAdAfterEightIdleSecondsUnlessTouchedAndRefusesSetting()
	{
		Host h = Session.Map(4);
		h.Run("click ButtonPause");
		// Nine idle seconds while paused bring an interstitial ad, and the setting button does
		// nothing while paused.
		Assert.Contains("* Ad: interstitial", h.Run("wait 9"));
		h.Run("click ButtonSetting");
		Assert.Equal("", Session.Text("Back Map"));
		h.Run("click ButtonPause");
		h.Run("click ButtonPause");
		// Pausing again restarts the idle time, and a tap counts as a touch, so no ad follows
		// within 9 s.
		h.Run("tap 0 0");
		Assert.DoesNotContain("Ad:", h.Run("wait 9"));
	}

	/// <summary>2x once the frame time is measured (or was saved by an earlier run), only while running; a pause keeps it.</summary>
	[Theory]
	[InlineData(-1f, 1f)]
	[InlineData(0.017f, 2f)]
	public void FasterDoublesSpeedOnlyAfterFrameTimeTestAndWhileRunning(float savedFrameTime, float first)
	{
		// -1 means no saved frame time, so the frame-time test is still running and faster is
		// refused. A saved 0.017 allows 2x at once.
		Host h = Loaded(4, "DentaTimeStable", savedFrameTime);
		h.Run("click ButtonFaster");
		Assert.Equal(first, Time.timeScale);
		h.Run("wait 1");
		h.Run("click ButtonPause");
		// Faster does nothing while paused; resuming restores the speed from before the pause.
		h.Run("click ButtonFaster");
		Assert.Equal(0f, Time.timeScale);
		h.Run("click ButtonPause");
		Assert.Equal(first, Time.timeScale);
		h.Run("click ButtonFaster");
		// A second press toggles speed: 3 - 1 = 2 when the first press was refused, and 3 - 2 = 1
		// when it had doubled.
		Assert.Equal(3f - first, Time.timeScale);
	}

	[Fact]
	public void SettingPanelOpensAsPauseAndClosesAgain()
	{
		Host h = Session.Map(4);
		h.Run("click ButtonSetting");
		Assert.Equal("Back Map", Session.Text("Back Map"));
		Assert.Equal(0f, Time.timeScale);
		h.Run("click ButtonSetting");
		Assert.Equal("", Session.Text("Back Map"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SettingOpensOnAppPauseAndAnEmptyTapOnlyClosesIt()
	{
		Host h = Session.Map(4);
		// Sending the app to the background opens the setting panel. After resuming, an empty tap
		// only closes it and does not open the items.
		h.Run("app pause");
		Assert.NotEqual("", Session.Text("Back Map"));
		h.Run("app resume");
		h.Run("tap 0 0");
		Assert.Equal("", Session.Text("Back Map"));
		Assert.Equal("", Session.Text("NumberItem1"));
		Assert.Equal(1f, Time.timeScale);
		// Going away closes an open setting panel; back a second later, a tap still opens the items.
		h.Run("click ButtonSetting");
		h.Run("app pause");
		h.Run("wait 1");
		h.Run("app resume");
		h.Run("tap 0 0");
		Assert.NotEqual("", Session.Text("NumberItem1"));
	}

	[Fact]
	public void SoundAndMusicSwitchesFlipTheirTextAndSavedSetting()
	{
		// Music is saved off; sound has no saved value and shows On.
		Host h = Session.Map(4, "SoundTrack", 0);
		h.Run("click ButtonSetting");
		Assert.Equal("Sound On", Session.Text("Button_SoundNormal"));
		Assert.Equal("Music Off", Session.Text("Button_SoundTrack"));
		h.Run("click Button_SoundNormal");
		h.Run("click Button_SoundTrack");
		Assert.Equal("Sound Off", Session.Text("Button_SoundNormal"));
		Assert.Equal("Music On", Session.Text("Button_SoundTrack"));
		// Each switch flips its saved 0 or 1 as well as its text.
		Assert.Equal(0, PlayerPrefs.GetInt("SoundNormal"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundTrack"));
	}

	[Fact]
	public void EscapeTogglesSettingAndAtEndOfGameGoesBackToMenu()
	{
		Host h = Session.Map(7);
		h.Run("key Escape");
		Assert.NotEqual("", Session.Text("Back Map"));
		h.Run("key Escape");
		Assert.Equal("", Session.Text("Back Map"));
		Lose(h);
		// After a loss, Escape goes to the Menu scene instead of toggling the setting panel.
		Assert.Contains("scene: Menu", h.Run("key Escape") + h.Run("wait 2"));
	}

	// ---------------- end-screen buttons ----------------

	[Theory]
	[InlineData("Back Map", "Menu")]
	[InlineData("Restart Mission", "GamePlay")]
	public void PanelBackAndRestartLoadTheirScene(string button, string scene)
	{
		Host h = Session.Map(4);
		h.Run("click ButtonSetting");
		Assert.Contains("scene: " + scene, h.Run("click " + button) + h.Run("wait 3"));
		// Leaving through the panel resets timeScale to 1, although the setting panel had paused
		// it.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WinOnUnlockedMapOffersNextMapWhichStartsIt()
	{
		// MapMax 3 already unlocks map 3, and nine of item 3 supply Win's air strikes.
		Host h = Session.Map(2, "MapMax", 3, "NumberItemitem3", 9);
		Win(h);
		Assert.Contains("scene: GamePlay", h.Run("click Next Map") + h.Run("wait 3"));
		Assert.Equal("Map 3", Session.Text("LabelMap"));
		Assert.Equal(3, PlayerPrefs.GetInt("Map"));
	}

	[Theory]
	[InlineData("Rate Game", true, "* OpenURL: https://play.google.com/store/apps/details")]
	[InlineData("Rate Game", false, "+ TextInternet: You need to connect internet.")]
	[InlineData("More_Game", true, "* OpenURL: ")]
	[InlineData("FaceBook", true, "* OpenURL: https://www.facebook.com/")]
	[InlineData("InviteFace", true, "* Facebook: invite")]
	[InlineData("ButtonLeaderBoard", true, "* Leaderboard: show")]
	[InlineData("ButtonScreenShot", true, "* Share: screenshot")]
	public void PanelButtonsReachTheOutsideWorldOrAskForInternet(string button, bool online, string seen)
	{
		Host h = Session.Map(4);
		// Switches the simulated connection; Rate Game offline shows the internet notice instead
		// of opening the store.
		h.Run(online ? "online on" : "online off");
		h.Run("click ButtonSetting");
		Assert.Contains(seen, h.Run("click " + button));
	}

	[Fact]
	public void PanelButtonsDoNotSlideTheItemPanel()
	{
		Host h = Session.Map(7);
		h.Run("click ButtonPause");
		Assert.Contains("* Share: screenshot", h.Run("click ButtonScreenShot"));
		Assert.Equal("", Session.Text("NumberItem1"));
		h.Run("click ButtonPause");
		Lose(h);
		// Neither the screenshot click nor Restart on the end panel opens the item panel.
		Assert.DoesNotContain("NumberItem", h.Run("click Restart Mission"));
	}

	[Fact]
	public void GetMoneyPaysVideoMoneyOnlyWhenTheVideoIsReady()
	{
		Host h = Session.Map(4);
		h.Run("click ButtonSetting");
		int money = Money();
		// Without a ready video the button does nothing; after 100 s it plays and adds
		// moneyWhenSceneVideo.
		Assert.Equal("(nothing changed)", h.Run("click Button_GetMoney"));
		h.Run("wait 100");
		Assert.Contains("* Ad: rewarded video", h.Run("click Button_GetMoney"));
		h.Run("wait 2");
		Assert.Equal(money + SaveItem.moneyWhenSceneVideo, Money());
	}

	// ---------------- camera ----------------

	[Fact]
	public void CameraZoomsOutFromMinAtStartAndADragPansWithinTheMapUnlessSettingIsOpen()
	{
		Host h = Loaded(4);
		Camera zoom = Session.Obj("CameraZoomMove").GetComponent<Camera>();
		CameraController cc = CameraController.instan;
		// The level opens at the minimum zoom size and reaches within 0.02 of the maximum after 6
		// s.
		Assert.Equal((float)Build.Get(cc, "minZoomSize"), zoom.orthographicSize);
		h.Run("wait 6");
		float max = (float)Build.Get(cc, "maxZoomSize");
		Assert.InRange(zoom.orthographicSize, max - 0.02f, max);
		h.Run("click ButtonSetting");
		// Drags do not pan while the setting panel is open.
		h.Run("drag BarTop 99 -3");
		Assert.Equal(0f, zoom.transform.position.y);
		h.Run("click ButtonSetting");
		h.Run("drag BarTop 99 -3");
		// A large drag stops at the map edge, for example pixelHeightMap 1600 and size 5 give 8 -
		// 5 - 0.1 = 2.9.
		float bound = (float)Build.Get(cc, "pixelHeightMap") / 200f - zoom.orthographicSize - 0.1f;
		Assert.Equal(bound, zoom.transform.position.y, 3);
	}

	[Fact]
	public void PinchZoomsTheMapInAndOutWithinItsLimits()
	{
		Host h = Loaded(2);
		h.Run("wait 6");
		Camera zoom = Session.Obj("CameraZoomMove").GetComponent<Camera>();
		CameraController cc = CameraController.instan;
		float start = zoom.orthographicSize;
		// The show report gives the view centre and size, the size rounded to two decimals.
		Assert.Contains(System.FormattableString.Invariant($"map view: centre 0 0, size {start:0.##}"), h.Run("show"));
		h.Run("pinch 0 0 1 3");
		// This pinch zooms in by 1.5 to 2.5 units; the larger pinches are clamped to the minimum
		// and maximum sizes.
		Assert.InRange(zoom.orthographicSize, start - 2.5f, start - 1.5f);
		h.Run("pinch 0 0 1 9");
		Assert.Equal((float)Build.Get(cc, "minZoomSize"), zoom.orthographicSize);
		h.Run("pinch 0 0 9 1");
		Assert.Equal((float)Build.Get(cc, "maxZoomSize"), zoom.orthographicSize);
	}

	// ---------------- rewarded-video hints (TutoClickVideo) ----------------

	[Fact]
	public void VideoReadyHintsLeadFromGunMenuToGetMoney()
	{
		Host h = Session.Map(4);
		// Waiting 100 s makes the rewarded video ready, which turns the hints on.
		h.Run("wait 100");
		h.Run("drag Button_BuyFireCreacker1 -3 0.7");
		// The first hint appears once a gun is placed and moves to Get Money when the gun is
		// clicked and the setting panel opened.
		Assert.NotEqual("", Session.Text("TutoButtonSetting"));
		h.Run("click FireCreacker1");
		Assert.Equal("", Session.Text("TutoButtonSetting"));
		h.Run("click ButtonSetting");
		Assert.NotEqual("", Session.Text("TutoButtonGetMoney"));
		h.Run("click Button_GetMoney");
		Assert.Equal("", Session.Text("TutoButtonGetMoney"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ShopOpenTabsAndCloseMoveTheCoinHints(bool ready)
	{
		Host h = Session.Map(4);
		// Without the 100 s wait no video is ready, so no coin hint shows at any step.
		h.Run(ready ? "wait 100" : "wait 1");
		h.Run("tap 0 0");
		h.Run("click ButtonShopItem");
		Assert.Equal(ready, Session.Text("TutoButtonShopGcoin") != "");
		h.Run("click BuyGcoin");
		// The hint follows the open tab: the coin tab shows TutoButtonGetGcoin, and the item tab
		// shows TutoButtonShopGcoin again.
		Assert.Equal(ready, Session.Text("TutoButtonGetGcoin") != "");
		Assert.Equal("", Session.Text("TutoButtonShopGcoin"));
		h.Run("click BuyItem");
		Assert.Equal(ready, Session.Text("TutoButtonShopGcoin") != "");
		Assert.Equal("", Session.Text("TutoButtonGetGcoin"));
		h.Run("click OffShop");
		Assert.Equal("", Session.Text("TutoButtonShopGcoin"));
	}

	// ---------------- map 1 tutorial ----------------

	[Fact]
	public void Map1TutorialGoesGunItemsHelicopterThenWaves()
	{
		Host h = Session.Map(1);
		string road = At(MapBuilder.PathPoints(1)[60]);
		h.Run("click ButtonSetting");
		// In the tutorial, Escape closes the setting panel opened just before.
		h.Run("key Escape");
		Assert.Equal("", Session.Text("Back Map"));
		h.Run("drag Button_BuyFireCreacker1 " + At(Session.Obj("PosTutorialPut1").transform.position));
		Assert.Contains("empty ground", Session.Text("TutorialHint"));
		Assert.Equal("", Session.Text("HandAnimation"));
		h.Run("tap 0 0");
		Assert.Contains("bomb 1", Session.Text("TutorialHint"));
		int n1 = int.Parse(Session.Text("NumberItem1")), n2 = int.Parse(Session.Text("NumberItem2"));
		h.Run("drag ButtonItem2 " + road);
		// Item 2 dropped before its turn is not used, so its count stays the same.
		Assert.Equal(n2.ToString(), Session.Text("NumberItem2"));
		h.Run("drag ButtonItem1 " + road);
		Assert.Equal((n1 - 1).ToString(), Session.Text("NumberItem1"));
		Assert.Contains("bomb 2", Session.Text("TutorialHint"));
		h.Run("drag ButtonItem2 " + road);
		Assert.Equal((n2 - 1).ToString(), Session.Text("NumberItem2"));
		Assert.Contains("charging", Session.Text("TutorialHint"));
		// The helicopter needs 31 s of charge before the hint reads ready.
		h.Run("wait 31");
		Assert.Contains("ready", Session.Text("TutorialHint"));
		h.Run("drag Button_BuyFireCreacker8 " + road);
		Assert.Contains("Well done", Session.Text("TutorialHint"));
		// After the tutorial the wave starts, and the setting panel opens normally.
		h.Run("click ButtonWave");
		Assert.NotEqual("", Session.Text("TextNumberEnemyInWave"));
		h.Run("click ButtonSetting");
		Assert.NotEqual("", Session.Text("Back Map"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
