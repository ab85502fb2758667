using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The maps (GameController.objectMap), as prefabs "Map1".."Map21": each a path of a few corners
/// walked as points 0.05 apart, its land for guns beside the path (inactive, layer "Land"), and a
/// child "EnemyMoveController" whose waves the game's own CreatMap writes, seeded per map so a
/// map's waves repeat. One enemy prefab per enemy sort, shared by every map.
/// </summary>
public static class MapBuilder
{
	public const int MapCount = 21;

	const float Step = 0.05f;
	const int Land = 12;

	public static GameObject[] BuildMapPrefabs()
	{
		GameObject[] maps = new GameObject[MapCount];
		GameObject[] enemies = null;
		for (int map = 1; map <= MapCount; map++)
		{
			CreatMap creatMap = Waves(map);
			if (enemies == null)
			{
				enemies = BuildEnemies(creatMap.enemy);
			}
			GameObject root = Build.Obj("Map" + map);
			GameObject path = Build.Obj("Path", root.transform);
			foreach (Vector3 c in Corners(map))
			{
				Build.SpriteObj("Corner", path.transform, c.x, c.y);
			}
			GameObject land = Build.Obj("LandPutFireCracker", root.transform, 0f, 0f, 0f, false);
			land.layer = Land;
			foreach (Rect r in LandAreas(map))
			{
				GameObject area = Build.Obj("Land", land.transform, r.center.x, r.center.y);
				area.layer = Land;
				area.AddComponent<BoxCollider2D>().size = r.size;
			}
			Vector3[] points = PathPoints(map);
			Build.Add<EnemyMoveController>(Build.Obj("EnemyMoveController", root.transform, -30f, 0f),
				"dataMap", creatMap.dataMap, "enemyObject", enemies, "lis_PosPath", new List<Vector3>(points),
				"alarmIndex", points.Length * 4 / 5, "landPutFireCracker", land);
			maps[map - 1] = EngineHost.Prefab(root);
		}
		return maps;
	}

	/// <summary>Map 1's tutorial gun places: the middles of three of its land areas.</summary>
	public static List<Transform> BuildTutorialPlaces(Transform parent)
	{
		List<Rect> areas = LandAreas(1);
		List<Transform> places = new List<Transform>();
		foreach (int i in new[] { 0, 1, areas.Count / 2 })
		{
			GameObject place = Build.Obj("PosTutorialPut" + (places.Count + 1), parent);
			place.transform.position = new Vector3(areas[i].center.x, areas[i].center.y, 0f);
			places.Add(place.transform);
		}
		return places;
	}

	/// <summary>The path's points, Step apart along each straight piece, in world coordinates.</summary>
	public static Vector3[] PathPoints(int map)
	{
		Vector3[] corners = Corners(map);
		List<Vector3> points = new List<Vector3>();
		for (int i = 0; i + 1 < corners.Length; i++)
		{
			int n = Mathf.Max(1, Mathf.RoundToInt(Vector3.Distance(corners[i], corners[i + 1]) / Step));
			for (int k = 0; k < n; k++)
			{
				points.Add(Vector3.Lerp(corners[i], corners[i + 1], (float)k / n));
			}
		}
		points.Add(corners[corners.Length - 1]);
		return points.ToArray();
	}

	/// <summary>
	/// Three runs across the map joined by two drops, left to right; even maps start at the top,
	/// odd maps at the bottom; the runs' heights and the drops' places vary by map.
	/// </summary>
	static Vector3[] Corners(int map)
	{
		float s = map % 2 == 0 ? 1f : -1f;
		float yStart = s * (2f + (map % 3) * 0.5f);
		float yMid = s * (map % 4 - 1.5f) * 0.2f;
		float yEnd = -s * (2f + (map % 5) * 0.25f);
		float xA = -4.5f + (map % 4) * 0.5f;
		float xB = 2.5f + (map % 5) * 0.4f;
		return new[]
		{
			new Vector3(-8.5f, yStart, 0f), new Vector3(xA, yStart, 0f), new Vector3(xA, yMid, 0f),
			new Vector3(xB, yMid, 0f), new Vector3(xB, yEnd, 0f), new Vector3(8.5f, yEnd, 0f)
		};
	}

