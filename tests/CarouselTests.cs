using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarouselTests : Play
{
	static Vector3 Position(string name) => O(name).transform.position;
	static bool Playable(int index) => O("LevelContinuebtns[" + index + "]").GetComponent<Button>().interactable;

	[Fact]
	public void Job18_FirstLaunchCentersLevelOneAndLocksTheRest()
	{
		Open("LevelSelection");
		Run("wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[0]").magnitude);
		Assert.True(Playable(0) && On("LevelContinuebtns[0]"));
		for (int i = 1; i < 20; i++)
		{
			Assert.False(Playable(i));
			Assert.False(O("LevelSelectionbtn[" + i + "]").GetComponent<Image>().enabled);
			Assert.True(O("LevelSelectionbtn[" + i + "]").transform.GetChild(0).gameObject.activeSelf);
		}
		Run("click next");
		Assert.True(On("videoBtn") && !On("bothbtns[0]"));
		Run("wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[1]").magnitude);
		Assert.Equal(10, Position("LevelSelectionbtn[0]").x);
		Assert.True(On("bothbtns[0]") && On("LevelContinuebtns[1]"));
		Run("click previous", "wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[0]").magnitude);
		Assert.Equal(-10, Position("LevelSelectionbtn[1]").x);
		Assert.False(On("videoBtn"));
	}

	[Fact]
	public void Job20_SelectingALevelShowsTheLoadingPanelThenLoadsTheLevel()
	{
		Open("LevelSelection", ("Stamina", 2));
		Run("click LevelSelect 1", "wait 2");
		Assert.True(On("LoadingPanel") && !On("LevelsPanel"));
		Assert.Equal(1, P("Level"));
		Assert.Equal("49%", Text("counting"));
		Run("wait 1.9");
		Assert.Equal("LevelSelection", Engine.scene);
		Run("wait 0.1");
		Assert.Equal("buildings", Engine.scene);

		Open("LevelSelection", ("Stamina", 0));
		Run("click LevelSelect 1", "wait 1");
		Assert.True(On("staminaPanel") && !On("LoadingPanel"));
		Assert.Equal("LevelSelection", Engine.scene);
	}

	[Fact]
	public void Job22_AllLevelsUnlockedOpensEveryLevel()
	{
		Open("LevelSelection", ("AllLevelsUnlockedStatus", 1));
		for (int i = 1; i < 20; i++)
		{
			Assert.Equal(1, P("Level" + i));
			Assert.True(Playable(i));
		}
		Assert.False(On("UnlockAllLvl_InAppBtn"));
	}

	[Fact]
	public void Job24_BackGoesToTheGunPickerAndTheCoinPanelOpensAndCloses()
	{
		Open("LevelSelection");
		Run("click coinPanelShow");
		Assert.True(On("coinBuyPanel"));
		Run("click closeCoinPanel");
		Assert.False(On("coinBuyPanel"));
		Run("click LevelsBack");
		Assert.Equal("GunSelection", Engine.scene);
	}
}
