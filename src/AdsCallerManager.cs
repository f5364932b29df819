using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad caller: lives in the first scene and is kept across scenes. It shows and hides the
/// banner, and each frame serves the ad flags that the screens raise in PlayerPrefs: a rewarded
/// video hands its reward to the screen whose flag is raised, the others show one interstitial.
/// "NoAdsPurchase" = 1 stops the banner and the interstitials.
/// </summary>
public class AdsCallerManager : MonoBehaviour
{
	static readonly string[] interstitialFlags = { "LoadAdCallDB", "LvlCompleteAdCallDB", "LvlFailedAdCallDB" };

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	public void RequestBanner ()
	{
		if (PlayerPrefs.GetInt ("NoAdsPurchase") != 1) {
			Advertisement.ShowBanner ();
		}
	}

	public void HideBanner ()
	{
		Advertisement.HideBanner ();
	}

	void Update ()
	{
		if (Served ("RewardAdCallDB")) {
			Advertisement.Show ("rewardedVideo", RewardVideoResult);
		}
		foreach (string flag in interstitialFlags) {
			if (Served (flag) && PlayerPrefs.GetInt ("NoAdsPurchase") != 1) {
				Advertisement.Show ("video");
			}
		}
	}

	/// <summary>
	/// Clears the flag and tells whether it was raised, so each flag is served once.
	/// </summary>
	bool Served (string flag)
	{
		if (PlayerPrefs.GetInt (flag) != 1) {
			return false;
		}
		PlayerPrefs.SetInt (flag, 0);
		return true;
	}

	void RewardVideoResult (ShowResult result)
	{
		bool finished = result == ShowResult.Finished;
		if (Served ("RewardAd_UnlockGun") && finished) {
			GunSelection.GunUnlockVideoStatus = 1;
		}
		if (Served ("RewardAd_Stamina_GunSelection") && finished) {
			GunSelection.StaminaStatusUpdate = 1;
		}
		if (Served ("RewardAd_Stamina") && finished) {
			MenuManager.StaminaStatusUpdate = 1;
		}
		if (Served ("RewardAd_Stamina_LvlSelection") && finished) {
			LevelSelection.StaminaStatusUpdate = 1;
		}
		if (Served ("RewardAd_UnlockLevels")) {
			PlayerPrefs.SetInt ("RewardWacthed", finished ? 1 : 2);
		}
		if (Served ("RewardAd_Bullet") && finished) {
			TopManagerGame.rewardedVideoStatus = 1;
		}
	}
}
