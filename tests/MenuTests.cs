using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Job1_LoadingCountsFillsAndLoadsMainWithTheBannerOnlyForAReturningPlayer()
	{
		PlayerPrefs.SetInt("RewardCollecred", 1);
		Program.Start();
		Run("wait 0.7");
		Assert.False(Advertisement.bannerShown);
		Assert.InRange(Fill("LoadingFillImage"), 0.15f, 0.18f);
		Run("wait 0.2");
		Assert.True(Advertisement.bannerShown);
		Run("wait 2.8");
		Assert.False(Advertisement.bannerShown);
		Run("wait 0.5");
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
	public void Job2_FirstRunPlaysTheIntroAndGivesThreeStaminaOnce()
	{
		Open("Main", ("UserScore", 250));
		Assert.Equal("250", Text("scoreText"));
		Run("wait 0.7");
		Assert.True(O("PlayAnimation").GetComponent<Animator>().enabled);
		Run("wait 2");
		Assert.False(On("PlayAnimation"));
		Assert.True(On("PlayButtons"));
		Assert.True(On("firstTimeRewardOnly"));
		Assert.Equal(0.6f, Fill("StaminaMain"));
		Assert.Equal(3, P("Stamina"));
		Assert.Equal(1, P("RewardCollecred"));

		Program.Start();
		Run("wait 8");
		Assert.False(On("firstTimeRewardOnly"));
	}

	[Fact]
	public void Job3_CollectingTheFirstRewardAddsHundredCoins()
	{
		Open("Main");
		Run("wait 3", "click collectRewardClick");
		Assert.Equal(100, P("UserScore"));
		Assert.Equal("100", Text("scoreText"));
		Assert.False(On("firstTimeRewardOnly"));
	}

	[Fact]
	public void Job4_SoundAndMusicAreSavedAndRestoredOnTheNextStart()
	{
		Open("Main");
		Run("click soundoff", "click Musicoff");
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
	}

	[Fact]
	public void Job7_RateAndPrivacyOpenTheirUrls()
	{
		Open("Main");
		Run("click RateUs", "click Privacy_Btn_Click");
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.bottle.shooting.game", output.ToString());
		Assert.Contains("open URL http://www.studio.example/privacy-policy", output.ToString());
	}

	[Fact]
	public void Job8_RemoveAdsButtonHidesOnceAdsAreRemoved()
	{
		Open("Main");
		Assert.True(On("RemoveAdsBtn"));
		Open("Main", ("NoAdsPurchase", 1));
		Assert.False(On("RemoveAdsBtn"));
	}

	[Fact]
	public void Job11_PlayOpensTheGunPicker()
	{
		Open("Main");
		Run("click playbtn");
		Assert.Equal("GunSelection", Engine.scene);
	}
}
