using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GamePlay scene's shop part, in the CameraButton region (400, 0): UiGame, the shop panel
/// (ShopController, ButtonShop, DisplayTextAllItem, the "BuyItem" / "BuyGcoin" / "OffShop" buttons
/// and the "B_Item..." packs), the item panel (ChoseItem buttons, the panel toggle and the shop
/// button) with the item prefabs, and the map 1 Tutorial with its hint text.
/// </summary>
public static class ShopBuilder
{
	// The item panel's items, and the item tab's packs of them: how many, price in coins (G).
	static readonly NameItem[] PackItems = { NameItem.item1, NameItem.item2, NameItem.item3, NameItem.item4, NameItem.item5, NameItem.item6 };
	static readonly int[] PackNumbers = { 3, 3, 1, 2, 1, 1 };
	static readonly int[] PackPrices = { 100, 150, 200, 200, 150, 250 };
	static readonly string[] PackNames = { "Bomb", "Big Bomb", "Air Strike", "Gunship", "Freeze Plane", "Super Gun" };

	const float ButtonX = GamePlayScene.ButtonX; // CameraButton's centre
	const float ItemColumnOnX = 393f;  // item panel shown
	const float ItemColumnOffX = 388f; // item panel hidden (out of view)
	const float ShopOffY = 20f;        // shop panel hidden (out of view)
	const float ItemSpeed = 10f;       // UiGame.MoveLerpToPos speed of the item panel and the shop

