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

	[Fact]
	public void Job28_OutOfAmmoPausesUntilAVideoGivesFiveBulletsOrTheFailedPanel()
	{
		Open("buildings", ("Level", 2));
		Run("click StartLevel", "set WeaponBehavior.bulletsLeft 0", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("outofAmmo"));
		Run("click ShowRewardedAd1", "wait 0.02");
		Assert.Equal("5", Text("BulletText"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("outofAmmo"));
		Run("wait 1.1");
		Assert.Equal("34", Text("TopTimeText"));
		Run("set WeaponBehavior.bulletsLeft 0", "wait 0.1", "click closeAmmo", "wait 0.6");
		Assert.True(On("LevelFailedPanel") && !On("outofAmmo"));
	}
}
