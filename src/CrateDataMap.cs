using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asset holding a map's waves, as CreatMap writes them: one LisParaInWave per wave.
/// </summary>
public class CrateDataMap : ScriptableObject
{
	public List<LisParaInWave> parameterMap = new List<LisParaInWave>();
}
