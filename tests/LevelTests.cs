using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void Job25_TheLevelTableSetsTargetTimeAndBullets()
	{
		Open("buildings", ("Level", 1));
		Assert.Equal(new[] { "3", "25", "5" }, new[] { Text("TopBottleText"), Text("TopTimeText"), Text("BulletText") });
		Open("buildings", ("Level", 8));
		Assert.Equal(new[] { "11", "35", "10" }, new[] { Text("TopBottleText"), Text("TopTimeText"), Text("BulletText") });
		Open("buildings", ("Level", 21));
		Run("wait 2.1");
		Assert.True(On("LevelCompletePanel"));
	}
}
