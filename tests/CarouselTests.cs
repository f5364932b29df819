/*
 * Drives the LevelSelection scene that Scenes builds, by commands and saved prefs, and checks
 * where the level buttons sit, which are playable, and which panels and texts show. Playable reads
 * the Button on a continue button, the same flag Program.Click checks before LevelSelect runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarouselTests : Play
{
	static Vector3 Position(string name) => O(name).transform.position;
	/// <summary>
	/// index is zero-based, while click LevelSelect takes the one-based level number.
	/// </summary>
	static bool Playable(int index) => O("LevelContinuebtns[" + index + "]").GetComponent<Button>().interactable;

	[Fact]
	public void FirstLaunchCentersLevelOneAndLocksTheRest()
	{
		Open("LevelSelection", ("Stamina", 3));
		Run("wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[0]").magnitude);
		Assert.True(Playable(0) && On("LevelContinuebtns[0]"));
		for (int i = 1; i < 20; i++)
		{
			Assert.False(Playable(i));
			Assert.False(O("LevelSelectionbtn[" + i + "]").GetComponent<Image>().enabled);
			// A locked level has its image off and its Lock child shown.
			Assert.True(O("LevelSelectionbtn[" + i + "]").transform.GetChild(0).gameObject.activeSelf);
		}
		// Level 2 is locked, so Click refuses without running a frame; after 4.1 s the scene is
		// unchanged and Level was never saved.
		Run("click LevelSelect 2", "wait 4.1");
		Assert.Equal("LevelSelection", Engine.scene);
		Assert.Equal(0, P("Level"));
		Run("click next");
		// One frame into the slide the video button is up but bothbtns[0] is not yet.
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
	public void SelectingALevelShowsTheLoadingPanelThenLoadsTheLevel()
	{
		Open("LevelSelection", ("Stamina", 2));
		Run("click LevelSelect 1", "wait 2");
		Assert.True(On("LoadingPanel") && !On("LevelsPanel"));
		Assert.Equal(1, P("Level"));
		Assert.Equal("49%", Text("counting"));
		Run("wait 1.9");
		Assert.Equal("LevelSelection", Engine.scene);
		// About 4 s after the click the load lands: not yet by 3.9 s, done by 4 s.
		Run("wait 0.1");
		Assert.Equal("buildings", Engine.scene);

		// Zero stamina opens the stamina panel instead of loading.
		Open("LevelSelection", ("Stamina", 0));
		Run("click LevelSelect 1", "wait 1");
		Assert.True(On("staminaPanel") && !On("LoadingPanel"));
		Assert.Equal("LevelSelection", Engine.scene);
	}

	[Fact]
	public void AllLevelsUnlockedOpensEveryLevel()
	{
		Open("LevelSelection", ("AllLevelsUnlockedStatus", 1));
		for (int i = 1; i < 20; i++)
		{
			// Pref Level i unlocks the level at index i, that is level i+1.
			Assert.Equal(1, P("Level" + i));
			Assert.True(Playable(i));
		}
		Assert.False(On("UnlockAllLvl_InAppBtn"));
	}

	[Fact]
	public void BackGoesToTheGunPickerAndTheCoinPanelOpensAndCloses()
	{
		Open("LevelSelection");
		Run("click coinPanelShow");
		Assert.True(On("coinBuyPanel"));
		Run("click closeCoinPanel");
		Assert.False(On("coinBuyPanel"));
		Run("click LevelsBack");
		Assert.Equal("GunSelection", Engine.scene);
	}

	[Fact]
	public void LevelThreeUnlocksAfterThreeVideos()
	{
		Open("LevelSelection");
		Run("click next", "wait 1", "click next", "wait 1", "click UnlockLevelPanelShow");
		Assert.Equal("0 / 3", Text("TextLevelVideoWatch"));
		Assert.Equal("3", Text("TotalVideoTextPanel"));
		Run("click WatchVideoLevelU_Click", "click UnlockLevelPanelShow", "click WatchVideoLevelU_Click");
		Assert.Equal("2 / 3", Text("TextLevelVideoWatch"));
		Assert.False(On("UnlockLevelVideoPanel"));
		Assert.False(Playable(2));
		Run("click UnlockLevelPanelShow", "click WatchVideoLevelU_Click");
		Assert.Equal(1, P("Level2"));
		Assert.True(Playable(2) && !On("videoBtn"));
		Assert.True(O("LevelSelectionbtn[2]").GetComponent<Image>().enabled);
		Run("click UnlockLevelPanelShow", "click CloseVideoPanel");
		Assert.False(On("UnlockLevelVideoPanel"));
	}

	[Fact]
	public void TwoStaminaVideosRefillStaminaInTheCarousel()
	{
		Open("LevelSelection", ("RewardCollecred", 1));
		Run("click staminaCheck");
		Assert.Equal("0 / 2", Text("StaminaRemainingText"));
		Run("click watchStaminaGainVideo", "click staminaCheck", "click watchStaminaGainVideo");
		Assert.Equal(5, P("Stamina"));
		Assert.Equal(1f, Fill("StaminaMain"));
		Assert.False(On("staminaPanel"));
		PlayerPrefs.SetInt("Stamina", 0);
		Run("click staminaCheck", "click NoWatchVideoStamina");
		Assert.False(On("staminaPanel"));
	}

	[Fact]
	public void ComingBackFromALevelCentersIt()
	{
		// nextStatus is a static that Engine.Reset leaves alone, so the test sets it itself.
		GameManager.nextStatus = 5;
		Open("LevelSelection", ("LvlActive", 5));
		Run("wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[4]").magnitude);
		Assert.Equal(10, Position("LevelSelectionbtn[0]").x);
		Assert.True(On("LevelContinuebtns[4]") && !On("LevelContinuebtns[0]"));

		GameManager.nextStatus = 0;
		Open("LevelSelection", ("LvlActive", 5));
		// With nextStatus 0, LvlActive 5 still centres level 5, as previous then brings index 3 to
		// the centre.
		Run("wait 1", "click previous", "wait 1");
		Assert.Equal(0, Position("LevelSelectionbtn[3]").magnitude);
	}
}
