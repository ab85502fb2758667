using UnityEngine;

/// <summary>
/// The burning gun: while it fires, the flame of its current level is on. The flame's trigger
/// ("Phun Lua1", three parents below this object) sets the enemies it touches burning; Enemy reads
/// levelIndex and isHellFiring from here for the burn damage.
/// </summary>
public class FireCrackerBurnFire : ParentFireCreacker {
	/// <summary>
	/// The flame of each level, a child of fireCreackerRotat[level] holding "Phun Lua1".
	/// </summary>
	[SerializeField]
	GameObject[] obj_PhunLua = new GameObject[0];

	protected override void OnOffFire (bool isOn)
	{
		base.OnOffFire (isOn);
		for (int i = 0; i < obj_PhunLua.Length; i++) {
			obj_PhunLua [i].SetActive (isOn && i == levelIndex);
		}
	}

	/// <summary>
	/// No direct hit: the flame does the damage through Enemy's burning.
	/// </summary>
	protected override void Shoot (Enemy enemy)
	{
	}
}
