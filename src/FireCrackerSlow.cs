using UnityEngine;

/// <summary>
/// The slowing gun: its slow field ("Dan Slow" on the "Slow" layer, three parents below this
/// object) slows the enemies in it by damageSlow, which Enemy reads from here. The hellfire doubles
/// it.
/// </summary>
public class FireCrackerSlow : ParentFireCreacker {
	[HideInInspector]
	public float damageSlow;

	[SerializeField]
	float[] damageSlowEachLevel = new float[0];

	protected override void Start ()
	{
		base.Start ();
		SetDamageSlow ();
	}

	protected override void FireToTarget ()
	{
		SetDamageSlow ();
		base.FireToTarget ();
	}

	void SetDamageSlow ()
	{
		if (damageSlowEachLevel.Length == 0) {
			return;
		}
		damageSlow = damageSlowEachLevel [Mathf.Min (levelIndex, damageSlowEachLevel.Length - 1)];
		if (isHellFiring) {
			damageSlow *= 2;
		}
	}

	/// <summary>
	/// No direct hit: the field slows.
	/// </summary>
	protected override void Shoot (Enemy enemy)
	{
	}
}
