/*
 * Plays the buildings scene with the level number set in prefs and checks the level table, the
 * timer, ammo, completion and failure, the drones, the props and the audio and exit buttons. Time
 * passes only through typed wait commands, so each check is pinned to a point in scene time. Hits
 * are faked by setting TopManagerGame.bottlehitStatus and empty magazines by setting
 * WeaponBehavior.bulletsLeft, while ad calls are counted in the captured console text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void TheLevelTableSetsTargetTimeAndBullets()
	{
		Open("buildings", ("Level", 1));
		// Level 1 needs 3 bottles in 25 seconds with 5 bullets, and level 8 needs 11 bottles in 35
		// seconds with 10 bullets.
		Assert.Equal(new[] { "3", "25", "5" }, new[] { Text("TopBottleText"), Text("TopTimeText"), Text("BulletText") });
		Open("buildings", ("Level", 8));
		Assert.Equal(new[] { "11", "35", "10" }, new[] { Text("TopBottleText"), Text("TopTimeText"), Text("BulletText") });
		Open("buildings", ("Level", 21));
		Run("wait 2.1");
		Assert.True(On("LevelCompletePanel"));
	}

	[Fact]
	public void OutOfAmmoPausesUntilAVideoGivesFiveBulletsOrTheFailedPanel()
	{
		Open("buildings", ("Level", 2));
		Run("click StartLevel", "set WeaponBehavior.bulletsLeft 0", "wait 0.1");
		// Running out of ammo freezes the scene at timeScale 0; the rewarded video sets it back to
		// 1 and refills to 5 bullets.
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

	/// <summary>
	/// Fakes count bottle hits by setting the hit flag, with 0.1 seconds of scene time after each
	/// one.
	/// </summary>
	static void Hits(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Run("set TopManagerGame.bottlehitStatus 1", "wait 0.1");
		}
	}

	[Fact]
	public void HittingEveryBottleCompletesTheLevelOnce()
	{
		Open("buildings", ("Level", 2), ("Stamina", 3), ("UserScore", 40));
		Run("click StartLevel", "wait 1");
		Assert.Equal("34", Text("TopTimeText"));
		// Five hits clear level 2; the top coin text reads 50, and the complete panel adds 500 to
		// the 40 saved coins, giving 540.
		Hits(5);
		Assert.Equal("50", Text("TopCoinText"));
		// The complete panel appears between 1.8 and 2.0 seconds after the last hit.
		Run("wait 1.8");
		Assert.False(On("LevelCompletePanel"));
		Run("wait 0.2");
		Assert.True(On("LevelCompletePanel") && !On("rateusPanel"));
		Assert.Equal("500", Text("LvlCompleteScore"));
		Assert.Equal(540, P("UserScore"));
		Assert.Equal(1, P("Level2"));
		// Completing costs one stamina, taking 3 to 2; 40 more seconds after closing change
		// neither coins nor stamina, so completion is applied once.
		Assert.Equal(2, P("Stamina"));
		Assert.Equal(1, Printed("ad: video played"));
		Run("click closeAmmo", "wait 40");
		Assert.Equal(540, P("UserScore"));
		Assert.Equal(2, P("Stamina"));

		Open("buildings", ("Level", 1), ("Stamina", 0));
		Run("click StartLevel");
		Hits(3);
		Run("wait 2");
		Assert.True(On("LevelCompletePanel") && On("rateusPanel"));
		Assert.Equal(0, P("Stamina"));
	}

	[Fact]
	public void TimeOutFailsTheLevelOnceWithOneInterstitial()
	{
		Open("buildings", ("Level", 2), ("Stamina", 3));
		// Level 2 has not failed at 34.9 seconds and has failed by 35.2.
		Run("click StartLevel", "wait 34.9");
		Assert.False(On("LevelFailedPanel"));
		Run("wait 0.3");
		Assert.True(On("LevelFailedPanel"));
		Run("wait 5");
		// The failure takes one stamina and plays one interstitial and one banner, even after 5
		// more seconds.
		Assert.Equal(2, P("Stamina"));
		Assert.Equal(1, Printed("ad: video played"));
		Assert.Equal(1, Printed("ad: banner shown"));
	}

	[Fact]
	public void TheDronesDropTheirBottlesOnLevels15And20()
	{
		Open("buildings", ("Level", 15));
		// On level 15 the drone is flying and its first bottle is still kinematic at 2.9 seconds;
		// by 3.1 the bottle is unparented and falls.
		Run("click StartLevel", "wait 2.9");
		Assert.True(O("Level15Drone").GetComponent<BezierMover>().enabled);
		Assert.True(O("L15Bottle1").GetComponent<Rigidbody>().isKinematic);
		Run("wait 0.2");
		Assert.True(O("L15Bottle1").transform.parent == null && !O("L15Bottle1").GetComponent<Rigidbody>().isKinematic);
		Run("wait 17.8");
		Assert.True(O("L15Bottle2").GetComponent<Rigidbody>().isKinematic);
		Run("wait 0.2");
		Assert.True(O("L15Bottle2").transform.parent == null && !O("L15Bottle2").GetComponent<Rigidbody>().isKinematic);

		Open("buildings", ("Level", 20));
		Run("click StartLevel");
		Assert.True(O("Level20Drone").GetComponent<BezierMover>().enabled);
		Assert.False(O("Level15Drone").GetComponent<BezierMover>().enabled);
		foreach ((float wait, int bottle) in new[] { (4.1f, 0), (10f, 1), (3f, 2), (10f, 3) })
		{
			Assert.NotNull(O("L20Bottle[" + bottle + "]").transform.parent);
			Run("wait " + wait);
			Assert.False(O("L20Bottle[" + bottle + "]").GetComponent<Rigidbody>().isKinematic);
			Assert.Null(O("L20Bottle[" + bottle + "]").transform.parent);
		}
	}

	[Fact]
	public void FailingLevelTenMovesThePositionUpObjectToItsTarget()
	{
		Open("buildings", ("Level", 10));
		Run("click StartLevel", "wait 1");
		Assert.True(O("PositionUp").GetComponent<Animator>().enabled);
		// Emptying the magazine and closing the ammo panel fails the level; 3 seconds later the
		// PositionUp animator is off and the object sits at height 5.
		Run("set WeaponBehavior.bulletsLeft 0", "wait 0.1", "click closeAmmo", "wait 3");
		Assert.False(O("PositionUp").GetComponent<Animator>().enabled);
		Assert.Equal(5, O("PositionUp").transform.position.y);
	}

	[Fact]
	public void RateSoundMusicAndSettingsInTheLevel()
	{
		// Saved flags of 1 mean off: SoundFire 1 pauses the listener and SoundoffStatus 1 shows
		// the music-on button, while the reopen at the end uses SoundoffStatus 0.
		Open("buildings", ("Level", 1), ("SoundFire", 1), ("SoundoffStatus", 1));
		Assert.True(AudioListener.pause && On("soundOnbtn") && On("musicOnbtn"));
		Run("click soundOn", "click MusicOn", "click settingspanelON");
		Assert.True(!AudioListener.pause && On("soundoffbtn") && On("musicoffbtn") && On("settingspanl"));
		Assert.Equal(0, P("SoundFire") + P("SoundoffStatus"));
		Run("click closeSettingPanel", "click soundoff", "click Musicoff");
		Assert.True(AudioListener.pause && !On("settingspanl") && On("musicOnbtn"));
		Assert.Equal(2, P("SoundFire") + P("SoundoffStatus"));
		Run("click StartLevel");
		Hits(3);
		Run("wait 2", "click RateUs");
		// Rating from the level opens no URL and leaves one interstitial counted; declining with
		// Norate closes the panel and plays another.
		Assert.Equal(0, Printed("open URL"));
		Assert.Equal(1, Printed("ad: video played"));
		Run("click Norate");
		Assert.False(On("rateusPanel"));
		Assert.Equal(2, Printed("ad: video played"));
		Open("buildings", ("Level", 1), ("SoundFire", 1), ("SoundoffStatus", 0));
		Assert.True(AudioListener.pause && On("soundOnbtn") && On("musicoffbtn"));
	}

	[Fact]
	public void NextLevelCentersItInTheCarouselAndHomeCountsTheClick()
	{
		Open("buildings", ("Level", 3), ("Stamina", 2));
		Run("click StartLevel");
		Hits(4);
		Run("wait 2", "click NextLevel", "wait 1");
		Assert.Equal("LevelSelection", Engine.scene);
		// Clearing level 3 stores 4 as LvlActive, and level selection places button index 3, the
		// fourth level, at the origin.
		Assert.Equal(4, P("LvlActive"));
		Assert.Equal(0, O("LevelSelectionbtn[3]").transform.position.magnitude);
		Assert.True(On("LevelContinuebtns[3]") && !On("LevelSelectionbtn[0]"));

		Open("buildings", ("Level", 20));
		Run("click NextLevel");
		Assert.Equal(20, GameManager.nextStatus);
		Assert.Equal(20, P("LvlActive"));
		SceneManager.LoadScene("buildings");
		Run("wait 0.1", "click HomeBtn");
		Assert.Equal("Main", Engine.scene);
		Assert.Equal(1, P("HomeBtnCrossAd"));
	}

	[Fact]
	public void PropsSpinAndTheBottleIsNudgedEvery26Seconds()
	{
		Open("buildings", ("Level", 1));
		Run("wait 0.2");
		// After 0.2 seconds the bottle is at x -0.02 to three decimals, and after 2.6 more seconds
		// it is at -0.04.
		Assert.Equal(-0.02f, O("Bottle").transform.position.x, 3);
		Assert.True(O("Cone_3").transform.rotation.eulerAngles.x < 0);
		Assert.True(O("Wheel01").transform.rotation.eulerAngles.x > 0);
		Assert.True(O("Windmill").transform.rotation.eulerAngles.y > 0);
		Run("wait 2.6");
		Assert.Equal(-0.04f, O("Bottle").transform.position.x, 3);
	}
}
