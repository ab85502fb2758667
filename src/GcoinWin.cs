/// <summary>
/// Coins a win gives for each number of stars, times the gift multiplier.
/// </summary>
public static class GcoinWin
{
	public static int Star1()
	{
		return 20 * GameData.xGcoin;
	}

	public static int Star2()
	{
		return 40 * GameData.xGcoin;
	}

	public static int Star3()
	{
		return 60 * GameData.xGcoin;
	}

	public static int Star4()
	{
		return 80 * GameData.xGcoin;
	}

	public static int Star5()
	{
		return 100 * GameData.xGcoin;
	}
}
