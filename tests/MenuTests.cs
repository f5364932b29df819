/*
 * Covers start-up and the main menu: the timed loading screen and its banner, the first-run intro
 * and reward, sound and music switches that persist across scenes and restarts, and panels that
 * each play an interstitial. It also covers the stamina and coin videos and the cross-promotion
 * panel that repeated home clicks open. A second Program.Start within one test sees the prefs that
 * the first run saved.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LoadingCountsFillsAndLoadsMainWithTheBannerOnlyForAReturningPlayer()
	{
		// A returning player, RewardCollecred 1, gets a banner that is hidden at 0.7 seconds,
		// shown by 0.9 and gone again by 3.7.
		PlayerPrefs.SetInt("RewardCollecred", 1);
		Program.Start();
		Run("wait 0.7");
		Assert.False(Advertisement.bannerShown);
		// At 0.7 seconds the loading bar is 15 to 18 percent full.
		Assert.InRange(Fill("LoadingFillImage"), 0.15f, 0.18f);
		Run("wait 0.2");
		Assert.True(Advertisement.bannerShown);
		Run("wait 2.8");
		Assert.False(Advertisement.bannerShown);
		Run("wait 0.5");
		// The counter reads 100% at 4.2 seconds while the scene is still Loading; Main is loaded
		// by 4.5, the wait that Open uses.
		Assert.Equal("100%", Text("counting"));
		Assert.Equal("Loading", Engine.scene);
		Run("wait 0.3");
		Assert.Equal("Main", Engine.scene);

		PlayerPrefs.SetInt("RewardCollecred", 0);
		Program.Start();
		Run("wait 1");
		Assert.False(Advertisement.bannerShown);
	}

	[Fact]
	public void FirstRunPlaysTheIntroAndGivesThreeStaminaOnce()
	{
		Open("Main", ("UserScore", 250));
		Assert.Equal("250", Text("scoreText"));
		Run("wait 0.7");
		Assert.True(O("PlayAnimation").GetComponent<Animator>().enabled);
		Run("wait 2");
		Assert.False(On("PlayAnimation"));
		Assert.True(On("PlayButtons"));
		Assert.True(On("firstTimeRewardOnly"));
		// The intro grants 3 stamina, a fill of 3 out of 5 or 0.6, and sets RewardCollecred so the
		// reward panel is not shown on the next start.
		Assert.Equal(0.6f, Fill("StaminaMain"));
		Assert.Equal(3, P("Stamina"));
		Assert.Equal(1, P("RewardCollecred"));

		Program.Start();
		Run("wait 8");
		Assert.False(On("firstTimeRewardOnly"));
	}

	[Fact]
	public void CollectingTheFirstRewardAddsHundredCoins()
	{
		Open("Main");
		// The first-run reward panel is up after 3 seconds, and collecting it adds 100 to the
		// empty score.
		Run("wait 3", "click collectRewardClick");
		Assert.Equal(100, P("UserScore"));
		Assert.Equal("100", Text("scoreText"));
		Assert.False(On("firstTimeRewardOnly"));
	}

	[Fact]
	public void SoundAndMusicAreSavedAndRestoredOnTheNextStart()
	{
		Open("Main");
		Run("click soundoff", "click Musicoff");
		// Off is saved as 1 in both SoundFire and SoundoffStatus, and the menu music stays off
		// after going to the gun picker and back.
		Assert.Equal(1, P("SoundFire"));
		Assert.Equal(1, P("SoundoffStatus"));
		Assert.True(AudioListener.pause);
		Assert.False(O("MenuMusic").GetComponent<AudioSource>().enabled);
		Run("click playbtn", "wait 0.1");
		Assert.False(O("MenuMusic").GetComponent<AudioSource>().enabled);
		Run("click GunSelectionBack", "wait 0.1");
		Assert.True(AudioListener.pause);
		Assert.True(On("soundOnbtn") && On("musicOnbtn") && !On("soundoffbtn") && !On("musicoffbtn"));
		Run("click soundOn", "click MusicOn");
		Assert.False(AudioListener.pause);
		Assert.True(O("MenuMusic").GetComponent<AudioSource>().enabled);
		Assert.True(On("soundoffbtn") && On("musicoffbtn"));
		Assert.Equal(0, P("SoundFire") + P("SoundoffStatus"));
		// Sound off survives the trip through gun and level selection back to the menu, with music
		// still on.
		Run("click soundoff", "click playbtn");
		Assert.True(AudioListener.pause);
		Run("click continufun");
		Assert.True(AudioListener.pause);
		Run("click LevelsBack", "click GunSelectionBack");
		Assert.True(AudioListener.pause && On("soundOnbtn") && On("musicoffbtn"));
	}

	[Fact]
	public void RateAndPrivacyOpenTheirUrls()
	{
		Open("Main");
		Run("click RateUs", "click Privacy_Btn_Click");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.bottle.shooting.game", output.ToString());
		Assert.Contains("open URL http://www.studio.example/privacy-policy", output.ToString());
	}

	[Fact]
	public void RemoveAdsButtonHidesOnceAdsAreRemoved()
	{
		Open("Main");
		Assert.True(On("RemoveAdsBtn"));
		Open("Main", ("NoAdsPurchase", 1));
		Assert.False(On("RemoveAdsBtn"));
	}

	[Fact]
	public void PlayOpensTheGunPicker()
	{
		Open("Main");
		Run("click playbtn");
		Assert.Equal("GunSelection", Engine.scene);
	}

	[Fact]
	public void SettingsQuitAndCoinPanelsWithOneInterstitialEach()
	{
		Open("Main");
		Run("click settingspanelON");
		Assert.True(On("settingspanl"));
		// Opening settings and then the quit panel each count one more interstitial, while
		// LoadAdCallDB stays 0.
		Assert.Equal(1, Printed("ad: video played"));
		Run("click closeSettingPanel", "click quitpanelOn");
		Assert.True(!On("settingspanl") && On("quitpanel"));
		Assert.Equal(2, Printed("ad: video played"));
		Assert.Equal(0, P("LoadAdCallDB"));
		Run("click Noquit", "click coinPanelShow");
		Assert.True(!On("quitpanel") && On("coinPanelTest"));
		Run("click closeCoinPanel");
		Assert.False(On("coinPanelTest"));
		Run("click YesQuit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TwoStaminaVideosRefillStamina()
	{
		Open("Main", ("RewardCollecred", 1));
		Run("click staminaCheck");
		Assert.True(On("staminaPanel"));
		// With no stamina videos watched the panel shows 0 / 2; the second video refills stamina
		// to 5, a full bar, and resets the counter to 0.
		Assert.Equal("0 / 2", Text("StaminaRemainingText"));
		Run("click watchStaminaGainVideo");
		Assert.Equal(1, P("TotalStaminaWideos"));
		Assert.False(On("staminaPanel"));
		Run("click staminaCheck", "click watchStaminaGainVideo");
		Assert.Equal(5, P("Stamina"));
		Assert.Equal(1f, Fill("StaminaMain"));
		Assert.Equal(0, P("TotalStaminaWideos"));
		Run("click staminaCheck");
		Assert.False(On("staminaPanel"));
		PlayerPrefs.SetInt("Stamina", 0);
		Run("click staminaCheck", "click NoWatchVideoStamina");
		Assert.False(On("staminaPanel"));
	}

	[Fact]
	public void TheCoinPanelVideoAddsTwoHundredCoinsOnce()
	{
		Open("Main", ("UserScore", 50));
		// The coin panel video adds 200, so 50 becomes 250, and one rewarded video is printed.
		Run("click coinPanelShow", "click ShowRewardedAd1", "wait 0.5");
		Assert.Equal(250, P("UserScore"));
		Assert.Equal("250", Text("mainText"));
		Assert.Equal(1, Printed("ad: rewardedVideo played"));
	}

	[Fact]
	public void FiveHomeClicksInOneRunOpenTheCrossPromotion()
	{
		Open("Main");
		for (int i = 0; i < 5; i++)
		{
			Assert.False(On("CrossPromoAdPanel"));
			UnityEngine.SceneManagement.SceneManager.LoadScene("buildings");
			// Each pass loads a level and clicks home, adding one to HomeBtnCrossAd; the fifth
			// click opens the promotion panel and resets the counter to 0.
			Run("wait 0.1", "click HomeBtn", "wait 0.1");
		}
		Assert.True(On("CrossPromoAdPanel"));
		Assert.Equal(0, P("HomeBtnCrossAd"));
		Run("click Crosspromo_Btn_Click");
		Assert.False(On("CrossPromoAdPanel"));
		Assert.Equal(1, Printed("open URL https://play.google.com/store/apps/details?id=com.example.crosspromo.game"));

		// A saved count of 5 also opens the panel when returning to the menu from the gun picker,
		// unless NoAdsPurchase is 1.
		PlayerPrefs.SetInt("HomeBtnCrossAd", 5);
		Run("click playbtn", "click GunSelectionBack", "wait 0.1");
		Assert.True(On("CrossPromoAdPanel"));
		Run("click Cancel_Btn_Click");
		Assert.False(On("CrossPromoAdPanel"));

		PlayerPrefs.SetInt("NoAdsPurchase", 1);
		PlayerPrefs.SetInt("HomeBtnCrossAd", 5);
		Run("click playbtn", "click GunSelectionBack", "wait 0.1");
		Assert.False(On("CrossPromoAdPanel"));
	}
}