	/// <summary>
	/// Strips 1 wide on both sides of each straight piece (0.5 to 1.5 from its line), kept 1.2 away
	/// from its ends so that none covers the path, and inside x -8.5..8.5, y -4.5..4.5.
	/// </summary>
	static List<Rect> LandAreas(int map)
	{
		Vector3[] corners = Corners(map);
		List<Rect> areas = new List<Rect>();
		for (int i = 0; i + 1 < corners.Length; i++)
		{
			Vector3 a = corners[i];
			Vector3 b = corners[i + 1];
			Vector3 u = (b - a).normalized;
			Vector3 n = new Vector3(-u.y, u.x, 0f);
			float length = Vector3.Distance(a, b) - 2.4f;
			if (length < 0.5f)
			{
				continue;
			}
			foreach (float side in new[] { 1f, -1f })
			{
				Vector3 c = (a + b) / 2f + n * side;
				Vector2 size = new Vector2(Mathf.Abs(u.x) * length + Mathf.Abs(n.x), Mathf.Abs(u.y) * length + Mathf.Abs(n.y));
				float xMin = Mathf.Max(-8.5f, c.x - size.x / 2f);
				float xMax = Mathf.Min(8.5f, c.x + size.x / 2f);
				float yMin = Mathf.Max(-4.5f, c.y - size.y / 2f);
				float yMax = Mathf.Min(4.5f, c.y + size.y / 2f);
				if (xMax - xMin > 0.4f && yMax - yMin > 0.4f)
				{
					areas.Add(Rect.MinMaxRect(xMin, yMin, xMax, yMax));
				}
			}
		}
		return areas;
	}

	/// <summary>
	/// Runs the game's CreatMap for one map (its Start is private): the waves it writes into a new
	/// CrateDataMap. The CreatMap sits on an object marked as an asset, so it never runs again.
	/// </summary>
	static CreatMap Waves(int map)
	{
		GameObject temp = EngineHost.Prefab(Build.Obj("CreatMap" + map));
		CreatMap creatMap = Build.Add<CreatMap>(temp, "mapIndex", map, "waveMax", Mathf.Min(4 + map / 3, 10),
			"enemyMax", 4 + map / 6, "numberFireCrackerUpdate", 12, "moneyStart", 300 + 10 * map,
			"difficleIndex", 2 + map / 7, "numberSortEnemy", Mathf.Min(8 + map / 2, 17));
		creatMap.dataMap = ScriptableObject.CreateInstance<CrateDataMap>();
		creatMap.dataMap.parameterMap = new List<LisParaInWave>();
		// Seeded so a map's waves are the same in every run; the game's own random goes on unseeded.
		Random.State state = Random.state;
		Random.InitState(1000 + map);
		// CreatMap prints the whole wave text, an editor tool's output: kept out of the log.
		System.Action<string> log = EngineHost.Log;
		EngineHost.Log = null;
		try
		{
			typeof(CreatMap).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(creatMap, null);
		}
		finally
		{
			EngineHost.Log = log;
			Random.state = state;
		}
		return creatMap;
	}

	/// <summary>Enemy sort n (1..17) from CreatMap's table: health a tenth of the table's, its reward.</summary>
	static GameObject[] BuildEnemies(List<Enemy1> table)
	{
		GameObject[] enemies = new GameObject[table.Count];
		for (int i = 0; i < table.Count; i++)
		{
			int sort = i + 1;
			GameObject e = Build.SpriteObj("Enemy" + sort, null).gameObject;
			e.tag = "Enemy";
			e.layer = (int)LayerIndex.Enemy;
			e.AddComponent<CircleCollider2D>().radius = 0.3f;
			e.AddComponent<Rigidbody2D>().isKinematic = true;
			Transform t = e.transform;
			GameObject heart = Efx("Heart", t);
			heart.transform.localPosition = new Vector3(0f, 0.45f, 0f);
			heart.transform.localScale = new Vector3(0.6f, 0.08f, 1f);
			Build.Add<Enemy>(e, "heart", table[i].heart / 10f, "speedMove", 5f + (sort % 4) * 0.4f, "speedRotation", 5f,
				"getMoney", table[i].moneyDied, "timeBurn", 3f, "timeWaiteBoat", 0f, "layerEnemy", 1 << (int)LayerIndex.Enemy,
				"heartObject", heart, "efxCartrigdedStraight", new[] { Efx("EfxStraight1", t), Efx("EfxStraight2", t) },
				"efxCartrigdedRocket", Efx("EfxRocket", t), "efxCartrigdedSlow", Efx("EfxSlow", t),
				"efxCartrigdedBurnFire", Efx("EfxBurnFire", t), "efxWhenDie", Efx("EfxWhenDie", t),
				"objectShadow", Build.SpriteObj("Shadow", t, 0.05f, -0.05f).gameObject, "posShadow", new Vector3(-0.05f, 0.05f, 0f),
				"clipEnemyDie", new[] { Build.Clip("EnemyDie1"), Build.Clip("EnemyDie2") });
			enemies[i] = EngineHost.Prefab(e);
		}
		return enemies;
	}

	static GameObject Efx(string name, Transform parent)
	{
		return Build.SpriteObj(name, parent, 0f, 0f, false).gameObject;
	}
}
