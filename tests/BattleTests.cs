/*
 * Checks GamePlay battle rules end to end. Each test gets a Host from Session.Map or Session.Menu
 * and drives it with text commands such as click, drag, tap and wait. It then reads UI labels
 * through Session.Text, live objects through EngineHost.SceneObjects and private fields through
 * Build.Get. Money, Health and Until turn labels into numbers and poll the game, while Strike,
 * PlayMap2 and WalkedIn2s script longer plays. Generate runs CreatMap's private Start under a
 * fixed seed and collects its log, so the printed waves can be matched against the stored ones.
 * Many tests end by asserting that EngineHost.Exceptions stayed empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using UnityEngine;

/// <summary>GamePlay battle jobs: level set-up, waves, guns, bomb and helicopter, win and loss, frame-time test, CreatMap.</summary>
public class BattleTests
{
	// Map 2's land strips (MapBuilder.LandAreas): beside the first drop and on both sides of the middle run.
	static readonly string[] Land2 = { "-2.5 1.55", "-1 1.1", "0.6 1.1", "-1 -0.9", "0.6 -0.9" };

	/// <summary>
	/// Strips the trailing dollar sign, so "330$" gives 330; int.Parse throws if the label is
	/// empty.
	/// </summary>
	static int Money() { return int.Parse(Session.Text("LabelMoney").TrimEnd('$')); }
	static int Health() { return int.Parse(Session.Text("LabelHealth")); }
	/// <summary>
	/// Matches the exact object name, such as "FireCreacker1" for the first placed gun or
	/// "BombStart(Clone)".
	/// </summary>
	static bool Has(string name) { return EngineHost.SceneObjects().Any(o => o.name == name); }
	/// <summary>
	/// Collects every scene object that carries an Enemy component; objects without one give null
	/// and are dropped.
	/// </summary>
	static List<Enemy> Enemies() { return EngineHost.SceneObjects().Select(o => o.GetComponent<Enemy>()).Where(e => e != null).ToList(); }
	/// <summary>
	/// Reads the private dataMap of the running EnemyMoveController, so it reflects the loaded
	/// map's waves.
	/// </summary>
	static List<LisParaInWave> Waves() { return ((CrateDataMap)Build.Get(EnemyMoveController.instan, "dataMap")).parameterMap; }
	static ParentFireCreacker Gun(int n) { return Session.Obj("FireCreacker" + n).GetComponent<ParentFireCreacker>(); }
	static int Reward(Enemy e) { return (int)Build.Get(e, "getMoney"); }
	/// <summary>
	/// The tests count an enemy as killed once its heart has fallen below -1000.
	/// </summary>
	static bool Dead(Enemy e) { return e.heart < -1000f; }

	/// <summary>Waits in steps of `step` seconds until done() holds (at most max seconds); what the player noticed meanwhile.</summary>
	static string Until(Host h, Func<bool> done, float max, float step = 0.5f)
	{
		string seen = "";
		// done() is checked before every wait, so a condition that already holds costs no time and
		// gives "". With max 15 and step 0.5 there are at most 30 waits. The method returns the
		// same way on a timeout, so callers assert afterwards.
		for (float t = 0; t < max && !done(); t += step)
		{
			seen += h.Run("wait " + step) + "\n";
		}
		return seen;
	}

	/// <summary>The number of stars GameController.GetStarMap gives for the health left of the start's full health.</summary>
	static int Stars(int health, int full)
	{
		// Integer thresholds with full = 20: 20 gives 5, 19 gives 4 (above 18), 18 gives 3 (above
		// 14), 14 gives 2 (above 10), and 10 gives 1.
		return health >= full ? 5 : health > full * 9 / 10 ? 4 : health > full * 7 / 10 ? 3 : health > full * 5 / 10 ? 2 : 1;
	}

	[Fact]
	public void LevelSetUpShowsMapMoneyHealthAndWaves()
	{
		Session.Map(2);
		Assert.Equal("Map 2", Session.Text("LabelMap"));
		// Start money is the table value for map 2 followed by "$".
		Assert.Equal(GamePlayScene.SetMoney[2] + "$", Session.Text("LabelMoney"));
		// The health label shows the controller's private helth field unchanged.
		Assert.Equal("" + Build.Get(GameController.instan, "helth"), Session.Text("LabelHealth"));
		Assert.Equal("WAVE 1/" + Waves().Count, Session.Text("LabelWave"));
		// Map 2 opens the third buy slot; the fourth stays locked.
		Assert.NotNull(Session.Obj("Button_BuyFireCreacker3").GetComponent<BoxCollider>());
		Assert.Null(Session.Obj("Button_BuyFireCreacker4").GetComponent<BoxCollider>());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void GiftLevelShowsGiftAndMultipliesStartMoney()
	{
		// The prefs pairs unlock map 3, and the menu path (Play, wait, map button) loads the level
		// instead of Session.Map.
		Host h = Session.Menu("MapMax", 3);
		h.Run("click ButtonPlay");
		h.Run("wait 2");
		h.Run("click 3");
		// The multiplier is set after the map is chosen but before the 4 s wait, and is expected
		// to show as the GIFT label and twice SetMoney[3].
		GameData.xGcoin = 2;
		h.Run("wait 4");
		Assert.Equal("GIFT", Session.Text("LabelMap"));
		Assert.Equal(GamePlayScene.SetMoney[3] * 2 + "$", Session.Text("LabelMoney"));
	}

	[Fact]
	public void WaveButtonSendsEnemiesAlongThePathAndTheEndCostsHealth()
	{
		Host h = Session.Map(2);
		int full = Health();
		// Wave 1's size is the sum of numberEnemy over all its enemy sorts.
		int total = Waves()[0].lisEnemySortInWave.Sum(p => p.numberEnemy);
		// seen gathers each Run's report, so alarms from the button press and from the waits below
		// can be searched together.
		string seen = h.Run("click ButtonWave");
		Assert.Contains("+ AlarmNewWaveEnemy:", seen);
		// The label reads "waiting/total", and only its total is fixed at this point.
		Assert.EndsWith("/" + total, Session.Text("TextNumberEnemyInWave"));
		Assert.Equal("WAVE 1/" + Waves().Count, Session.Text("LabelWave"));
		Vector3[] path = MapBuilder.PathPoints(2);
		HashSet<Enemy> met = new HashSet<Enemy>();
		// Each poll adds the enemies now present to met, so enemies that later leave are still
		// known. The wait stops once health is down by at least 2, or after 15 s.
		seen += Until(h, () => { met.UnionWith(Enemies()); return Health() < full - 1; }, 15);
		// Every enemy that has set off (all but the count still shown) stands on a point of the path.
		int waiting = int.Parse(Session.Text("TextNumberEnemyInWave").Split('/')[0]);
		// Positions are compared with path points within 1e-3. Only enemies still waiting to set
		// off may be off the path, so at most the shown waiting count.
		Assert.InRange(Enemies().Count(e => !path.Any(p => Vector3.Distance(p, e.transform.position) < 1e-3f)), 0, waiting);
		Assert.Contains(Enemies(), e => path.Skip(1).Any(p => Vector3.Distance(p, e.transform.position) < 1e-3f));
		// No guns: every enemy gone reached the end and cost one health.
		Assert.Equal(full - met.Count(e => e == null), Health());
		Assert.Contains("+ Alarm:", seen);
		// Once all have set off, the countdown runs and then calls the next wave by itself.
		Until(h, () => Session.Text("LabelCountTimeNextWave") != "", 30, 0.1f);
		Assert.Equal("10", Session.Text("LabelCountTimeNextWave"));
		Until(h, () => Session.Text("LabelWave") != "WAVE 1/" + Waves().Count, 12);
		Assert.Equal("WAVE 2/" + Waves().Count, Session.Text("LabelWave"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void GunAtThePathEntranceDoesNotStallTheWaves()
	{
		Host h = Session.Map(2);
		// The first gun placed is named FireCreacker1 whichever buy button made it; the name
		// counts placements.
		h.Run("drag Button_BuyFireCreacker2 -7.2 2.3");
		Assert.True(Has("FireCreacker1"));
		h.Run("click ButtonWave");
		Until(h, () => Session.Text("LabelWave") != "WAVE 1/" + Waves().Count, 40);
		Assert.Equal("WAVE 2/" + Waves().Count, Session.Text("LabelWave"));
	}

	[Fact]
	public void WaveButtonIsOffUntilTheWaveHasSetOffAndNoCountdownAfterTheLast()
	{
		Host h = Session.Map(2);
		// Five Field Guns on all of map 2's land strips keep the waves going without losing.
		foreach (string s in Land2)
		{
			h.Run("drag Button_BuyFireCreacker1 " + s);
		}
		int n = Waves().Count;
		h.Run("click ButtonWave");
		// An immediate second press is ignored, so the label still shows wave 1.
		h.Run("click ButtonWave");
		Assert.Equal("WAVE 1/" + n, Session.Text("LabelWave"));
		for (int w = 2; w <= n; w++)
		{
			Until(h, () => Session.Text("LabelCountTimeNextWave") != "", 30);
			// A press during the countdown calls the next wave at once.
			h.Run("click ButtonWave");
			Assert.Equal("WAVE " + w + "/" + n, Session.Text("LabelWave"));
			Assert.Equal("", Session.Text("LabelCountTimeNextWave"));
			// Waves() is zero-based, so wave w's expected total is read at index w - 1.
			Assert.EndsWith("/" + Waves()[w - 1].lisEnemySortInWave.Sum(p => p.numberEnemy), Session.Text("TextNumberEnemyInWave"));
		}
		// After the last wave has set off, the wave alarm text clears. Half a second later the
		// game must not have ended, no countdown is running and the wave button's collider is off.
		Until(h, () => Session.Text("AlarmNewWaveEnemy") == "", 40);
		h.Run("wait 0.5");
		Assert.False(GameController.isEndGame);
		Assert.Equal("", Session.Text("LabelCountTimeNextWave"));
		Assert.False(Session.Obj("ButtonWave").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void DraggingAFieldGunOntoTheLandPlacesItForItsPrice()
	{
		Host h = Session.Map(2);
		h.Run("drag Button_BuyFireCreacker1 " + Land2[1]);
		// Buy button n costs GunBuilder.Prices[n - 1], here the Field Gun's Prices[0].
		Assert.Equal(GamePlayScene.SetMoney[2] - GunBuilder.Prices[0], Money());
		Assert.True(Session.Obj("FireCreacker1").activeInHierarchy);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void GunIsRefusedOffTheLandOnAnotherGunAndWithoutMoney()
	{
		Host h = Session.Map(2);
		int money = Money();
		// Both spots are off the land, so neither drag places a gun or takes money.
		h.Run("drag Button_BuyFireCreacker1 0 0.1");
		h.Run("drag Button_BuyFireCreacker1 -6 0");
		Assert.Equal(money, Money());
		Assert.False(Has("FireCreacker1"));
		// Button 3 takes Prices[2] and occupies Land2[1], so the next drag onto the same strip is
		// refused.
		h.Run("drag Button_BuyFireCreacker3 " + Land2[1]);
		money -= GunBuilder.Prices[2];
		Assert.Equal(money, Money());
		h.Run("drag Button_BuyFireCreacker1 " + Land2[1]);
		Assert.Equal(money, Money());
		Assert.False(Has("FireCreacker2"));
		// Too little money for the Laze Gun: its button is greyed and a drag places nothing.
		Assert.True(money < GunBuilder.Prices[1]);
		// Only the red channel is compared against the not-enough-money colour.
		Assert.Equal(GameController.instan.colorButtonFireNotMoney.r, Session.Obj("PriceBuyFireCreacker2").GetComponent<UILabel>().color.r);
		h.Run("drag Button_BuyFireCreacker2 " + Land2[3]);
		Assert.Equal(money, Money());
		// numberFireCreacker counts placed guns and stays at the one from button 3.
		Assert.Equal(1, GameController.numberFireCreacker);
	}

	[Fact]
	public void GunMenuUpgradesAndSellsAPlacedGun()
	{
		Host h = Session.Map(2);
		h.Run("drag Button_BuyFireCreacker1 " + Land2[1]);
		// A tap on a placed gun opens its menu with name, damage, upgrade and sell texts.
		h.Run("tap " + Land2[1]);
		Assert.Equal(new NameFireCracker().nameFireNormal, Session.Text("TextName"));
		// The sell price is 70% of what was paid, truncated: a price of 55 would give (int)38.5 =
		// 38.
		Assert.Equal("Sell " + (int)(GunBuilder.Prices[0] * 0.7f) + "$", Session.Text("TextPriseSell"));
		int money = Money();
		// "Up Level 40$" becomes 40 once the prefix and the dollar sign are removed.
		int up = int.Parse(Session.Text("TextUpgrade").Replace("Up Level ", "").TrimEnd('$'));
		// The damage promised for the next level is kept, to compare it with the current damage
		// after upgrading.
		string next = Session.Text("TextDamageUpNumber");
		h.Run("click TextUpgrade");
		h.Run("wait 1");
		Assert.Equal(money - up, Money());
		Assert.Equal(1, Gun(1).levelIndex);
		Assert.Equal(next, Session.Text("TextDamageNumber"));
		// After an upgrade both payments count: 55 + 40 = 95, and 95 × 0.7f truncates to 66.
		int back = (int)((GunBuilder.Prices[0] + up) * 0.7f);
		Assert.Equal("Sell " + back + "$", Session.Text("TextPriseSell"));
		h.Run("click TextPriseSell");
		Assert.Equal(money - up + back, Money());
		Assert.False(Has("FireCreacker1"));
		// Selling closes the menu, so its name text is empty.
		Assert.Equal("", Session.Text("TextName"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void UpgradeWithoutMoneyChangesNothing()
	{
		Host h = Session.Map(2);
		h.Run("drag Button_BuyFireCreacker1 " + Land2[1]);
		// The second gun spends enough that the first gun's upgrade cost can no longer be paid,
		// which the next assert checks.
		h.Run("drag Button_BuyFireCreacker3 " + Land2[3]);
		int money = Money();
		h.Run("tap " + Land2[1]);
		Assert.True(money < int.Parse(Session.Text("TextUpgrade").Replace("Up Level ", "").TrimEnd('$')));
		h.Run("click TextUpgrade");
		h.Run("wait 1");
		Assert.Equal(money, Money());
		Assert.Equal(0, Gun(1).levelIndex);
	}

	[Fact]
	public void GunsShootEnemiesAndKillsPayTheirReward()
	{
		Host h = Session.Map(2);
		h.Run("drag Button_BuyFireCreacker1 " + Land2[0]);
		int money = Money();
		h.Run("click ButtonWave");
		HashSet<Enemy> dead = new HashSet<Enemy>();
		// dead is a set, so an enemy seen dead on several polls is counted once. Polling runs
		// every 0.1 s for up to 20 s until three are dead.
		Until(h, () => { dead.UnionWith(Enemies().Where(Dead)); return dead.Count >= 3; }, 20, 0.1f);
		Assert.True(dead.Count >= 3);
		// Each kill pays that enemy's own private getMoney, and nothing else changed the money
		// meanwhile.
		Assert.Equal(money + dead.Sum(Reward), Money());
		// The dead leave the scene.
		h.Run("wait 1");
		// Killed enemies compare equal to null after a second, meaning they were removed.
		Assert.All(dead, e => Assert.True(e == null));
	}

	// Map 6's middle run: a gun here meets the first waves' tougher enemies one after another.
	const string Corner6 = "-2.3 1.1";

	[Fact]
	public void HellfireStartsOnlyAtFullChargeDoublesDamageAndBlocksUpgrade()
	{
		Host h = Session.Map(6);
		h.Run("drag Button_BuyFireCreacker1 " + Corner6);
		h.Run("click ButtonWave");
		h.Run("tap " + Corner6);
		string damage = Session.Text("TextDamageNumber");
		// Pressed before the charge is full, hellfire does not start and the shown damage stays
		// the same.
		h.Run("click TextHellFire");
		Assert.False(Gun(1).isHellFiring);
		Assert.Equal(damage, Session.Text("TextDamageNumber"));
		// The charge text ends in " 100%" once full; this can take up to 80 s of play.
		Until(h, () => Session.Text("TextHellFire").EndsWith(" 100%"), 80);
		int money = Money();
		h.Run("click TextHellFire");
		Assert.True(Gun(1).isHellFiring);
		// The damage text doubles as a float, so "12" would become "24".
		Assert.Equal("" + float.Parse(damage) * 2, Session.Text("TextDamageNumber"));
		Assert.EndsWith(" 0%", Session.Text("TextHellFire"));
		// With at least the gun's price in hand, the refused upgrade below is checked while money
		// is available.
		Assert.True(money >= GunBuilder.Prices[0]);
		h.Run("click TextUpgrade");
		Assert.Equal(0, Gun(1).levelIndex);
		// Money is not lowered by the refused upgrade, and kills may have raised it.
		Assert.True(Money() >= money);
		// Ten seconds later hellfire has run out and the damage is back to its old value.
		h.Run("wait 10");
		Assert.False(GameController.isEndGame);
		Assert.False(Gun(1).isHellFiring);
		Assert.Equal(damage, Session.Text("TextDamageNumber"));
	}

	[Fact]
	public void TargetModesAimAtTheNearestStrongestOrWeakestEnemy()
	{
		Host h = Session.Map(6);
		h.Run("drag Button_BuyFireCreacker1 " + Corner6);
		ParentFireCreacker gun = Gun(1);
		float range = (float)Build.Get(gun, "radiusFire");
		// Layer mask 1 << 8 limits the search to layer 8; only living objects tagged Enemy count
		// as in range.
		Func<List<Enemy>> inRange = () => Physics2D.OverlapCircleAll(gun.transform.position, range, 1 << 8)
			.Select(c => c.GetComponent<Enemy>()).Where(e => e != null && e.heart > 0 && e.tag == "Enemy").ToList();
		// True when at least two enemies in range have different heart values, so strongest and
		// weakest differ.
		Func<bool> mixed = () => inRange().Select(e => e.heart).Distinct().Count() > 1;
		h.Run("click ButtonWave");
		// Paused while enemies of different health are in range, so nothing moves or shoots.
		for (int i = 0; i < 200; i++)
		{
			// Up to 200 steps of 0.1 s. When a mix is seen the game is paused and checked again;
			// if the mix has gone, it is unpaused and waiting goes on.
			if (mixed())
			{
				h.Run("click ButtonPause");
				if (mixed()) break;
				h.Run("click ButtonPause");
			}
			h.Run("wait 0.1");
		}
		// Snapshot taken while paused, so the target checks below compare against enemies that no
		// longer move.
		List<Enemy> es = inRange();
		Assert.True(mixed());
		h.Run("tap " + Corner6);
		MenuButtonParameter menu = MenuButtonParameter.instan;
		Color chosen = (Color)Build.Get(menu, "colorTextChose");
		Func<GameObject> target = () => (GameObject)Build.Get(gun, "targetToFire");
		h.Run("click TextTargetStrongest");
		// Strongest means highest heart; OrderBy is stable, so on a tie the first enemy in es
		// wins.
		Assert.Same(es.OrderBy(e => -e.heart).First().gameObject, target());
		Assert.Equal(chosen, menu.textTargetStrongest.color);
		Assert.NotEqual(chosen, menu.textTargetNearest.color);
		h.Run("click TextTargetWeak");
		Assert.Same(es.OrderBy(e => e.heart).First().gameObject, target());
		Assert.Equal(chosen, menu.textTargetWeak.color);
		h.Run("click TextTargetNearest");
		// Nearest uses 2D distance; the Vector2 conversion drops z.
		Assert.Same(es.OrderBy(e => Vector2.Distance(e.transform.position, gun.transform.position)).First().gameObject, target());
		Assert.Equal(chosen, menu.textTargetNearest.color);
	}

	/// <summary>
	/// Drags buy button n to where the enemy that set off last will be `frames` frames after the release
	/// (its pace measured over 6 frames), a little ahead so that it walks into the growing blast.
	/// </summary>
	static void Strike(Host h, int n, int frames)
	{
		Vector3[] path = MapBuilder.PathPoints(GunBuilder.MapUnlockBomb);
		// Index of the path point the enemy stands on exactly, or -1 when it is between points or
		// off the path.
		Func<Enemy, int> at = e => Array.FindIndex(path, p => Vector3.Distance(p, e.transform.position) < 1e-3f);
		// Picks the living, active enemy furthest behind among those in the first third of the
		// path, excluding point 0.
		Func<Enemy> last = () => Enemies().Where(e => e.heart > 0 && e.gameObject.activeInHierarchy && at(e) > 0 && at(e) < path.Length / 3).OrderBy(at).FirstOrDefault();
		Until(h, () => last() != null, 20, 0.1f);
		Enemy e = last();
		int i1 = at(e);
		h.Run("wait 0.1");
		int i2 = at(e);
		// Pace is measured as path points walked in 0.1 s. For example, i1 10, i2 16 and frames 60
		// give 16 + 6·(DragFrames + 61)/6 + 8 = DragFrames + 85, capped at the last point.
		Vector3 to = path[Math.Min(path.Length - 1, i2 + (i2 - i1) * (Host.DragFrames + 1 + frames) / 6 + 8)];
		h.Run("drag Button_BuyFireCreacker" + n + " " + to.x + " " + to.y);
	}

	[Fact]
	public void TimeBombAndHelicopterChargeAfterTheFirstWaveAndStrike()
	{
		Host h = Session.Map(GunBuilder.MapUnlockBomb);
		h.Run("wait 2");
		// Both charges stay at 0% before the first wave even after 2 s.
		Assert.Equal("0%", Session.Text("PercentageFireCreacker7"));
		Assert.Equal("0%", Session.Text("PercentageFireCreacker8"));
		h.Run("click ButtonWave");
		Until(h, () => Session.Text("TextNumberFireCreacker7") == "1", 25);
		Assert.Equal("1", Session.Text("TextNumberFireCreacker7"));
		HashSet<Enemy> seen = new HashSet<Enemy>();
		// seen keeps every enemy ever met. The count includes those killed or just hurt below
		// their private heartMax, so it can only grow.
		Func<int> hurt = () => { seen.UnionWith(Enemies()); return seen.Count(e => Dead(e) || e.heart < (float)Build.Get(e, "heartMax")); };
		// The bomb gets a 60-frame lead and the helicopter later gets 100.
		Strike(h, 7, 60);
		int before = hurt();
		Assert.Equal("0", Session.Text("TextNumberFireCreacker7"));
		h.Run("wait 1.5");
		Assert.True(hurt() > before);
		Until(h, () => Session.Text("PercentageFireCreacker8") == "100%", 25);
		Assert.Equal("100%", Session.Text("PercentageFireCreacker8"));
		before = hurt();
		int money = Money();
		Strike(h, 8, 100);
		h.Run("wait 2");
		Assert.True(hurt() > before);
		// Helicopter kills pay, and firing uses up its charge.
		Assert.True(Money() > money);
		Assert.NotEqual("100%", Session.Text("PercentageFireCreacker8"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BombIsLockedBeforeItsMapAndNothingIsDroppedUncharged()
	{
		Host h = Session.Map(GunBuilder.MapUnlockBomb - 1);
		h.Run("click ButtonWave");
		// On the map before the bomb unlocks, the drag is answered with text starting "error:",
		// while the helicopter still charges.
		Assert.StartsWith("error:", h.Run("drag Button_BuyFireCreacker7 0 0"));
		h.Run("wait 3");
		Assert.Equal("0%", Session.Text("PercentageFireCreacker7"));
		Assert.NotEqual("0%", Session.Text("PercentageFireCreacker8"));
		// Uncharged bomb and helicopter: a drag makes no strike.
		h = Session.Map(GunBuilder.MapUnlockBomb);
		h.Run("click ButtonWave");
		h.Run("drag Button_BuyFireCreacker7 0 0");
		h.Run("drag Button_BuyFireCreacker8 0 0");
		// Neither drag created the bomb or helicopter clone, and the bomb count stays 0.
		Assert.False(Has("BombStart(Clone)") || Has("FlyStart(Clone)"));
		Assert.Equal("0", Session.Text("TextNumberFireCreacker7"));
	}

	/// <summary>Places five Field Guns on map 2, sends the waves and upgrades while money allows, until the end panel shows.</summary>
	static void PlayMap2(Host h)
	{
		foreach (string s in Land2)
		{
			h.Run("drag Button_BuyFireCreacker1 " + s);
		}
		h.Run("click ButtonWave");
		// At most 60 rounds of 2 s, stopping as soon as the game has ended.
		for (int t = 0; t < 60 && !GameController.isEndGame; t++)
		{
			h.Run("wait 2");
			// Where is lazy, so Money() >= 40 is checked again before each strip; upgrades stop
			// once money falls below 40.
			foreach (string s in Land2.Where(s => Money() >= 40))
			{
				h.Run("tap " + s);
				h.Run("click TextUpgrade");
			}
		}
		// Twenty more seconds let the end panel appear.
		h.Run("wait 20");
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(5, 1)]
	[InlineData(0, 2)]
	public void WinGivesStarsByHealthCoinsNextMapAndSavesOnlyBetterStars(int saved, int gift)
	{
		// Map 1 has 5 stars saved, map 2 has `saved`, and there are 7 coins; the map is then
		// chosen through the menu.
		Host h = Session.Menu("MapMax", 2, "NumberStar1", 5, "NumberStar2", saved, "GCoin", 7);
		h.Run("click ButtonPlay");
		h.Run("wait 2");
		h.Run("click 2");
		// Set after the map click so that the loading level picks it up; 2 marks the gift case.
		GameData.xGcoin = gift;
		h.Run("wait 4");
		int full = Health();
		PlayMap2(h);
		Assert.True(Health() > 0);
		int stars = Stars(Health(), full);
		for (int i = 1; i <= 5; i++)
		{
			Assert.Equal(i <= stars, Session.Obj("Star" + i).activeInHierarchy);
		}
		// The gift multiplier is back to 1 after the win screen; the coins were paid with it.
		Assert.Equal(1, GameData.xGcoin);
		// Coins are the first `stars` GcoinWin amounts times the gift: stars 3 and gift 2 pay
		// (Star1 + Star2 + Star3) × 2.
		int coins = new Func<int>[] { GcoinWin.Star1, GcoinWin.Star2, GcoinWin.Star3, GcoinWin.Star4, GcoinWin.Star5 }.Take(stars).Sum(f => f()) * gift;
		Assert.Equal(7 + coins, PlayerPrefs.GetInt("GCoin", 0));
		if (gift == 1)
		{
			Assert.Equal(Math.Max(saved, stars), GameState.GetStar(2));
			// Map 1's 5 stars and map 2's (3 or more) reach the 8 that map 3 needs.
			Assert.True(stars >= 3);
			Assert.Equal(3, GameState.GetMapMax());
			Assert.Equal("Next Map", Session.Text("Next Map"));
		}
		else
		{
			// With the gift multiplier, stars are not saved, map 3 stays locked and there is no
			// Next Map button.
			Assert.Equal(saved, GameState.GetStar(2));
			Assert.Equal(2, GameState.GetMapMax());
			Assert.False(Has("Next Map"));
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void HealthZeroLosesWithTheRestartPanel()
	{
		// Map 7 with no guns; health is polled every 2 s for up to 90 s.
		Host h = Session.Map(7, "GCoin", 7);
		h.Run("click ButtonWave");
		Until(h, () => Health() == 0, 90, 2);
		Assert.Equal(0, Health());
		h.Run("wait 5");
		Assert.Equal("Restart Mission", Session.Text("Restart Mission"));
		Assert.Equal("BoardYouLose", Session.Obj("Board").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Session.Obj("Star1").activeInHierarchy);
		Assert.Equal("", Session.Text("LabelCountTimeNextWave"));
		// A loss pays no coins, saves no stars, unlocks nothing and stores Pobup.youLose under
		// starMission.
		Assert.Equal(7, PlayerPrefs.GetInt("GCoin", 0));
		Assert.Equal(0, GameState.GetStar(7));
		Assert.Equal(7, GameState.GetMapMax());
		Assert.Equal(Pobup.youLose, PlayerPrefs.GetInt("starMission", 0));
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>Index on MapBuilder.PathPoints(2) of the enemy furthest along, 2 s after the wave button.</summary>
	static int WalkedIn2s(Host h)
	{
		h.Run("click ButtonWave");
		h.Run("wait 2");
		Vector3[] path = MapBuilder.PathPoints(2);
		// Gives -1 if no enemy stands exactly on a point; Max throws if there are no enemies at
		// all.
		return Enemies().Max(e => Array.FindIndex(path, p => Vector3.Distance(p, e.transform.position) < 1e-3f));
	}

	[Fact]
	public void FrameTimeTestSavesTheStableFrameTimeAndASavedOneSkipsIt()
	{
		Host h = Session.Map(2);
		// A first run saves the measured frame time: Round(1000/60) = 17, so 0.017.
		Assert.Equal(Mathf.Round(1000f / 60f) / 1000f, PlayerPrefs.GetFloat("DentaTimeStable", -1f));
		Assert.True(EnemyMoveController.instan.isTestTimeScale);
		int measured = WalkedIn2s(h);
		// A slow phone's saved frame time (twice as long) is kept and makes enemies take longer steps.
		float slow = 2 * Mathf.Round(1000f / 60f) / 1000f;
		h = Session.Map(2, "DentaTimeStable", slow);
		// With a saved value the TestTimeDeltatime object is not created, and the saved value is
		// kept.
		Assert.False(Has("TestTimeDeltatime"));
		Assert.Equal(slow, PlayerPrefs.GetFloat("DentaTimeStable", -1f));
		Assert.True(EnemyMoveController.instan.isTestTimeScale);
		// Steps twice as long should roughly double the distance walked in 2 s; 1.6 to 2.4 allows
		// for rounding.
		Assert.InRange(WalkedIn2s(h), measured * 1.6f, measured * 2.4f);
	}

	/// <summary>Runs CreatMap's Start as its editor tool would (map 3's settings) with a seed; the wave text it printed.</summary>
	static string Generate(int seed, out CreatMap c, int numberSortEnemy = 9)
	{
		// Fields are set by name and value pairs; numberSortEnemy is the highest enemy sort the
		// generator may use.
		c = Build.Add<CreatMap>(EngineHost.Prefab(Build.Obj("CreatMapTest")), "mapIndex", 3, "waveMax", 5, "enemyMax", 4,
			"numberFireCrackerUpdate", 12, "moneyStart", 330, "difficleIndex", 2, "numberSortEnemy", numberSortEnemy);
		// A fresh data asset is made for each call, so earlier runs leave no waves behind.
		c.dataMap = ScriptableObject.CreateInstance<CrateDataMap>();
		string text = "";
		// Everything Start logs is concatenated into text.
		EngineHost.Log = s => text += s;
		UnityEngine.Random.InitState(seed);
		try
		{
			typeof(CreatMap).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
		}
		finally
		{
			// The log hook is cleared even if Start throws, so later tests do not write into this
			// string.
			EngineHost.Log = null;
		}
		return text;
	}

	[Fact]
	public void WaveGeneratorRepeatsForASeedAndParsesItsLinesIntoWaves()
	{
		Session.Menu();
		string text = Generate(7, out CreatMap c);
		Assert.Equal(text, Generate(7, out _));
		Assert.NotEqual(text, Generate(8, out _));
		// Cuts from "Wave1" and splits on "Wave", giving one chunk per wave. For example,
		// "Wave1\n2:3\nWave2…" gives "1\n2:3\n" and "2…".
		string[] waves = text.Substring(text.IndexOf("Wave1")).Split("Wave", StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(5, waves.Length);
		Assert.Equal(waves.Length, c.dataMap.parameterMap.Count);
		for (int w = 0; w < waves.Length; w++)
		{
			// The first line of each chunk holds the wave number; each remaining line reads
			// "sort:count".
			string[] lines = waves[w].Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
			List<ParameterSortEnemy> got = c.dataMap.parameterMap[w].lisEnemySortInWave;
			Assert.NotEmpty(lines);
			Assert.Equal(lines.Length, got.Count);
			for (int i = 0; i < lines.Length; i++)
			{
				string[] f = lines[i].Split(':');
				Assert.Equal(int.Parse(f[0]), got[i].enemySort);
				Assert.Equal(int.Parse(f[1]), got[i].numberEnemy);
				// Enemy sorts are 1-based, so sort s takes its timeAppear from c.enemy[s - 1].
				Assert.Equal(c.enemy[got[i].enemySort - 1].timeAppear, got[i].timeAppearEnemy);
				// Sorts rise strictly within a wave, so no sort appears twice.
				Assert.True(i == 0 || got[i - 1].enemySort < got[i].enemySort);
			}
		}
		// The highest enemy sort allowed (numberSortEnemy) is written like the others.
		Generate(7, out c, 6);
		Assert.Contains(c.dataMap.parameterMap, w => w.lisEnemySortInWave.Any(e => e.enemySort == 6));
		Assert.DoesNotContain(c.dataMap.parameterMap, w => w.lisEnemySortInWave.Any(e => e.enemySort > 6));
		// An upgrade replaces the gun by its next level, which then counts all that was paid for it.
		List<FireCreackerParameter> guns = new List<FireCreackerParameter> { c.fireCreacker[0] };
		// Calls the private LiChoseFires with an upgrade step; the list's single gun is replaced
		// in place.
		typeof(CreatMap).GetMethod("LiChoseFires", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { "FireCrackerUp", 20, guns, c.fireCreacker });
		// The one remaining entry must be level 2 with fireHearted 477 and moneyBuy 40.
		Assert.Equal(new[] { (2, 477, 40) }, guns.Select(g => (g.level, g.fireHearted, g.moneyBuy)));
	}

	[Fact]
	public void MapWavesRepeatInEveryRunButTheGameRandomIsNotSeededByThem()
	{
		List<string> waves = new List<string>();
		List<int> draws = new List<int>();
		for (int run = 0; run < 3; run++)
		{
			Session.Map(2);
			waves.Add(string.Join(";", Waves().Select(w => string.Join(",", w.lisEnemySortInWave.Select(e => e.enemySort + ":" + e.numberEnemy)))));
			// One random draw is taken right after each pass calls Session.Map(2) again.
			draws.Add(UnityEngine.Random.Range(0, int.MaxValue));
		}
		// The waves are identical in all three passes, yet all three draws differ.
		Assert.Single(waves.Distinct());
		Assert.Equal(3, draws.Distinct().Count());
	}

	/// <summary>
	/// Health factor by map: 1.25 at 5, 4/3 from 6 to 11, 1.5 from 12 to 20, and 2 at 21.
	/// </summary>
	[Theory]
	[InlineData(5, 1.25f)]
	[InlineData(6, 4f / 3f)]
	[InlineData(11, 4f / 3f)]
	[InlineData(12, 1.5f)]
	[InlineData(20, 1.5f)]
	[InlineData(21, 2f)]
	public void EnemyHealthStepsUpAtMaps6And12And21(int map, float factor)
	{
		Host h = Session.Map(map);
		h.Run("click ButtonWave");
		GameObject[] sorts = (GameObject[])Build.Get(EnemyMoveController.instan, "enemyObject");
		Assert.NotEmpty(Enemies());
		foreach (Enemy e in Enemies())
		{
			// The enemy's base heart comes from the prefab whose name plus "(Clone)" matches the
			// enemy's name.
			float table = sorts.Single(s => e.name == s.name + "(Clone)").GetComponent<Enemy>().heart;
			// Truncated after scaling: a prefab heart of 90 on map 6 gives 90 × 4/3 = 120.
			Assert.Equal((int)(table * factor), e.heart);
		}
	}
}
