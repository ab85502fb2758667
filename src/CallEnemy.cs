using UnityEngine;

/// <summary>
/// Call enemy means instantiate it and make it move 
/// </summary>
public class CallEnemy {

	public int sortEnemy;
	public int numberEnemy;
	/// <summary>
	/// Defaults to the shared per-enemy interval; set it per wave to override.
	/// </summary>
	public float timeCallOneEnemy = EnemyMoveController.timeCallOneEnmeyDefault;
}
