using System;

/// <summary>
/// One group of a wave: which enemy, how many, and the time between two of them.
/// </summary>
[Serializable]
public class ParameterSortEnemy
{
	public int enemySort;
	public int numberEnemy;
	public float timeAppearEnemy;
}