	public static void Build(Camera cameraButton, Camera cameraZoomMove, Camera cameraBuy)
	{
		global::Build.Add<UiGame>(global::Build.Obj("UiGame"));
		AudioClip clipClicked = global::Build.Clip("clipClicked", 0.2f);

		// ---------------- item panel ----------------
		GameObject parentItem = global::Build.Obj("ParentItem", null, ItemColumnOffX, 0f);
		Transform posEnableItem = global::Build.Obj("PosEnableItem", null, ItemColumnOnX, 0f).transform;
		Transform posOffItem = global::Build.Obj("PosOffItem", null, ItemColumnOffX, 0f).transform;

		GameObject[] itemPrefabs = {
			BuildBombPrefab(1),
			BuildBombPrefab(2),
			BuildFlyPrefab(3, "DesAllEnemy"),
			GunBuilder.BuildFlyStarter("ItemFly4", "Gunship"),
			BuildFlyPrefab(5, "SlowAll"),
			GunBuilder.BuildItem6Starter()
		};
		float[] panelY = { 3.25f, 1.95f, 0.65f, -0.65f, -1.95f, -3.25f };
		List<ChoseItem> itemButtons = new List<ChoseItem>();
		for (int i = 0; i < PackItems.Length; i++)
		{
			int n = (int)PackItems[i] + 1;
			GameObject button = global::Build.SpriteObj("ButtonItem" + n, parentItem.transform, 0f, panelY[i]).gameObject;
			global::Build.Box(button, 1.2f, 1.2f);
			TextMesh number = global::Build.Text("NumberItem" + n, button.transform, 0.4f, -0.45f);
			GameObject gift = global::Build.SpriteObj("GiftItem" + n, button.transform, -0.4f, 0.4f, false).gameObject;
			itemButtons.Add(AddChoseItem(button, PackItems[i], number, gift, itemPrefabs[i], parentItem, posEnableItem, posOffItem, clipClicked));
		}
		// The panel toggle: shows which way the panel goes; a tap on it is a tap on empty space
		// (no collider), which slides the panel (ButtonShop).
		GameObject toggle = global::Build.SpriteObj("ButtonEnableItem", null, ItemColumnOnX, 4.4f).gameObject;
		ChoseItem toggleScript = AddChoseItem(toggle, NameItem.enableItem, null, null, null, parentItem, posEnableItem, posOffItem, clipClicked);
		GameObject shopButton = global::Build.SpriteObj("ButtonShopItem", null, ItemColumnOnX, -4.4f).gameObject;
		global::Build.Box(shopButton, 1.2f, 0.8f);
		global::Build.Text("TextShopItem", shopButton.transform, 0f, 0f, "Shop");
		AddChoseItem(shopButton, NameItem.itemShop, null, null, null, parentItem, posEnableItem, posOffItem, clipClicked);

		// ---------------- shop panel ----------------
		// The panel sits in front of the item panel (lower z) and its background takes every tap
		// in the region while it is on: the shop is modal.
		GameObject shop = global::Build.Obj("Shop", null, ButtonX, ShopOffY, -2f);
		SpriteRenderer spriteRendererShop = shop.AddComponent<SpriteRenderer>();
		Sprite spBuyItem = global::Build.Sprite("ShopItem");
		Sprite spBuyGcoin = global::Build.Sprite("ShopGcoin");
		spriteRendererShop.sprite = spBuyItem;
		global::Build.Box(shop, 17.8f, 10f);
		Transform posShopOn = global::Build.Obj("PosShopOn", null, ButtonX, 0f, -2f).transform;
		Transform posShopOff = global::Build.Obj("PosShopOff", null, ButtonX, ShopOffY, -2f).transform;

		GameObject buyItem = ShopButton("BuyItem", shop.transform, -2.5f, 4f, 2.6f, 0.9f, "Items");
		GameObject buyGcoin = ShopButton("BuyGcoin", shop.transform, 3f, 4f, 2.6f, 0.9f, "Coins");
		ShopButton("OffShop", shop.transform, -7f, 4f, 2f, 0.9f, "Close");

		GameObject parentButtonItem = global::Build.Obj("ParentButtonItem", shop.transform, 0f, 0f, -0.5f);
		float[] packX = { -5f, 0f, 5f, -5f, 0f, 5f };
		float[] packY = { 1.2f, 1.2f, 1.2f, -2.2f, -2.2f, -2.2f };
		TextMesh[] shopTexts = new TextMesh[6];
		for (int i = 0; i < PackItems.Length; i++)
		{
			int n = (int)PackItems[i] + 1;
			GameObject pack = global::Build.SpriteObj("B_Item" + n, parentButtonItem.transform, packX[i], packY[i]).gameObject;
			global::Build.Box(pack, 3.6f, 2.6f);
			global::Build.Add<BuyItemInShop>(pack, "nameItem", PackItems[i], "numberItem", PackNumbers[i], "priceGcoin", PackPrices[i],
				"choseItem", itemButtons[i]);
			global::Build.Text("LabelItem" + n, pack.transform, 0f, 0.6f, PackNames[i] + " x" + PackNumbers[i] + " - " + PackPrices[i] + "G");
			shopTexts[n - 1] = global::Build.Text("ShopNumberItem" + n, pack.transform, 0f, -0.6f, "0");
		}

		GameObject parentButtonGCoin = global::Build.Obj("ParentButtonGCoin", shop.transform, 0f, 0f, -0.5f, false);
		GameObject packGcoin = global::Build.SpriteObj("B_ItemGcoin", parentButtonGCoin.transform, 3f, -2.6f).gameObject;
		global::Build.Box(packGcoin, 4f, 2f);
		global::Build.Add<ItemGcoinInShop>(packGcoin, "typeBuyGcoin", ItemGcoinInShop.TypeBuyGcoin.Goi4000);
		global::Build.Add<BuyItemInShop>(packGcoin);
		global::Build.Text("LabelItemGcoin", packGcoin.transform, 0f, 0.5f, "Watch a video: +" + SaveItem.gcoinWhenSceneVideo + "G");

		GameObject click = global::Build.SpriteObj("ClickShop", shop.transform, 0f, 0f, false).gameObject;

		global::Build.Add<DisplayTextAllItem>(shop, "lis_TextItem", new List<TextMesh>(shopTexts));
		global::Build.Add<ShopController>(global::Build.Obj("ShopController"),
			"obj_Shop", shop,
			"tra_PosOn", posShopOn,
			"tra_PosOff", posShopOff,
			"speedMove", ItemSpeed,
			"lis_ChoseItem", itemButtons);
		global::Build.Add<ButtonShop>(global::Build.Obj("ButtonShop"),
			"cameraButton", cameraButton,
			"cameraZoomMove", cameraZoomMove,
			"cameraBuyFirecracker", cameraBuy,
			"choseItemScript", toggleScript,
			"obj_ButtonBuyItem", buyItem,
			"obj_ButtonBuyGcoin", buyGcoin,
			"tra_Click", click.transform,
			"obj_ParentButtonItem", parentButtonItem,
			"obj_ParentButtonGCoin", parentButtonGCoin,
			"sp_BuyItem", spBuyItem,
			"sp_BuyGcoin", spBuyGcoin,
			"spriteRendererShop", spriteRendererShop,
			"clipClicked", clipClicked);

		// ---------------- map 1 tutorial ----------------
		GameObject tutorial = global::Build.Obj("Tutorial");
		TextMesh hint = global::Build.Text("TutorialHint", tutorial.transform, ButtonX, 3.6f, "", false);
		global::Build.Add<Tutorial>(tutorial, "tex_Hint", hint);
	}

