using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guns as the GamePlay scene holds them: the drag objects of buy buttons 1..8 (prefabs), the
/// item-6 gun and the gun menu. Numbers follow CreatMap's tables (prices, upgrade prices).
/// </summary>
public static class GunBuilder
{
	public const int MapUnlockBomb = 6;

	/// <summary>ButtonGame.fireCreackerPrise: Field Gun, Laze, Rocket, Burn, Light, Slow.</summary>
	public static int[] Prices = { 20, 50, 80, 120, 200, 100 };

	const int LayerFireCreacker = 10;
	const int LayerSlow = 11;
	const int MaskEnemy = 1 << 8;
	const int MaskLand = 1 << 12;

	/// <summary>
	/// One buyable gun: what its ParentFireCreacker is given. Damage a second is a tenth of CreatMap's
	/// fireHearted for the level (enemies have a tenth of CreatMap's heart: MapBuilder).
	/// </summary>
	class Gun
	{
		public string type;          // CreatMap's name
		public string name;          // shown in the menu
		public float range;
		public float[] damage;       // per level 0..4 (shown; the hit for normal, laze, rocket, light)
		public float[] delay;        // seconds between shots, per level
		public int[] priseUp;        // level i -> i + 1
		public TypeCatrigdeEffect effect;
		public string soundLoop;
		public float hellfireEachFire;
	}

