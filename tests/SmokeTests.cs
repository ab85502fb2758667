using Xunit;
using UnityEngine;

public class SmokeTests
{
	[Fact]
	public void Map2StartsWithItsLabels()
	{
		Host host = Session.Map(2);
		Assert.Equal("GamePlay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal("Map 2", Session.Text("LabelMap"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