	static ChoseItem AddChoseItem(GameObject go, NameItem nameItem, TextMesh number, GameObject gift, GameObject item,
		GameObject parentItem, Transform posEnable, Transform posOff, AudioClip clip)
	{
		return global::Build.Add<ChoseItem>(go,
			"enu_nameItem", nameItem,
			"tex_NumberItem", number,
			"obj_GiftItem", gift,
			"obj_item", item,
			"obj_ParentItem", parentItem,
			"tra_PosEnableItem", posEnable,
			"tra_PosOffItem", posOff,
			"speedEnable", ItemSpeed,
			"spriteRight", global::Build.Sprite("ItemRight"),
			"spriteLeft", global::Build.Sprite("ItemLeft"),
			"spriteLock", global::Build.Sprite("ItemLock"),
			"spriteUnLock", global::Build.Sprite("ItemUnLock"),
			"clip_Clicked", clip);
	}

	static GameObject ShopButton(string name, Transform parent, float x, float y, float w, float h, string text)
	{
		GameObject go = global::Build.SpriteObj(name, parent, x, y).gameObject;
		go.transform.localPosition = new Vector3(x, y, -0.5f);
		global::Build.Box(go, w, h);
		global::Build.Text("Text" + name, go.transform, 0f, 0f, text);
		return go;
	}

	/// <summary>
	/// Items 1 and 2: a drag object (BombCalledFirst) whose objOn, an inactive child "Item1" /
	/// "Item2", is the bomb left where it is dropped.
	/// </summary>
	static GameObject BuildBombPrefab(int n)
	{
		GameObject root = global::Build.SpriteObj("ItemBomb" + n, null).gameObject;
		root.tag = "ToBuy";
		GameObject bomb = global::Build.SpriteObj("Item" + n, root.transform, 0f, 0f, false).gameObject;
		if (n == 1)
		{
			// A mine: the first enemy to walk on it takes the damage.
			CircleCollider2D trigger = bomb.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			trigger.radius = 0.4f;
			global::Build.Add<Item1>(bomb, "damage", 500);
		}
		else
		{
			// Blasts after 1 s: every enemy within a growing radius (0.1 .. 2.1) takes the damage
			// at each of the five steps.
			GameObject picture = global::Build.SpriteObj("PictureBom", bomb.transform).gameObject;
			GameObject efx = global::Build.SpriteObj("EfxBomb2", bomb.transform, 0f, 0f, false).gameObject;
			global::Build.Add<Item2>(bomb,
				"damage", 100f,
				"radiusMax", 2.5f,
				"disStep", 0.5f,
				"timeWaitStep", 0.1f,
				"minusScale", 0.1f,
				"layerEnemy", 1 << (int)LayerIndex.Enemy,
				"objEfx", efx,
				"pictureBom", picture,
				"clipBombEfx", global::Build.Clip("clipBombEfx"));
		}
		global::Build.Add<BombCalledFirst>(root, "objOn", bomb, "clipPutBomb", global::Build.Clip("clipPutBomb"));
		return EngineHost.Prefab(root);
	}

	/// <summary>
	/// Items 3 and 5: a plane (Item3) crossing the whole map from left to right, carrying a trigger
	/// as tall as the map whose name tells the enemies what it does ("DesAllEnemy" destroys,
	/// "SlowAll" slows for 10 s).
	/// </summary>
	static GameObject BuildFlyPrefab(int n, string triggerName)
	{
		GameObject root = global::Build.Obj("ItemFly" + n);
		Transform target = global::Build.Obj("PosTargetFly" + n, root.transform, 10.5f, 0f).transform;
		GameObject fly = global::Build.SpriteObj("Fly" + n, root.transform, -10.5f, 0f).gameObject;
		GameObject trigger = global::Build.Obj(triggerName, fly.transform);
		BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(1f, 12f);
		global::Build.Add<Item3>(fly, "speedMove", 20f, "tra_PosTarget", target);
		return EngineHost.Prefab(root);
	}
}
