using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as play/ does, with PlayerPrefs given as pairs (key, int|float|string), and reads
/// what a player sees.
/// </summary>
static class Session
{
	/// <summary>A fresh start on the Menu with the given saved progress.</summary>
	public static Host Menu(params object[] prefs)
	{
		EngineHost.Reset();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			string key = (string)prefs[i];
			switch (prefs[i + 1])
			{
				case int n: PlayerPrefs.SetInt(key, n); break;
				case float f: PlayerPrefs.SetFloat(key, f); break;
				default: PlayerPrefs.SetString(key, (string)prefs[i + 1]); break;
			}
		}
		string file = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N") + ".prefs");
		PlayerPrefs.SaveFile(file);
		Host host = new Host(file);
		File.Delete(file);
		return host;
	}

	/// <summary>From the Menu: Play, then map N (unlocked up to mapMax), waits until GamePlay runs.</summary>
	public static Host Map(int map, params object[] prefs)
	{
		Host host = Menu(prefs.Concat(new object[] { "MapMax", System.Math.Max(map, Saved(prefs, "MapMax")) }).ToArray());
		host.Run("click ButtonPlay");
		host.Run("wait 2");
		host.Run("click " + map);
		host.Run("wait 4");
		return host;
	}

	static int Saved(object[] prefs, string key)
	{
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			if ((string)prefs[i] == key) return (int)prefs[i + 1];
		}
		return 1;
	}

	/// <summary>The text shown on the active object named name ("" when none).</summary>
	public static string Text(string name)
	{
		foreach (var t in Host.Texts().Values)
		{
			if (t.name == name) return t.text;
		}
		return "";
	}

	/// <summary>The live scene object named name (active or not).</summary>
	public static GameObject Obj(string name)
	{
		return EngineHost.SceneObjects().First(o => o.name == name);
	}
}
