using System;
using System.Collections.Generic;

/// <summary>
/// One wave: the groups of enemies it sends.
/// </summary>
[Serializable]
public class LisParaInWave
{
	public List<ParameterSortEnemy> lisEnemySortInWave = new List<ParameterSortEnemy>();
}
