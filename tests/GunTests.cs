/*
 * Drives the gun selection scene through typed clicks and checks the three ways the second gun
 * gets unlocked: paying 5000 coins, watching 15 rewarded videos, or having all levels unlocked.
 * Each test starts from cleared prefs through Open, which seeds the listed prefs, waits out
 * loading and then loads the scene. Assertions read object visibility, text fields and saved
 * prefs, and read GunSelection.GunSelecStatus directly to see which gun is selected.
 */
using UnityEngine;
using Xunit;

public class GunTests : Play
{
	[Fact]
	public void NextShowsLockedGunTwoWithItsPriceAndPreviousGoesBack()
	{
		Open("GunSelection");
		// Gun two is locked on a fresh profile, so stepping to it shows its buy button and price
		// instead of continue.
		Run("click nextgun");
		Assert.True(On("Guns[1]") && !On("Guns[0]"));
		Assert.True(On("Gun2Buybtn") && On("Gun2Price"));
		Assert.False(On("continuebtn"));
		Run("click previousgun");
		Assert.True(On("Guns[0]") && !On("Guns[1]"));
		Assert.True(On("continuebtn") && !On("Gun2Buybtn"));
	}

	[Fact]
	public void BuyingGunTwoTakesFiveThousandCoinsOrOpensTheLessCashPanel()
	{
		// 4999 is one coin short of the 5000 price, so the purchase opens LessCashPanel and Gun2
		// stays 0.
		Open("GunSelection", ("UserScore", 4999));
		Run("click nextgun", "click purchaseGun2");
		Assert.True(On("LessCashPanel"));
		Assert.Equal(0, P("Gun2"));
		Run("click OKLessCash");
		Assert.False(On("LessCashPanel"));
		Run("click unlockAllGunsNewPanel", "click purchaseGun2_InnerClick");
		Assert.True(On("coinBuyPanel") && !On("PurchasePanel"));

		Open("GunSelection", ("UserScore", 5200));
		Run("click nextgun", "click purchaseGun2");
		// 5200 - 5000 leaves 200, which is saved in UserScore and shown in the score text.
		Assert.Equal(200, P("UserScore"));
		Assert.Equal("200", Text("scoreetxt"));
		Assert.Equal(1, P("Gun2"));
		Assert.True(On("continuebtn") && !On("Gun2Buybtn"));
	}

	[Fact]
	public void BuyingFromThePurchasePanelClosesItAndShowsTheGun()
	{
		Open("GunSelection", ("UserScore", 5000));
		Run("click nextgun", "click unlockAllGunsNewPanel");
		Assert.True(On("PurchasePanel"));
		Run("click purchaseGun2_InnerClick");
		Assert.Equal(0, P("UserScore"));
		Assert.Equal(1, P("Gun2"));
		Assert.True(!On("PurchasePanel") && On("Guns[1]") && On("continuebtn"));

		Open("GunSelection", ("UserScore", 5000));
		// Buying without first stepping to gun two unlocks it, but the first gun stays shown and
		// GunSelecStatus stays at 1.
		Run("click unlockAllGunsNewPanel", "click purchaseGun2_InnerClick");
		Assert.True(P("Gun2") == 1 && On("Guns[0]"));
		Assert.Equal(1, GunSelection.GunSelecStatus);
	}

	[Fact]
	public void AllLevelsUnlockedAlsoUnlocksGunTwo()
	{
		Open("GunSelection", ("AllLevelsUnlockedStatus", 1));
		Assert.Equal(1, P("Gun2"));
		Assert.False(On("UnlockGun_Btn"));
		Assert.Equal(1, GunSelection.GunSelecStatus);
		// With gun two already unlocked, moving to it shows continue and raises GunSelecStatus to
		// 2.
		Run("click nextgun");
		Assert.True(On("continuebtn"));
		Assert.Equal(2, GunSelection.GunSelecStatus);
	}

	[Fact]
	public void ContinueBackAndTheCoinPanel()
	{
		Open("GunSelection");
		Run("click coinPanelShow");
		Assert.True(On("coinBuyPanel") && !On("Guns[0]"));
		Run("click closeCoinPanel");
		Assert.True(!On("coinBuyPanel") && On("Guns[0]"));
		Run("click continufun");
		// Continue leads to level selection, and back from the picker returns to the main menu.
		Assert.Equal("LevelSelection", Engine.scene);
		Open("GunSelection");
		Run("click GunSelectionBack");
		Assert.Equal("Main", Engine.scene);
	}

	[Fact]
	public void FifteenVideosUnlockGunTwo()
	{
		Open("GunSelection", ("TotalWatchVideosGun", 13));
		Run("click nextgun", "click VideoPanelShow");
		Assert.Equal("13 /15", Text("TextGunVideoWatch"));
		// One video takes the count from 13 to 14, still below 15, so the gun stays locked and the
		// panel closes.
		Run("click RewardedVideo_GunUClick");
		Assert.Equal(14, P("TotalWatchVideosGun"));
		Assert.Equal(0, P("Gun2"));
		Assert.False(On("UnlockGunVideoPanel"));
		Run("click VideoPanelShow", "click RewardedVideo_GunUClick");
		Assert.Equal("15 /15", Text("TextGunVideoWatch"));
		Assert.Equal(1, P("Gun2"));
		Assert.True(On("continuebtn") && On("Guns[1]") && !On("Gun2Buybtn"));
		Run("click VideoPanelShow", "click CloseVideoPanel");
		Assert.False(On("UnlockGunVideoPanel"));

		Open("GunSelection", ("TotalWatchVideosGun", 14));
		Run("click VideoPanelShow", "click RewardedVideo_GunUClick");
		Assert.True(P("Gun2") == 1 && On("Guns[0]"));
		Assert.Equal(1, GunSelection.GunSelecStatus);
	}

	[Fact]
	public void TwoStaminaVideosRefillStaminaInTheGunPicker()
	{
		Open("GunSelection", ("RewardCollecred", 1));
		Run("click staminaCheck");
		Assert.Equal("0 / 2", Text("StaminaRemainingText"));
		Run("click watchStaminaGain_Click");
		Assert.True(!On("staminaPanel") && P("TotalStaminaWideos") == 1);
		Run("click staminaCheck", "click watchStaminaGain_Click");
		Assert.Equal(5, P("Stamina"));
		Assert.Equal(1f, Fill("StaminaMain"));
		PlayerPrefs.SetInt("Stamina", 0);
		Run("click staminaCheck", "click NoWatchVideoStamina");
		Assert.True(!On("staminaPanel") && On("Guns[0]"));
	}
}