	static Gun[] Guns()
	{
		NameFireCracker names = new NameFireCracker();
		return new Gun[]
		{
			new Gun { type = "FireNormal", name = names.nameFireNormal, range = 1.8f,
				damage = new float[] { 10, 21, 34, 58, 96 }, delay = DelayNormal,
				priseUp = new int[] { 20, 40, 80, 160 }, effect = TypeCatrigdeEffect.Cannon, soundLoop = "", hellfireEachFire = 2f },
			new Gun { type = "FireLaze", name = "Laze Gun", range = 1.6f,
				damage = new float[] { 5, 11, 20, 41, 81 }, delay = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f },
				priseUp = new int[] { 50, 100, 200, 400 }, effect = TypeCatrigdeEffect.Cannon, soundLoop = "Laze", hellfireEachFire = 0.5f },
			new Gun { type = "FireRocket", name = names.nameFireRocket, range = 2.4f,
				damage = new float[] { 100, 176, 320, 576, 1014 }, delay = DelayRocket,
				priseUp = new int[] { 80, 160, 320, 640 }, effect = TypeCatrigdeEffect.Rocket, soundLoop = "", hellfireEachFire = 5f },
			// Burn damage is Enemy's own (a tick every 0.5 s while burning); shown per tick.
			new Gun { type = "FireBurn", name = "Burn Gun", range = 1.4f,
				damage = new float[] { 15, 15, 240, 450, 1050 }, delay = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f },
				priseUp = new int[] { 120, 240, 480, 960 }, effect = TypeCatrigdeEffect.Cannon, soundLoop = "BurnFire", hellfireEachFire = 1f },
			new Gun { type = "FireLight", name = "Light Gun", range = 2.0f,
				damage = new float[] { 30, 75, 164, 308, 603 }, delay = new float[] { 0.25f, 0.25f, 0.25f, 0.25f, 0.25f },
				priseUp = new int[] { 200, 400, 800, 1600 }, effect = TypeCatrigdeEffect.Cannon, soundLoop = "Light", hellfireEachFire = 0.8f },
			// Slow: the speed taken off the enemies in its field; shown as its damage.
			new Gun { type = "FireSlow", name = "Slow Gun", range = 1.5f,
				damage = DamageSlow, delay = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f },
				priseUp = new int[] { 100, 200, 400, 800 }, effect = TypeCatrigdeEffect.Cannon, soundLoop = "Slow", hellfireEachFire = 1f },
		};
	}

	static readonly float[] DelayNormal = { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f };
	static readonly float[] DelayRocket = { 1.2f, 1.1f, 1.0f, 0.9f, 0.8f };
	// Speed taken off (enemies walk at 5..6.2; under about 4.6 they go at half pace or less); the
	// hellfire doubles it.
	static readonly float[] DamageSlow = { 0.9f, 1.2f, 1.5f, 1.8f, 2.1f };

	/// <summary>ButtonGame.fireCreackerObjectStart[0..7].</summary>
	public static GameObject[] BuildStarters()
	{
		GameObject[] starters = new GameObject[8];
		Gun[] guns = Guns();
		for (int i = 0; i < guns.Length; i++)
		{
			starters[i] = BuildGunStarter(i + 1, guns[i]);
		}
		starters[6] = BuildBombStarter();
		starters[7] = BuildFlyStarter();
		return starters;
	}

	/// <summary>A FireCreackerCalledFirst drag object holding its gun (inactive) on layer FireCreacker.</summary>
	static GameObject BuildGunStarter(int number, Gun g)
	{
		GameObject drag = DragObject("FireCreackerStart" + number);
		GameObject gun = GunObject(g.type, drag.transform);

		GameObject[] rotat = new GameObject[5];
		GameObject[] phunLua = new GameObject[5];
		for (int lv = 0; lv < 5; lv++)
		{
			rotat[lv] = Build.SpriteObj(g.type + "Level" + (lv + 1), gun.transform, 0, 0, lv == 0).gameObject;
			if (g.type == "FireBurn")
			{
				// gun / level / "Lua" / "Phun Lua1": Enemy looks three parents up for the gun.
				GameObject lua = Build.SpriteObj("Lua", rotat[lv].transform, 0, 0, false).gameObject;
				GameObject phun = Build.Obj("Phun Lua1", lua.transform, 0, g.range / 2f);
				CircleCollider2D c = phun.AddComponent<CircleCollider2D>();
				c.radius = g.range / 2f;
				c.isTrigger = true;
				phunLua[lv] = lua;
			}
			else if (g.type == "FireSlow")
			{
				// gun / level / "Slow" / "Dan Slow" on the "Slow" layer.
				GameObject slow = Build.SpriteObj("Slow", rotat[lv].transform).gameObject;
				GameObject dan = Build.Obj("Dan Slow", slow.transform);
				dan.layer = LayerSlow;
				CircleCollider2D c = dan.AddComponent<CircleCollider2D>();
				c.radius = g.range;
				c.isTrigger = true;
			}
		}

		object[] fields = GunFields(g, rotat, g.damage, g.delay, g.priseUp, Prices[number - 1]);
		if (g.type == "FireBurn")
		{
			Build.Add<FireCrackerBurnFire>(gun, Append(fields, "obj_PhunLua", phunLua));
		}
		else if (g.type == "FireSlow")
		{
			Build.Add<FireCrackerSlow>(gun, Append(fields, "damageSlowEachLevel", DamageSlow));
		}
		else
		{
			Build.Add<ParentFireCreacker>(gun, fields);
		}

		CalledFirst(drag, gun);
		return EngineHost.Prefab(drag);
	}

	static object[] GunFields(Gun g, GameObject[] rotat, float[] damage, float[] delay, int[] priseUp, int priseBuy)
	{
		return new object[]
		{
			"fireCreackerRotat", rotat,
			"clipFire", Build.Clip("Fire" + g.type, 0.3f),
			"radiusFire", g.range,
			"layerEnemy", MaskEnemy,
			"damageEachLevel", damage,
			"timeDelayFireEachLevel", delay,
			"typeCatrigde", g.effect,
			"speedRotation", 12f,
			"typeSoundLoop", g.soundLoop,
			"nameFireCreacker", g.name,
			"priseBuy", priseBuy,
			"priseUpLevel", priseUp,
			"partSell", 0.7f,
			"timeUpgrate", 0.5f,
			"textHellfire", "Hellfire",
			"multilDamageHellfire", 2f,
			"timeHellfire", 10f,
			"persendHellFireEachFire", g.hellfireEachFire,
		};
	}

	static object[] Append(object[] a, params object[] b)
	{
		List<object> l = new List<object>(a);
		l.AddRange(b);
		return l.ToArray();
	}

	static GameObject DragObject(string name)
	{
		GameObject drag = Build.Obj(name);
		drag.tag = "ToBuy";
		return drag;
	}

	/// <summary>The placed gun: inactive under its drag object, a 3D box (taps, placing) and a 2D circle (tutorial places) on layer FireCreacker.</summary>
	static GameObject GunObject(string name, Transform drag)
	{
		GameObject gun = Build.Obj(name, drag, 0, 0, 0, false);
		gun.layer = LayerFireCreacker;
		Build.Box(gun, 0.8f, 0.8f);
		CircleCollider2D c = gun.AddComponent<CircleCollider2D>();
		c.radius = 0.3f;
		Build.SpriteObj("Base", gun.transform);
		return gun;
	}

	/// <summary>FireCreackerCalledFirst on the drag object: its range circle, the placing effect, land only.</summary>
	static void CalledFirst(GameObject drag, GameObject gun)
	{
		SpriteRenderer sphere = Build.SpriteObj("FireCreackSphere", drag.transform);
		GameObject effect = Build.SpriteObj("FireCreackEffect", drag.transform, 0, 0, false).gameObject;
		Build.Add<FireCreackerCalledFirst>(drag,
			"clipPut", Build.Clip("Put", 0.3f),
			"fireCreackObject", gun,
			"fireCreackSphere", sphere.gameObject,
			"radius", 0.4f,
			"fireCreackEffect", effect,
			"layerMaskForbid", MaskLand);
	}

	/// <summary>Button 7: the time bomb, an Item2 blast where it is dropped.</summary>
	static GameObject BuildBombStarter()
	{
		GameObject drag = DragObject("BombStart");
		drag.AddComponent<SpriteRenderer>().sprite = Build.Sprite("Bomb");
		GameObject item2 = Item2Object(drag.transform, 150f, 1.6f);
		Build.Add<BombCalledFirst>(drag,
			"objOn", item2,
			"clipPutBomb", Build.Clip("PutBomb", 0.3f));
		return EngineHost.Prefab(drag);
	}

	/// <summary>
	/// Button 8 (the helicopter) and item 4: the flying unit flies to the release point and drops
	/// an Item2 blast.
	/// </summary>
	public static GameObject BuildFlyStarter(string name = "FlyStart", string unit = "Helicopter")
	{
		GameObject drag = DragObject(name);
		drag.AddComponent<SpriteRenderer>().sprite = Build.Sprite("AimFly");
		GameObject item2 = Item2Object(drag.transform, 300f, 2.0f);
		GameObject fly = Build.SpriteObj(unit, drag.transform, 0, 0, false).gameObject;
		Build.Add<FlyCallFirst>(drag,
			"objOn", item2,
			"objFly", fly,
			"posFlyStart", new Vector3(-7f, -4f, 0),
			"speedFly", 12f,
			"clipFly", Build.Clip("Fly", 1f));
		return EngineHost.Prefab(drag);
	}

	/// <summary>An inactive "Item2" (the game's area blast) with its effect and picture.</summary>
	static GameObject Item2Object(Transform parent, float damage, float radiusMax)
	{
		GameObject item2 = Build.Obj("Item2", parent, 0, 0, 0, false);
		GameObject efx = Build.SpriteObj("EfxBomb", item2.transform, 0, 0, false).gameObject;
		GameObject picture = Build.SpriteObj("PictureBom", item2.transform).gameObject;
		Build.Add<Item2>(item2,
			"damage", damage,
			"radiusMax", radiusMax,
			"disStep", 0.3f,
			"timeWaitStep", 0.1f,
			"minusScale", 0.2f,
			"layerEnemy", MaskEnemy,
			"objEfx", efx,
			"pictureBom", picture,
			"clipBombEfx", Build.Clip("BombEfx", 1f));
		return item2;
	}

	/// <summary>The item-6 gun (ChoseItem item6): a FireCreackerCalledFirst holding an Item6 at its top level.</summary>
	public static GameObject BuildItem6Starter()
	{
		GameObject drag = DragObject("Item6Start");
		GameObject gun = GunObject("Item6", drag.transform);

		GameObject picture = Build.SpriteObj("Item6Gun", gun.transform).gameObject;
		// Item6 stays at level 4 (the menu shows "Level Max"); every entry is its one picture.
		GameObject[] rotat = { picture, picture, picture, picture, picture };

		GameObject fired = Build.SpriteObj("Fired", gun.transform, 0, 0.6f, false).gameObject;
		TextMesh texFired = Build.Text("TexFired", gun.transform, 0, -0.6f, "");
		GameObject hand = Build.SpriteObj("HandItem6", gun.transform, 0.4f, -0.4f, false).gameObject;
		List<GameObject> cartrigdes = new List<GameObject>();
		for (int i = 0; i < 3; i++)
		{
			GameObject c = Build.SpriteObj("CartrigdeItem6_" + (i + 1), gun.transform, 0, 0, false).gameObject;
			Build.Add<CartrigdeFly>(c, "radiusDamage", 0.3f, "layerEnemy", MaskEnemy);
			cartrigdes.Add(c);
		}

		Gun g = new Gun { type = "Item6", name = "Destroyer", range = 3f, effect = TypeCatrigdeEffect.Rocket, soundLoop = "" };
		float[] damage = { 99999, 99999, 99999, 99999, 99999 };
		float[] delay = { 6.8f, 6.8f, 6.8f, 6.8f, 6.8f };
		object[] fields = GunFields(g, rotat, damage, delay, new int[0], 0);
		fields = Append(fields,
			"levelIndex", 4,
			"obj_fired", fired,
			"speedMoveCartrigde", 60f,
			"tex_Fired", texFired,
			"spriteFire", Build.Sprite("Item6Fire"),
			"spriteNormal", picture.GetComponent<SpriteRenderer>().sprite,
			"lis_CartrigdeItem6", cartrigdes,
			"obj_HandItem6", hand);
		Item6 item6 = Build.Add<Item6>(gun, fields);
		// Its hellfire text is its shot ("Destroy NN%", the reload), with no damage multiplier.
		Build.Set(item6, "textHellfire", "Destroy");
		Build.Set(item6, "multilDamageHellfire", 1f);

		CalledFirst(drag, gun);
		return EngineHost.Prefab(drag);
	}

	/// <summary>
	/// The gun menu in CameraButton's region: shown at (405.5, 0), hidden at (420, 0); its tappable
	/// texts have BoxColliders; "posHellfire" marks the hellfire text for Item6's hint.
	/// </summary>
	public static MenuButtonParameter BuildGunMenu(Camera cameraButton, Camera cameraZoomMove)
	{
		GameObject root = Build.Obj("GunMenu");
		GameObject appear = Build.Obj("PosMenuButtonAppear", root.transform, 405.5f, 0);
		GameObject enable = Build.Obj("PosMenuButtonEnable", root.transform, 420f, 0);

		// The panel (no collider of its own: only its texts are tapped).
		GameObject panel = Build.Obj("MenuButton", root.transform, 420f, 0);
		panel.AddComponent<SpriteRenderer>().sprite = Build.Sprite("MenuButton");
		Transform p = panel.transform;

		TextMesh textName = Label("TextName", p, -0.5f, 4.1f, "");
		GameObject level = Build.SpriteObj("Level", p, 2.2f, 4.1f).gameObject;
		TextMesh textDamage = Label("TextDamage", p, -1.6f, 3.4f, "Damage");
		TextMesh textDamageNumber = Label("TextDamageNumber", p, 0.4f, 3.4f, "");
		TextMesh textSpeedFireNumber = Label("TextSpeedFireNumber", p, 2.0f, 3.4f, "");
		TextMesh textDamageUp = Label("TextDamageUp", p, -1.6f, 2.8f, "Next");
		TextMesh textDamageUpNumber = Label("TextDamageUpNumber", p, 0.4f, 2.8f, "");
		TextMesh textSpeedFireNumberUp = Label("TextSpeedFireNumberUp", p, 2.0f, 2.8f, "");
		TextMesh textMultil = Label("TextMultilDamageHellfire", p, 0.25f, 2.2f, "");
		GameObject scaleHellfire = Build.SpriteObj("ScaleHellfire", p, 0.25f, 1.8f, false).gameObject;
		scaleHellfire.transform.localScale = new Vector3(4f, 0.2f, 1f);

		TextMesh textUpgrade = Button("TextUpgrade", p, 1.1f);
		TextMesh textHellFire = Button("TextHellFire", p, 0.3f);
		Build.Obj("posHellfire", p, 0.25f, 0.3f);
		GameObject picHellfire = Build.SpriteObj("PicHellfireItem6", p, 2.3f, 0.3f, false).gameObject;
		TextMesh textPriseSell = Button("TextPriseSell", p, -0.5f);
		TextMesh textNearest = Button("TextTargetNearest", p, -1.5f);
		TextMesh textStrongest = Button("TextTargetStrongest", p, -2.3f);
		TextMesh textWeak = Button("TextTargetWeak", p, -3.1f);

		List<Sprite> spriteLevel = new List<Sprite>();
		for (int i = 1; i <= 5; i++)
		{
			spriteLevel.Add(Build.Sprite("Level" + i));
		}
		float[] delayNormal = { DelayNormal[0], DelayNormal[1], DelayNormal[2], DelayNormal[3], DelayNormal[4], DelayNormal[4] };
		float[] delayRocket = { DelayRocket[0], DelayRocket[1], DelayRocket[2], DelayRocket[3], DelayRocket[4], DelayRocket[4] };

		MenuButtonParameter menu = Build.Add<MenuButtonParameter>(root,
			"posMenuButtonAppear", appear.transform,
			"posMenuButtonEnable", enable.transform,
			"speedMoveMenuButton", 30f,
			"menuButton", panel,
			"textDamage", textDamage,
			"textDamageNumber", textDamageNumber,
			"textSpeedFireNumber", textSpeedFireNumber,
			"textDamageUp", textDamageUp,
			"textDamageUpNumber", textDamageUpNumber,
			"textSpeedFireNumberUp", textSpeedFireNumberUp,
			"textMultilDamageHellfire", textMultil,
			"textName", textName,
			"textPriseSell", textPriseSell,
			"textUpgrade", textUpgrade,
			"textHellFire", textHellFire,
			"textTargetNearest", textNearest,
			"textTargetStrongest", textStrongest,
			"textTargetWeak", textWeak,
			"colorTextChose", new Color(1f, 0.85f, 0.2f, 1f),
			"colorText", new Color(0.6f, 0.6f, 0.6f, 1f),
			"color_TextMuiltilDamage", new Color(1f, 0.3f, 0.2f, 1f),
			"color_TextDamageNormal", new Color(1f, 1f, 1f, 1f),
			"obj_picHellfireItem6", picHellfire,
			"obj_Level", level,
			"lis_SpriteLevel", spriteLevel,
			"timeDelayTurnGunEachLevelNormal", delayNormal,
			"timeDelayTurnGunEachLevelRocket", delayRocket,
			"obj_ScaleHellfire", scaleHellfire);
		menu.cameraButton = cameraButton;
		menu.cameraZoomMove = cameraZoomMove;
		return menu;
	}

	static TextMesh Label(string name, Transform parent, float x, float y, string text)
	{
		TextMesh t = Build.Text(name, parent, x, y, text);
		t.transform.localPosition = new Vector3(x, y, -1f);
		return t;
	}

	/// <summary>A tappable text: a BoxCollider across the menu (x 403.75..407.75 when shown).</summary>
	static TextMesh Button(string name, Transform parent, float y)
	{
		TextMesh t = Label(name, parent, 0.25f, y, "");
		Build.Box(t.gameObject, 4f, 0.6f);
		return t;
	}
}
