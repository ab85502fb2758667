/*
 * Tests the Menu scene by driving a Host from Session.Menu or Session.Map with text commands such
 * as click, wait, tap, drag, key, app, online and friend, then checking sprites, shown texts,
 * PlayerPrefs and the EngineHost.Reports log. Each test starts from saved progress given as
 * key/value pairs. Dispose runs after every test and fails it if game code threw. The helpers at
 * the bottom read what the player sees, build date-stamp prefs, record a value frame by frame
 * through Probe, or move the local clock through TZ. The tests share statics such as PlayerPrefs,
 * GameData and FBManager.instan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : IDisposable
{
	/// <summary>
	/// Key suffixes for Stamp: the "year", "month", "date", "hour", "minute" and "second" prefs of
	/// Target hold the gift timer, and those of Event hold the gift event.
	/// </summary>
	const string Target = "timeTarget123432", Event = "str_idTimeSetEvent";

	/// <summary>No test may leave an exception thrown by game code.</summary>
	public void Dispose() => Assert.Empty(EngineHost.Exceptions);

	// ---- map progress ----

	[Fact]
	public void MapProgressShowsTargetFinishedMapsStarsAndRopesAfterPlay()
	{
		// With MapMax 4, maps 1 to 3 count as finished, map 4 is the target and map 5 is locked.
		Host host = Session.Menu("MapMax", 4, "RopMax", 2, "NumberStar1", 3, "NumberStar2", 1, "NumberStar3", 5);
		Assert.Equal(Session.Obj("4").transform.position, Session.Obj("Target").transform.position);
		Assert.Equal(MenuScene.TargetX, Session.Obj("4").transform.position.x, 3);
		Assert.Equal("MapTarget", Sprite("4"));
		for (int i = 1; i < 4; i++)
		{
			Assert.Equal("MapFinished", Sprite(i + ""));
			// The star sprite follows that map's saved count, so for i = 3 NumberStar3 = 5 expects
			// "Star5".
			Assert.Equal("Star" + PlayerPrefs.GetInt("NumberStar" + i), Sprite(i + "/Star"));
			Assert.True(Session.Obj(i + "").transform.FindChild("Finished").gameObject.activeSelf);
		}
		Assert.Equal("MapLocked", Sprite("5"));
		Assert.False(Session.Obj("5").transform.FindChild("Finished").gameObject.activeSelf);
		Assert.Equal("RopeEmpty", Sprite("Rope1"));
		// Three seconds after Play, Rope1 and Rope3 show "Rope4", Rope2 shows a filled sprite and
		// Rope4 stays empty, while RopMax moves from 2 up to MapMax's 4.
		host.Run("click ButtonPlay");
		host.Run("wait 3");
		Assert.Equal("Rope4", Sprite("Rope1"));
		Assert.NotEqual("RopeEmpty", Sprite("Rope2"));
		Assert.Equal("Rope4", Sprite("Rope3"));
		Assert.Equal("RopeEmpty", Sprite("Rope4"));
		Assert.Equal(4, PlayerPrefs.GetInt("RopMax"));
	}

	[Fact]
	public void FriendsAvatarsSitOnTheirMapsOncePerMapSkippingZeroAndSelf()
	{
		Host host = Session.Menu("MapMax", 4);
		// Each entry is "id name map". Bob loses map 2 to Ann, Cy's map 0 is skipped, Dee loses
		// map 4 to the player's own avatar, and the player's own entry on map 3 places nothing
		// there.
		foreach (string f in new[] { "f1 Ann 2", "f2 Bob 2", "f3 Cy 0", "f4 Dee 4", FBManager.instan.userId + " Me 3" })
		{
			host.Run("friend " + f);
		}
		// A friend command with a missing or non-numeric map replies with "error:".
		Assert.StartsWith("error:", host.Run("friend f5 Eve"));
		Assert.StartsWith("error:", host.Run("friend f5 Eve two"));
		// Avatars only show up after the invite's fetch, which is why the assertion before the
		// 5-second wait still expects none.
		host.Run("click ButtonInvite");
		Assert.Empty(Avatars("2"));
		host.Run("wait 5");
		Assert.Equal(new[] { "Ann" }, Avatars("2"));
		Assert.Empty(Avatars("3"));
		Assert.Equal(new[] { FBManager.instan.userName }, Avatars("4"));
		// Entering map 2 and coming back through Settings reloads the Menu, and the avatars must
		// still be there.
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		host.Run("click 2");
		host.Run("wait 4");
		host.Run("click ButtonSetting");
		host.Run("click Back Map");
		host.Run("wait 7");
		Assert.Equal("Menu", Scene());
		// The Menu's start shows the friends already fetched, then the fresh answer in their place.
		Assert.Equal(new[] { "Ann" }, Avatars("2"));
	}

	// ---- Play and choosing a map ----

	[Fact]
	public void PlayThenUnlockedMapStartsItLockedMapRefused()
	{
		Host host = Session.Menu("MapMax", 3, "Map", 1);
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		// MapMax 3 leaves map 4 locked, so the click keeps the Menu and the saved Map stays 1.
		host.Run("click 4");
		host.Run("wait 2");
		Assert.Equal("Menu", Scene());
		Assert.Equal(1, PlayerPrefs.GetInt("Map"));
		// A collider of the scene that is not a map (a decoration) chooses nothing.
		Build.Box(Build.Obj("Cloud", null, 4f, 3f), 1f, 1f);
		host.Run("tap 4 3");
		host.Run("wait 2");
		Assert.Equal("Menu", Scene());
		Assert.Equal(1, PlayerPrefs.GetInt("Map"));
		host.Run("click 3");
		host.Run("wait 3");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal(3, PlayerPrefs.GetInt("Map"));
		Assert.Equal("Map 3", Session.Text("LabelMap"));
		// Starting a map reports an interstitial ad.
		Assert.Contains("Ad: interstitial", EngineHost.Reports);
	}

	[Fact]
	public void MapClickBeforePlayIgnoredAndDefense99OpensStore()
	{
		Host host = Session.Menu("MapMax", 21, "Map", 5);
		// Before Play opens the strip, clicking even an unlocked map does nothing.
		host.Run("click 21");
		host.Run("wait 2");
		Assert.Equal("Menu", Scene());
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		// Defense99 only opens a store URL containing "dev_acc". It changes neither the scene nor
		// the saved Map.
		host.Run("click Defense99");
		Assert.Contains(EngineHost.Reports, r => r.StartsWith("OpenURL: ") && r.Contains("dev_acc"));
		host.Run("wait 2");
		Assert.Equal("Menu", Scene());
		Assert.Equal(5, PlayerPrefs.GetInt("Map"));
	}

	// ---- quit pop-up ----

	[Fact]
	public void QuitPopUpEscapeShowsItMoregameOpensStoreOtherTapClosesYesQuits()
	{
		Host host = Session.Menu();
		host.Run("key Escape");
		Assert.NotEqual("", Session.Text("TextQuit"));
		host.Run("click Moregame");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID", EngineHost.Reports);
		Assert.NotEqual("", Session.Text("TextQuit"));
		// A tap anywhere else closes the pop-up without starting the select-map animation.
		host.Run("click ButtonPlay");
		Assert.Equal("", Session.Text("TextQuit"));
		Assert.False(Session.Obj("SelectMap").GetComponent<Animator>().GetBool("isSelectMap"));
		host.Run("key Escape");
		host.Run("click Yes");
		// Yes leaves "Quit" as the last report and sets host.Quit.
		Assert.Equal("Quit", EngineHost.Reports.Last());
		Assert.True(host.Quit);
	}

	[Fact]
	public void QuitPopUpEscapeAgainClosesItAndGiftTapClosesItWithoutBoard()
	{
		Host host = Session.Menu(Day(Event, 0, "MapMax", 3));
		host.Run("key Escape");
		host.Run("key Escape");
		Assert.Equal("", Session.Text("TextQuit"));
		host.Run("key Escape");
		// With the quit pop-up open, the gift tap only closes it: no board opens and xGcoin stays
		// 1.
		host.Run("click ButtonGift");
		Assert.Equal("", Session.Text("TextQuit"));
		Assert.Equal("", Session.Text("TextGift"));
		Assert.Equal(1, GameData.xGcoin);
	}

	// ---- gift ----

	[Fact]
	public void GiftBoardPlaysGiftMapWithFiveTimesCoinsAndStartsTheTimer()
	{
		// An empty TextTimeGift means no gift timer is running.
		Host host = Session.Menu(Day(Event, 0, "MapMax", 3));
		Assert.Equal("", Session.Text("TextTimeGift"));
		host.Run("click ButtonGift");
		Assert.NotEqual("", Session.Text("TextGift"));
		Assert.Equal("", Session.Text("TextGiftEven"));
		Assert.Equal("", Session.Text("TextDegreaseTime"));
		host.Run("click ButtonGiftYes");
		host.Run("wait 3");
		Assert.Equal("GamePlay", Scene());
		Assert.Equal("GIFT", Session.Text("LabelMap"));
		// The gift map pays five times coins.
		Assert.Equal(5, GameData.xGcoin);
		Assert.InRange(PlayerPrefs.GetInt("Map"), 1, 3);
		// The due hour is now plus 8, and anything past 24 is expected as 23. At 16:00 the test
		// expects 24; at 17:00 due is 25, so it expects 23.
		int due = DateTime.Now.Hour + 8;
		Assert.Equal(due <= 24 ? due : 23, PlayerPrefs.GetInt("hour" + Target));
	}

	[Fact]
	public void GiftEventDoublesTheFirstGiftOnly()
	{
		// An event stamped 3 days ago doubles the first gift to xGcoin 10. After No, the next gift
		// is the plain board with 5.
		Host host = Session.Menu(Day(Event, -3, "MapMax", 3));
		host.Run("click ButtonGift");
		Assert.NotEqual("", Session.Text("TextGiftEven"));
		Assert.Equal("", Session.Text("TextGift"));
		Assert.Equal(10, GameData.xGcoin);
		host.Run("click ButtonGiftNo");
		Assert.Equal("", Session.Text("TextGiftEven"));
		host.Run("click ButtonGift");
		Assert.NotEqual("", Session.Text("TextGift"));
		Assert.Equal(5, GameData.xGcoin);
	}

	[Fact]
	public void GiftTimerCountsDownAndVideoLoadedInGamePlayTakesTwoHoursOff()
	{
		// At local hour 10, a due time 5 hours ahead stays on the same day.
		AtLocalHour(10, () =>
		{
			DateTime due = DateTime.Now.AddHours(5);
			Host host = Session.Map(2, Day(Event, 0, "MapMax", 3).Concat(Stamp(Target, due)).ToArray());
			host.Run("click ButtonSetting");
			host.Run("click Back Map");
			host.Run("wait 3");
			// Going to map 2 and back makes the Menu show the remaining time, checked within two
			// seconds.
			Near(due - DateTime.Now, Timer());
			host.Run("click ButtonGift");
			Assert.Equal("", Session.Text("TextDegreaseTime"));
			// The decrease-time offer is absent right away and present after waiting 100 seconds.
			host.Run("wait 100");
			host.Run("click ButtonGift");
			Assert.NotEqual("", Session.Text("TextDegreaseTime"));
			TimeSpan before = Timer();
			host.Run("click ButtonGiftYes");
			Assert.Contains("Ad: rewarded video", EngineHost.Reports);
			// Only whole hours count: if before is 4:58:20, before.Hours is 4 and the expected
			// timer is 2:00:00.
			Near(TimeSpan.FromHours(before.Hours - 2), Timer());
			Assert.Equal("", Session.Text("TextDegreaseTime"));
			Assert.Equal("Menu", Scene());
		});
	}

	[Fact]
	public void ClockTurnedBackShowsWarningThatSwallowsInputUntilBtnOffWarning()
	{
		// The later "date" pair overrides the one from Stamp, so the saved day lies one day ahead
		// of today.
		Host host = Session.Menu(Day(Event, 0, "MapMax", 3).Concat(Stamp(Target, DateTime.Now))
			.Concat(new object[] { "date" + Target, DateTime.Now.Day + 1 }).ToArray());
		Assert.NotEqual("", Session.Text("TextWarning"));
		Assert.False(Session.Obj("ButtonGift").activeInHierarchy);
		// While the warning shows, Escape is swallowed and no quit pop-up opens.
		host.Run("key Escape");
		Assert.Equal("", Session.Text("TextQuit"));
		host.Run("click BtnOffWarning");
		Assert.Equal("", Session.Text("TextWarning"));
		// Closing the warning saves PlayerHack 1, and the warning stays closed a second later.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerHack"));
		host.Run("wait 1");
		Assert.Equal("", Session.Text("TextWarning"));
		host.Run("key Escape");
		Assert.NotEqual("", Session.Text("TextQuit"));
	}

	// ---- interstitials ----

	[Fact]
	public void IdleInterstitialAfter28sUntouchedOnceTouched()
	{
		Host host = Session.Menu();
		// After the first touch, the idle ad comes after 28 seconds: none by 27 and one by 29.
		host.Run("tap 4 3");
		host.Run("wait 27");
		Assert.DoesNotContain("Ad: interstitial", EngineHost.Reports);
		host.Run("wait 2");
		Assert.Contains("Ad: interstitial", EngineHost.Reports);
	}

	[Fact]
	public void IdleInterstitialNeverBeforeFirstTouchFirstWait60sThen28s()
	{
		Host host = Session.Menu();
		// With no touch, 61 seconds bring no ad at all.
		host.Run("wait 61");
		Assert.Empty(Ads());
		host = Session.Map(2, "MapMax", 2);
		host.Run("click ButtonSetting");
		host.Run("click Back Map");
		// Waits in half-second steps until the Menu is loaded again, so the idle clock starts from
		// that point.
		while (Scene() != "Menu")
		{
			host.Run("wait 0.5");
		}
		int ads = Ads().Count();
		// The first idle ad falls between 59 and 60.5 seconds. The next must wait until between 87
		// (60.5 + 26.5) and 89.
		host.Run("wait 59");
		Assert.Equal(ads, Ads().Count());
		host.Run("wait 1.5");
		Assert.Equal(ads + 1, Ads().Count());
		host.Run("wait 26.5");
		Assert.Equal(ads + 1, Ads().Count());
		host.Run("wait 2");
		Assert.Equal(ads + 2, Ads().Count());
	}

	[Fact]
	public void ResumeInterstitialOnlyAfterATouchAndNotAfterShare()
	{
		Host host = Session.Menu();
		// Pausing and resuming before any touch shows no ad. After a tap, it shows one. Right
		// after a screenshot share, it shows no extra ad.
		host.Run("app pause");
		host.Run("app resume");
		Assert.Empty(Ads());
		host.Run("tap 4 3");
		host.Run("app pause");
		host.Run("app resume");
		Assert.Single(Ads());
		host.Run("click ButtonScreenShot");
		host.Run("app pause");
		host.Run("app resume");
		Assert.Single(Ads());
	}

	// ---- share and invite ----

	[Fact]
	public void ScreenshotIsSharedAndInviteSignsInThenInvites()
	{
		Host host = Session.Menu("MapMax", 2);
		host.Run("click ButtonScreenShot");
		host.Run("wait 0.5");
		// The shared screenshot is reported with the screen's width by height.
		Assert.Contains(EngineHost.Reports, r => r.StartsWith("Share: screenshot " + Screen.width + "x" + Screen.height));
		// The first invite signs in and then invites; a later invite only invites, so only one
		// sign-in report ever appears.
		host.Run("click ButtonInvite");
		Assert.Equal(new[] { "Facebook: signed in as " + FBManager.instan.userName, "Facebook: invite friends to play" },
			EngineHost.Reports.Where(r => r.StartsWith("Facebook")));
		host.Run("wait 5");
		Assert.NotEmpty(Avatars("2"));
		host.Run("click ButtonInvite");
		Assert.Equal("Facebook: invite friends to play", EngineHost.Reports.Last());
		Assert.Single(EngineHost.Reports, r => r.StartsWith("Facebook: signed in"));
	}

	[Fact]
	public void InviteOfflineShowsInternetTextThatFadesAway()
	{
		Host host = Session.Menu();
		host.Run("online off");
		host.Run("click ButtonInvite");
		// Offline, the invite only shows this text, which is empty again 4 seconds later.
		Assert.Equal("You need to connect internet.", Session.Text("TextInternet"));
		Assert.DoesNotContain(EngineHost.Reports, r => r.StartsWith("Facebook"));
		host.Run("wait 4");
		Assert.Equal("", Session.Text("TextInternet"));
	}

	// ---- mission text ----

	[Fact]
	public void MissionTextAtStartAndItFlickersOnATapOnEmptySpace()
	{
		// Map 1 has 5 stars but map 2 only 2, so the mission asks for 5 stars on map 2.
		Host host = Session.Menu("MapMax", 3, "NumberStar1", 5, "NumberStar2", 2);
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		Assert.Equal("You need to win 5 stars map 2", Session.Text("TextMission"));
		GameObject mission = Session.Obj("TextMission");
		// Watch keeps each change of visibility, so a tap on empty space is expected to toggle it
		// six times and end shown.
		List<object> shown = Watch(() => mission.activeSelf);
		host.Run("tap 4 3");
		Assert.Equal(new object[] { true, false, true, false, true, false, true }, shown);
		Assert.Equal("You need to win 5 stars map 2", Session.Text("TextMission"));
	}

	/// <summary>
	/// Rows are the expected text, whether a tap flickers it, then prefs. Only the row without
	/// NumberStar2 flickers.
	/// </summary>
	[Theory]
	[InlineData("", false, "MapMax", 1)]
	[InlineData("Congratulations you have unlocked map 2", false, "MapMax", 2, "NumberStar1", 5, "NumberStar2", 3, "Wined", 2)]
	[InlineData("You need to win map 2 to unlock map 3", false, "MapMax", 2, "NumberStar1", 5, "NumberStar2", 3)]
	[InlineData("You need to win map 2 to unlock map 3", true, "MapMax", 2, "NumberStar1", 5)]
	public void MissionTextAtStartFollowsStarsAndWins(string text, bool flickers, params object[] prefs)
	{
		Host host = Session.Menu(prefs);
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		Assert.Equal(text, Session.Text("TextMission"));
		GameObject mission = Session.Obj("TextMission");
		List<object> shown = Watch(() => mission.activeSelf);
		host.Run("tap 4 3");
		// A flicker shows up as more than one recorded value.
		Assert.Equal(flickers, shown.Count > 1);
	}

	[Fact]
	public void MissionTextAfterAWinAndAfterALoss()
	{
		Host host = Session.Map(2, "MapMax", 2, "NumberStar1", 5);
		// Five drags place units from Button_BuyFireCreacker1 at these points before the wave runs
		// faster for 60 seconds.
		foreach (string p in new[] { "-1.5 1.1", "0 1.1", "1.5 1.1", "-1.5 -0.9", "0 -0.9" })
		{
			host.Run("drag Button_BuyFireCreacker1 " + p);
		}
		host.Run("click ButtonWave");
		host.Run("click ButtonFaster");
		host.Run("wait 60");
		host.Run("click Back Map");
		host.Run("wait 4");
		Assert.Equal("Menu", Scene());
		Assert.NotEqual("", Session.Text("TextMission"));
		// The win raises MapMax from 2 to 3 and colours the mission from lis_ColorWin.
		Assert.Equal(3, GameState.GetMapMax());
		Assert.Contains(MissionColor(), (List<Color>)Build.Get(Pobup.instan, "lis_ColorWin"));
		// Map 3 is played with no units placed, so health reaches 0 and the mission colour comes
		// from lis_ColorFail.
		host.Run("click 3");
		host.Run("wait 4");
		host.Run("click ButtonWave");
		host.Run("click ButtonFaster");
		host.Run("wait 40");
		Assert.Equal("0", Session.Text("LabelHealth"));
		host.Run("click Back Map");
		host.Run("wait 4");
		Assert.Equal("Menu", Scene());
		Assert.NotEqual("", Session.Text("TextMission"));
		Assert.Contains(MissionColor(), (List<Color>)Build.Get(Pobup.instan, "lis_ColorFail"));
		// Each Menu load brings the scene's copy of the pop-up; only the first is kept.
		Assert.Single(EngineHost.SceneObjects(), o => o.name == "Pobup");
	}

	// ---- map swipe ----

	[Fact]
	public void MapSwipeMovesAndFlingsTheStripWithoutChoosingAMap()
	{
		Host host = Session.Menu("MapMax", 5, "Map", 1);
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		float x = MapX();
		// The strip must end more than 5 units left of where it started, and it keeps gliding more
		// than 1 unit after release.
		host.Run("drag 5 -9 0.8");
		float released = MapX();
		Assert.True(released < x - 5f, "moved from " + x + " to " + released);
		host.Run("wait 2");
		Assert.True(MapX() < released - 1f, "no fling on from " + released);
		Assert.Equal("Menu", Scene());
		Assert.Equal(1, PlayerPrefs.GetInt("Map"));
	}

	[Fact]
	public void MapSwipeStopsAtTheAnchorAndEasesBackIntoTheBand()
	{
		Host host = Session.Menu("MapMax", 5);
		// A swipe to the right stops at or before PosAnchorRight, then eases to PosMoveRight to
		// one decimal place.
		host.Run("drag 5 12 0.8");
		Assert.True(MapX() <= Session.Obj("PosAnchorRight").transform.position.x);
		host.Run("wait 3");
		Assert.Equal(Session.Obj("PosMoveRight").transform.position.x, MapX(), 1);
	}

	// ---- menu sounds ----

	[Fact]
	public void MenuMusicPlaysAndTheButtonClipPlaysOnPlay()
	{
		Host host = Session.Menu();
		AudioSource music = Source("sourceMusic"), single = Source("sourceSingle");
		Assert.True(music.enabled && music.isPlaying);
		Assert.Contains(music.clip, (AudioClip[])Build.Get(SoundSceneBegin.instan, "clipMusic"));
		// Records the clip while sourceSingle plays; the first non-null must be ButtonSceneBegin's
		// clipButton.
		List<object> clips = Watch(() => single.isPlaying ? single.clip : null);
		host.Run("click ButtonPlay");
		Assert.Equal(Build.Get(UnityEngine.Object.FindObjectOfType<ButtonSceneBegin>(), "clipButton"), clips.First(c => c != null));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void SoundPrefsZeroDisableTheirSource(int normal, int track)
	{
		// A pref of 0 disables its AudioSource and 1 leaves it enabled.
		Session.Menu("SoundNormal", normal, "SoundTrack", track);
		Assert.Equal(normal == 1, Source("sourceSingle").enabled);
		Assert.Equal(track == 1, Source("sourceMusic").enabled);
	}

	// ---- helpers ----

	/// <summary>Watches the scene each frame: the values look gave, each change once.</summary>
	class Probe : MonoBehaviour
	{
		/// <summary>
		/// Read once per frame by Update.
		/// </summary>
		public Func<object> look;
		/// <summary>
		/// Returned to the caller by Watch, so it keeps growing while the host runs.
		/// </summary>
		public List<object> seen = new List<object>();

		void Update()
		{
			object v = look();
			// Appends only when the value differs from the last one, so a steady value is recorded
			// once; the static Equals also handles nulls.
			if (seen.Count == 0 || !Equals(seen[seen.Count - 1], v)) seen.Add(v);
		}
	}

	static List<object> Watch(Func<object> look)
	{
		// Attached to Main Camera so that Update runs every frame.
		Probe p = Session.Obj("Main Camera").AddComponent<Probe>();
		p.look = look;
		return p.seen;
	}

	static string Scene() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	/// <summary>
	/// Counts only exact interstitial reports.
	/// </summary>
	static IEnumerable<string> Ads() => EngineHost.Reports.Where(r => r == "Ad: interstitial");

	static float MapX() => Session.Obj("Map").transform.position.x;

	static Color MissionColor() => Session.Obj("TextMission").GetComponent<Text>().color;

	static AudioSource Source(string field) => (AudioSource)Build.Get(SoundSceneBegin.instan, field);

	/// <summary>Sprite name of the object at path ("4", "Rope2", "4/Star").</summary>
	static string Sprite(string path)
	{
		// Reads at most one child level: "4/Star" looks up Star under object 4, and any further
		// segments are ignored.
		string[] p = path.Split('/');
		Transform t = Session.Obj(p[0]).transform;
		if (p.Length > 1) t = t.FindChild(p[1]);
		return t.GetComponent<SpriteRenderer>().sprite.name;
	}

	/// <summary>Names on the friend avatars placed on map.</summary>
	static string[] Avatars(string map) => Session.Obj(map).GetComponentsInChildren<TextMesh>()
		.Where(t => t.gameObject.name == "Name").Select(t => t.text).ToArray();

	/// <summary>The gift timer shown, as a time span.</summary>
	static TimeSpan Timer() => TimeSpan.Parse(Session.Text("TextTimeGift"));

	/// <summary>
	/// Passes when the two spans differ by no more than two seconds in either direction.
	/// </summary>
	static void Near(TimeSpan want, TimeSpan shown) => Assert.True((want - shown).Duration().TotalSeconds <= 2, want + " shown " + shown);

	/// <summary>The PlayerPrefs of a saved TimeMobie of type at t.</summary>
	static object[] Stamp(string type, DateTime t) => new object[]
	{
		"year" + type, t.Year, "month" + type, t.Month, "date" + type, t.Day,
		"hour" + type, t.Hour, "minute" + type, t.Minute, "second" + type, t.Second,
	};

	/// <summary>
	/// Session.Menu writes pairs in order, so pairs in more override the stamp's pairs with the
	/// same key.
	/// </summary>
	static object[] Day(string type, int days, params object[] more) => Stamp(type, DateTime.Now.AddDays(days)).Concat(more).ToArray();

	/// <summary>Runs test with the phone's clock in a time zone where it is hour o'clock now.</summary>
	static void AtLocalHour(int hour, Action test)
	{
		string old = Environment.GetEnvironmentVariable("TZ");
		// e.g. at 23 UTC, 10 - 23 = -13 wraps to 11, keeping the offset within -12 to 14.
		int off = hour - DateTime.UtcNow.Hour;
		off = off < -12 ? off + 24 : off > 14 ? off - 24 : off;
		// In Etc/GMT names the sign is inverted, so an offset of +11 is written "Etc/GMT-11". Only
		// the hour is moved; the minutes stay those of UTC.
		Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (off > 0 ? "-" : "+") + Math.Abs(off));
		// Clearing the cached zone makes DateTime.Now follow the new TZ.
		TimeZoneInfo.ClearCachedData();
		try
		{
			test();
		}
		finally
		{
			// Restoring a TZ that was null removes the variable.
			Environment.SetEnvironmentVariable("TZ", old);
			TimeZoneInfo.ClearCachedData();
		}
	}
}
