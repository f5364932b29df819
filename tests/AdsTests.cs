using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play
{
	[Fact]
	public void BannerAndInterstitialsAreServedOnceAndNotAfterRemovingAds()
	{
		Open("LevelSelection", ("RewardCollecred", 1), ("Stamina", 1));
		Run("click LevelSelect 1", "wait 0.3");
		Assert.True(Advertisement.bannerShown);
		Assert.Equal(1, Printed("ad: video played"));
		PlayerPrefs.SetInt("LvlFailedAdCallDB", 1);
		PlayerPrefs.SetInt("LvlCompleteAdCallDB", 1);
		Run("wait 0.1");
		// Each raised flag gives one interstitial and is cleared, so two flags add two plays.
		Assert.Equal(3, Printed("ad: video played"));
		Assert.Equal(0, P("LvlFailedAdCallDB") + P("LvlCompleteAdCallDB"));

		int banners = Printed("ad: banner");
		Open("LevelSelection", ("RewardCollecred", 1), ("Stamina", 1), ("NoAdsPurchase", 1));
		Run("click LevelSelect 1", "wait 0.3");
		Assert.False(Advertisement.bannerShown);
		// Served runs before the NoAdsPurchase check, so the flag is cleared even though no
		// interstitial plays.
		Assert.Equal(0, P("LoadAdCallDB"));
		Assert.Equal(3, Printed("ad: video played"));
		Assert.Equal(banners, Printed("ad: banner"));
	}

	[Fact]
	public void ARewardGoesOnlyToTheScreenThatAsked()
	{
		Open("GunSelection", ("RewardCollecred", 1));
		PlayerPrefs.SetInt("RewardAd_UnlockGun", 1);
		Run("wait 0.1");
		Assert.Equal(0, P("TotalWatchVideosGun"));
		// RewardAd_UnlockGun alone plays nothing until a rewarded video is asked for; that video
		// then serves it too, so the gun count also reaches 1.
		Run("click watchStaminaGain_Click", "wait 0.1");
		Assert.Equal(1, P("TotalStaminaWideos"));
		Assert.Equal(1, P("TotalWatchVideosGun"));
		Assert.Equal(0, MenuManager.StaminaStatusUpdate + LevelSelection.StaminaStatusUpdate + TopManagerGame.rewardedVideoStatus + P("RewardWacthed"));
		Assert.Equal(1, Printed("ad: rewardedVideo played"));
	}
}
