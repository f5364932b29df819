/*
 * Runs the gun-choice screen, where one of two gun objects in Guns is visible at a time and the
 * second gun counts as owned once the Gun2 PlayerPrefs flag is 1. That flag is set by paying 5000
 * of UserScore, by reaching 15 rewarded videos, or by the AllLevelsUnlockedStatus flag. Button
 * handlers switch panels and write PlayerPrefs directly, while Update polls static flags and
 * PlayerPrefs each frame to apply reward results. GunSelecStatus carries the chosen gun as 1 or 2
 * through the load of LevelSelection.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {

	/// <summary>
	/// Only indices 0 and 1 are used, so at least two entries are needed; handlers show at most one
	/// of them and hide both while a panel is open.
	/// </summary>
	public GameObject [] Guns;
	public GameObject Gun2Buybtn;
	public GameObject Gun2Price;
	public GameObject continuebtn;
	public GameObject LessCashPanel;

	public GameObject UnlockGun_Btn;
	public GameObject UnlockGunVideoPanel;
	public GameObject coinBuyPanel;
	public GameObject staminaPanel;
	public GameObject StaminaMain;
	public GameObject Btn_Stamina;
	public GameObject PurchasePanel;

	public Button purchasebtn;
	public Text scoreetxt;
	public Text TextGunVideoWatch;
	public Text StaminaRemainingText;

	/// <summary>
	/// Nothing in this class sets it to 1; when it is 1, Update counts one watched gun-unlock video
	/// and resets it, so each raise is counted once. StaminaStatusUpdate works the same way for
	/// stamina videos.
	/// </summary>
	public static int GunUnlockVideoStatus=0;
	public static int StaminaStatusUpdate=0;
	/// <summary>
	/// 1 for the first gun and 2 for the second, often computed as currentGun + 1.
	/// </summary>
	public static int GunSelecStatus=0;
	private bool gunBuyStatus;
	public int currentGun=0;
	/// <summary>
	/// nextgun raises it to 1 and resets it to 0 within the same call, so previousgun always finds
	/// 0.
	/// </summary>
	private int i = 0;
	private AdsCallerManager AdCallerScript;

	void Start () {
		StaminaStatusUpdate = 0;
		AdCallerScript = (AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));
		GunSelecStatus = 1;
		gunBuyStatus = false;
		if(PlayerPrefs.GetInt ("Gun2")==1)
		{
			purchasebtn.interactable = false;
		}
		GunUnlockVideoStatus = 0;
	    currentGun = 0;

		// SoundoffStatus 1 silences only the menu music source; otherwise the music plays and the
		// global AudioListener pause follows SoundFire, where 1 pauses all audio.
		if (PlayerPrefs.GetInt ("SoundoffStatus") == 1) 
		{
			GameObject.Find ("MenuMusic").gameObject.GetComponent<AudioSource> ().enabled = false;
		} 
		else {
			AudioListener.pause = PlayerPrefs.GetInt ("SoundFire") == 1;
			GameObject.Find ("MenuMusic").gameObject.GetComponent<AudioSource> ().enabled = true;
		}

		scoreetxt.text = "" + PlayerPrefs.GetInt ("UserScore");

		// Each stamina point is 0.2 of the bar, e.g. 3 gives 0.6; at 0 the stamina button's
		// Animator starts, and values outside 0 to 5 leave the fill as it was.
		if (PlayerPrefs.GetInt ("Stamina") == 5) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 1f;
		}
		else if (PlayerPrefs.GetInt ("Stamina") == 4) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 0.8f;
		}
		else if (PlayerPrefs.GetInt ("Stamina") == 3) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 0.6f;
		}
		else if (PlayerPrefs.GetInt ("Stamina") == 2) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 0.4f;
		}
		else if (PlayerPrefs.GetInt ("Stamina") == 1) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 0.2f;
		}
		else if (PlayerPrefs.GetInt ("Stamina") == 0) {
			StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 0f;
			Btn_Stamina.gameObject.GetComponent<Animator> ().enabled = true;
		}

		i = 0;
		Guns [0].gameObject.SetActive (true);
		Guns [1].gameObject.SetActive (false);
	}

	void Update()
	{
		// Checked every frame; gunBuyStatus makes this unlock apply once per scene load, marking
		// Gun2 owned and swapping the price and buy buttons for continue.
		if (PlayerPrefs.GetInt ("AllLevelsUnlockedStatus") == 1 && !gunBuyStatus) {
			UnlockGun_Btn.SetActive (false);
			PlayerPrefs.SetInt ("Gun2",1);
			GunSelecStatus = currentGun + 1;
			continuebtn.SetActive (true);

			Gun2Price.SetActive(false);
			Gun2Buybtn.SetActive(false);
			gunBuyStatus = true;
		}

		// One watched video: the saved count rises and is shown out of 15, and at 15 or more Gun2
		// becomes owned, e.g. a count of 14 becomes 15 and unlocks. The video panel then closes
		// back to the current gun.
		if (GunUnlockVideoStatus == 1) {
			int totalwatchedVideos = PlayerPrefs.GetInt ("TotalWatchVideosGun");
			totalwatchedVideos++;
			PlayerPrefs.SetInt ("TotalWatchVideosGun", totalwatchedVideos);
			TextGunVideoWatch.text = "" + PlayerPrefs.GetInt ("TotalWatchVideosGun") + " /15";
			if (PlayerPrefs.GetInt ("TotalWatchVideosGun") >= 15) {
				PlayerPrefs.SetInt ("Gun2", 1);
				GunSelecStatus = currentGun + 1;
				continuebtn.SetActive (true);

				Gun2Price.SetActive(false);
				Gun2Buybtn.SetActive(false);
			}
				
			UnlockGunVideoPanel.SetActive (false);

			if (currentGun == 0) {
				Guns [0].gameObject.SetActive (true);
				Guns [1].gameObject.SetActive (false);
			} else {
				Guns [1].gameObject.SetActive (true);
				Guns [0].gameObject.SetActive (false);
			}
		
			GunUnlockVideoStatus = 0;
		}

		// Two videos refill stamina: the first takes the count to 1, the second reaches 2, sets
		// stamina to 5, fills the bar and resets the count to 0.
		if (StaminaStatusUpdate == 1) {
			int totalwatchedVideos = PlayerPrefs.GetInt ("TotalStaminaWideos");
			totalwatchedVideos++;
			PlayerPrefs.SetInt ("TotalStaminaWideos", totalwatchedVideos);

			if (totalwatchedVideos >= 2) {
				PlayerPrefs.SetInt ("Stamina", 5);
				PlayerPrefs.SetInt ("TotalStaminaWideos", 0);
				StaminaMain.gameObject.GetComponent<Image> ().fillAmount = 1f;
			}
			staminaPanel.SetActive (false);
			StaminaStatusUpdate = 0;
		}

		if (Loading.keepBannerHidden) {
			AdCallerScript.HideBanner ();
		}
	}

	/// <summary>
	/// Switches to the second gun; if Gun2 isn't owned the buy controls replace continue, otherwise
	/// GunSelecStatus becomes 2.
	/// </summary>
	public void nextgun()
	{
		
		i = i + 1;
		if (i == 1) {
			
			currentGun = 1;
			Guns [0].gameObject.SetActive (false);
			Guns [1].gameObject.SetActive (true);

			if (PlayerPrefs.GetInt ("Gun2") != 1) {
				Gun2Buybtn.SetActive (true);
				Gun2Price.SetActive (true);

				continuebtn.SetActive (false);
			} else {
				GunSelecStatus = 2;
			}
			i = 0;
		}
	}

	public void previousgun()
	{


		if (i == 0) {
			GunSelecStatus = 1;
			currentGun = 0;
			Guns [0].gameObject.SetActive (true);
			Guns [1].gameObject.SetActive (false);
			Gun2Buybtn.SetActive (false);
			Gun2Price.SetActive (false);
			continuebtn.SetActive (true);
		}
	}

	/// <summary>
	/// Pays 5000 from UserScore, e.g. 7200 leaves 2200; below 5000 the low-cash panel opens with
	/// both guns hidden, and OKLessCash later shows the second gun again.
	/// </summary>
	public void purchaseGun2 ()
	{

		if (PlayerPrefs.GetInt ("UserScore") >= 5000) {
			int userscore = PlayerPrefs.GetInt ("UserScore") - 5000;
			PlayerPrefs.SetInt ("UserScore", userscore);
			scoreetxt.text = "" + PlayerPrefs.GetInt ("UserScore");
			PlayerPrefs.SetInt ("Gun2", 1);
			GunSelecStatus = 2;
			continuebtn.SetActive (true);
			Gun2Price.SetActive (false);
			Gun2Buybtn.SetActive (false);
		}else {
			LessCashPanel.SetActive (true);
			Guns [0].gameObject.SetActive (false);
			Guns [1].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// GunSelecStatus is static, so its value survives the change to the LevelSelection scene.
	/// </summary>
	public void continufun()
	{
		print ("GunSelecStatus" + GunSelecStatus);
		SceneManager.LoadScene ("LevelSelection");
	}

	public void OKLessCash()
	{
		Guns [0].gameObject.SetActive (false);
		Guns [1].gameObject.SetActive (true);
		LessCashPanel.SetActive (false);

	}

	public void unlockAllGunsNewPanel()
	{
		Guns [0].gameObject.SetActive (false);
		Guns [1].gameObject.SetActive (false);

		PurchasePanel.SetActive (true);
	}

	public void CloseunlockAllGunsNewPanel()
	{
		PurchasePanel.SetActive (false);
		if (currentGun == 0) {
			Guns [0].gameObject.SetActive (true);
			Guns [1].gameObject.SetActive (false);
		} else {
			Guns [1].gameObject.SetActive (true);
			Guns [0].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Same 5000 price, used from the purchase panel: success closes it back to the current gun
	/// with GunSelecStatus = currentGun + 1, while failure opens the coin panel instead.
	/// </summary>
	public void purchaseGun2_InnerClick ()
	{

		if (PlayerPrefs.GetInt ("UserScore") >= 5000) {

			int userscore = PlayerPrefs.GetInt ("UserScore") - 5000;
			PlayerPrefs.SetInt ("UserScore", userscore);
			scoreetxt.text = "" + PlayerPrefs.GetInt ("UserScore");
			PlayerPrefs.SetInt ("Gun2", 1);
			GunSelecStatus = currentGun + 1;
			continuebtn.SetActive (true);
			Gun2Price.SetActive (false);
			Gun2Buybtn.SetActive (false);

			PurchasePanel.SetActive (false);
			if (currentGun == 0) {
				Guns [0].gameObject.SetActive (true);
				Guns [1].gameObject.SetActive (false);
			} else {
				Guns [1].gameObject.SetActive (true);
				Guns [0].gameObject.SetActive (false);
			}
		} else {
			coinBuyPanel.SetActive (true);
			PurchasePanel.SetActive (false);
			Guns [0].gameObject.SetActive (false);
			Guns [1].gameObject.SetActive (false);

		}
	}

	public void GunSelectionBack()
	{
		PlayerPrefs.SetInt ("LoadAdCallDB", 1);
		SceneManager.LoadScene ("Main");
	}

	/// <summary>
	/// Only writes two PlayerPrefs flags; the video count advances later, when GunUnlockVideoStatus
	/// is 1.
	/// </summary>
	public void RewardedVideo_GunUClick()
	{
		PlayerPrefs.SetInt ("RewardAd_UnlockGun", 1);
		PlayerPrefs.SetInt ("RewardAdCallDB", 1);
	}

	public void VideoPanelShow()
	{
		LessCashPanel.SetActive (false);
		UnlockGunVideoPanel.SetActive (true);
		TextGunVideoWatch.text = ""+PlayerPrefs.GetInt("TotalWatchVideosGun")+" /15";
		Guns [0].gameObject.SetActive (false);
		Guns [1].gameObject.SetActive (false);
	}

	/// <summary>
	/// Closing always returns to the second gun, whatever currentGun holds.
	/// </summary>
	public void CloseVideoPanel()
	{
		LessCashPanel.SetActive (false);
		UnlockGunVideoPanel.SetActive (false);
		Guns [0].gameObject.SetActive (false);
		Guns [1].gameObject.SetActive (true);
	}

	public void coinPanelShow()
	{
		coinBuyPanel.SetActive (true);
		Guns [0].gameObject.SetActive (false);
		Guns [1].gameObject.SetActive (false);

	}

	public void closeCoinPanel()
	{
		coinBuyPanel.SetActive (false);
		if (currentGun == 0) {
			Guns [0].gameObject.SetActive (true);
			Guns [1].gameObject.SetActive (false);
		} else {
			Guns [1].gameObject.SetActive (true);
			Guns [0].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Opens the stamina panel only at 0 stamina or less, with videos watched shown out of 2.
	/// </summary>
	public void staminaCheck()
	{
		int stamina = PlayerPrefs.GetInt ("Stamina");
		if (stamina <= 0) {
			int totalwatchedVideos = PlayerPrefs.GetInt ("TotalStaminaWideos");
			StaminaRemainingText.text = ""+totalwatchedVideos+" / 2";
			staminaPanel.SetActive (true);
			Guns [0].gameObject.SetActive (false);
			Guns [1].gameObject.SetActive (false);
		}
	}

	public void watchStaminaGain_Click()
	{
		PlayerPrefs.SetInt ("RewardAd_Stamina_GunSelection", 1);
		PlayerPrefs.SetInt ("RewardAdCallDB", 1);

	}

	public void NoWatchVideoStamina()
	{
		staminaPanel.SetActive (false);
		if (currentGun == 0) {
			Guns [0].gameObject.SetActive (true);
			Guns [1].gameObject.SetActive (false);
		} else {
			Guns [1].gameObject.SetActive (true);
			Guns [0].gameObject.SetActive (false);
		}
	}
}
