using UnityEngine;

/// <summary>
/// Data passed from the Menu to a level: the gift multiplier and the gift's map.
/// </summary>
public static class GameData
{
	/// <summary>
	/// Multiplier of the coins a win gives; 1 for a normal game, more when a gift is played.
	/// </summary>
	public static int xGcoin = 1;

	/// <summary>
	/// The map a gift is played on: one of the maps the player has unlocked.
	/// </summary>
	public static int GetMapGift()
	{
		return Random.Range(1, GameState.GetMapMax() + 1);
	}
}
