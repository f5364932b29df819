/*
 * Runs the level-select carousel, where one level button sits at the centre while the old one
 * slides out right or left. counter holds the 1-based level on show, so button and continue-button
 * index counter - 1 is current. Unlock state lives in PlayerPrefs as Level1 to Level19, and the
 * first button has no flag. Update polls PlayerPrefs and static flags each frame for reward
 * results, and LevelSelect checks stamina, starts the ImageLoadingS counter through its statics
 * and loads the buildings scene after about four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// Loops index it from 0 to 19, so it needs at least 20 entries; index k pairs with the Level k
	/// flag and with ContinueBtns and LevelContinuebtns at k.
	/// </summary>
	public GameObject [] LevelSelectionbtn;
	public GameObject [] bothbtns;
	public GameObject [] LevelContinuebtns;
	public Button[] ContinueBtns;

	public Transform centerposition;
	public Transform Leftposition;
	public Transform rightposition;
	public GameObject LoadingPanel;
	public GameObject LevelsPanel;
	public GameObject coinBuyPanel;

	/// <summary>
	/// Units per second for MoveTowards; a slide is stopped after 1 s, so this must cover the
	/// distance in that time or the button halts short of its target.
	/// </summary>
	public float speed;

	public Text scoretxt;
	/// <summary>
	/// next and previous keep it within 1 to 20.
	/// </summary>
	private int counter=0;

	public Text TextLevelVideoWatch;
	public Text StaminaRemainingText;
	public Text TotalVideoTextPanel;

	/// <summary>
	/// Set from the RewardWacthed PlayerPrefs value in Update, then consumed once and reset there.
	/// </summary>
	public static int LevelsUnlockVideoStatus=0;

	private int centerIndex;
	private int rightIndex;
	private int leftIndex;

	/// <summary>
	/// Each flag makes Update move one button per frame: centerIndex to the centre, rightIndex to
	/// the right, leftIndex to the left.
	/// </summary>
	private bool movetoCenter;
	private bool movetoprevious;
	private bool movetoNext;
	private bool movetoCenter2;
	private bool bannerAd;

	private AdsCallerManager AdCallerScript;
	private bool keepBannerHidden;

	private bool UnLockAllLevel_Status;

	public GameObject UnlockAllLvl_InAppBtn;
	public GameObject videoBtn;

	public GameObject UnlockLevelVideoPanel;
	public GameObject staminaPanel;

	public GameObject StaminaMain;
	public GameObject Btn_Stamina;
	public static int StaminaStatusUpdate=0;

	void Start () {
		LevelsUnlockVideoStatus = 0;
		StaminaStatusUpdate = 0;
		bannerAd = false;
		keepBannerHidden = false;
		UnLockAllLevel_Status = false;
		AdCallerScript = (AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));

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
		
		// With SoundoffStatus 1 the menu music is off either way, and SoundFire 1 also pauses the
		// AudioListener; otherwise the music plays and the pause follows SoundFire.
		if (PlayerPrefs.GetInt ("SoundoffStatus") == 1) 
		{
				if (PlayerPrefs.GetInt("SoundFire")==1)
				{
					AudioListener.pause = true;
					GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = false;
				}
				else
				{
					GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = false;
				}
		} 
		else {
			AudioListener.pause = PlayerPrefs.GetInt ("SoundFire") == 1;
			GameObject.Find ("MenuMusic").gameObject.GetComponent<AudioSource> ().enabled = true;
		}
		scoretxt.text = "" + PlayerPrefs.GetInt ("UserScore");
		// Buttons 1 to 19 follow their Level flags: unlocked ones hide child 0 and enable their
		// continue button, while locked ones hide their Image and show child 0. Button 0 is left
		// as set in the scene.
		for (int i = 1; i<20; i++) 
		{
			
			if (PlayerPrefs.GetInt ("Level" + i) == 1) 
			{
				LevelSelectionbtn [i].gameObject.SetActive (true);
				LevelSelectionbtn[i].gameObject.transform.GetChild (0).gameObject.SetActive (false);
				ContinueBtns [i].interactable = true;
			} else {
			
				LevelSelectionbtn [i].gameObject.GetComponent<Image> ().enabled = false;
				LevelSelectionbtn [i].gameObject.transform.GetChild (0).gameObject.SetActive (true);
				ContinueBtns [i].interactable = false;
			}
		}

		// Coming back with nextStatus above 1: counter takes that value, buttons before LvlActive
		// - 1 are parked at the right position, and button LvlActive - 1 slides to the centre.
		if (GameManager.nextStatus > 1) {
			counter = GameManager.nextStatus;

			foreach (GameObject btns in LevelSelectionbtn) {
				btns.SetActive (false);
			}
			for (int i = 0; i < (PlayerPrefs.GetInt ("LvlActive") - 1); i++) {
				LevelSelectionbtn [i].SetActive (false);
				LevelSelectionbtn [i].transform.position = rightposition.transform.position;
				LevelSelectionbtn [i].transform.rotation = rightposition.transform.rotation;
			}
			LevelSelectionbtn [PlayerPrefs.GetInt ("LvlActive")-1].SetActive (true);
		centerIndex = counter-1;
		movetoCenter = true;

			for (int i = 0; i < LevelContinuebtns.Length; i++) {
				LevelContinuebtns [i].SetActive (false);
			}
			LevelContinuebtns [PlayerPrefs.GetInt ("LvlActive")-1].gameObject.SetActive (true);
			videoBtn.SetActive (false);
		}
		else if (PlayerPrefs.GetInt ("LvlActive") != 0) {
			counter = PlayerPrefs.GetInt ("LvlActive") - 1;
			foreach (GameObject btns in LevelSelectionbtn) {
				btns.SetActive (false);
			}
			for (int i = 0; i < (PlayerPrefs.GetInt ("LvlActive") - 1); i++) {
				LevelSelectionbtn [i].SetActive (false);

				LevelSelectionbtn [i].transform.position = rightposition.transform.position;
				LevelSelectionbtn [i].transform.rotation = rightposition.transform.rotation;

			}
			LevelSelectionbtn [PlayerPrefs.GetInt ("LvlActive")-1].SetActive (true);

			centerIndex = counter;
			movetoCenter = true;

			for (int i = 0; i < LevelContinuebtns.Length; i++) {
				LevelContinuebtns [i].SetActive (false);
			}
			LevelContinuebtns [PlayerPrefs.GetInt ("LvlActive")-1].gameObject.SetActive (true);
			counter = counter + 1;
			videoBtn.SetActive (false);
			}
		else {
			counter = 1;
			movetoCenter = true;
			for (int i = 1; i < LevelSelectionbtn.Length; i++) {
				LevelSelectionbtn [i].SetActive (false);
			}

			for (int i = 1; i < LevelContinuebtns.Length; i++) {
				LevelContinuebtns [i].SetActive (false);
			}
			LevelContinuebtns [0].gameObject.SetActive (true);
			videoBtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Level19") == 1) {
			UnlockAllLvl_InAppBtn.SetActive (false);
		}

	}

	void Update ()
	{
		// RewardWacthed 1 becomes one level-unlock video through LevelsUnlockVideoStatus, and 2 is
		// only cleared; both are reset so each value is acted on once.
		if (PlayerPrefs.GetInt ("RewardWacthed") == 1) {
			LevelsUnlockVideoStatus = 1;
			PlayerPrefs.SetInt ("RewardWacthed", 0);
		}
		if (PlayerPrefs.GetInt ("RewardWacthed") == 2) {
			PlayerPrefs.SetInt ("RewardWacthed", 0);
		}

		if (movetoCenter) 
		{
			LevelSelectionbtn [centerIndex].SetActive (true);
			LevelSelectionbtn [centerIndex].gameObject.transform.position = Vector3.MoveTowards (LevelSelectionbtn [centerIndex].gameObject.transform.position, centerposition.position, speed * Time.deltaTime);
		}

		if (movetoprevious) 
		{
			LevelSelectionbtn [rightIndex].SetActive (true);

			LevelSelectionbtn [rightIndex].gameObject.transform.position = Vector3.MoveTowards (LevelSelectionbtn [rightIndex].gameObject.transform.position, rightposition.position, speed * Time.deltaTime);
		}


		if (movetoNext) 
			{
				LevelSelectionbtn [leftIndex].SetActive (true);

			LevelSelectionbtn [leftIndex].gameObject.transform.position = Vector3.MoveTowards (LevelSelectionbtn [leftIndex].gameObject.transform.position, Leftposition.position, speed * Time.deltaTime);
			}
		if (keepBannerHidden) {

			AdCallerScript.HideBanner ();

		}
		// Applies the all-levels flag once per scene load: Level1 to Level19 are set and every
		// button is shown unlocked, and UnLockAllLevel_Status stops this from repeating.
		if (PlayerPrefs.GetInt ("AllLevelsUnlockedStatus") == 1 && !UnLockAllLevel_Status) {
			for (int i = 1; i < 20; i++) {
				PlayerPrefs.SetInt ("Level" + i, 1);

				if (PlayerPrefs.GetInt ("Level" + i) == 1) {
					LevelSelectionbtn [i].gameObject.GetComponent<Image> ().enabled = true;
					LevelSelectionbtn [i].gameObject.SetActive (true);
					LevelSelectionbtn [i].gameObject.transform.GetChild (0).gameObject.SetActive (false);
					ContinueBtns [i].interactable = true;
				}
			}
			videoBtn.SetActive (false);
			UnlockAllLvl_InAppBtn.SetActive (false);
			UnLockAllLevel_Status = true;
		}

		// One watched video for the level on show: its own count TotalWatchVideosLvl plus counter
		// rises, and the level unlocks when that count reaches counter. E.g. with counter 5, the
		// fifth video sets Level4 and unlocks button 4.
		if (LevelsUnlockVideoStatus == 1) {
			int totalwatchedVideos = PlayerPrefs.GetInt ("TotalWatchVideosLvl" + counter);
			totalwatchedVideos++;
			PlayerPrefs.SetInt ("TotalWatchVideosLvl" + counter, totalwatchedVideos);
			TextLevelVideoWatch.text = "" + PlayerPrefs.GetInt ("TotalWatchVideosLvl" + counter)+" / "+counter;
			if (PlayerPrefs.GetInt ("TotalWatchVideosLvl" + counter) >= counter) {
				PlayerPrefs.SetInt ("Level" + (counter-1), 1);

				if (PlayerPrefs.GetInt ("Level" + (counter - 1)) == 1) {
					LevelSelectionbtn [counter-1].gameObject.GetComponent<Image> ().enabled = true;
					LevelSelectionbtn [counter-1].gameObject.transform.GetChild (0).gameObject.SetActive (false);
					ContinueBtns [counter-1].interactable = true;
				}
				videoBtn.SetActive (false);
			}
		
			UnlockLevelVideoPanel.SetActive (false);
			LevelsUnlockVideoStatus = 0;
		}

		// Two videos refill stamina to 5: the first sets the count to 1, the second reaches 2,
		// fills the bar and resets the count.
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
	/// Advances when counter is 1 to 19; bothbtns stay hidden until the slide ends, and the video
	/// button shows only if the newly centred level's flag isn't 1.
	/// </summary>
	public void next()
	{
		if (counter >= 1 && counter <= 19) {
			counter = counter + 1;
			bothbtns [0].SetActive (false);
			bothbtns [1].SetActive (false);
			StartCoroutine (MoveForwardCoRoutine ());

			if (PlayerPrefs.GetInt ("Level" + (counter - 1)) != 1) {
				videoBtn.SetActive (true);
			} else {
				videoBtn.SetActive (false);
			}
		}
	}
		
	/// <summary>
	/// Slides button counter - 1 to the centre and the old centre, counter - 2, out to the right;
	/// e.g. counter 4 centres button 3 and moves button 2 right. After 1 s the movement stops and
	/// only continue button counter - 1 stays active.
	/// </summary>
	IEnumerator MoveForwardCoRoutine()
	{
		centerIndex = counter-1;
		movetoCenter = true;
		rightIndex = counter-2;
		movetoprevious = true;

		yield return new WaitForSeconds (1f);
		bothbtns[0].SetActive(true);
		bothbtns[1].SetActive(true);
		movetoCenter = false;
		movetoprevious = false;

		for (int i = 0; i < LevelContinuebtns.Length; i++) {
			LevelContinuebtns [i].SetActive (false);
		}
		LevelContinuebtns [counter - 1].gameObject.SetActive (true);
	}

	/// <summary>
	/// Steps back when counter is 2 to 20; at counter 1 the video button stays hidden because
	/// button 0 has no Level flag.
	/// </summary>
	public void previous()
	{
		if (counter >1 && counter <= 20) {
			counter = counter - 1;
			bothbtns [0].SetActive (false);
			bothbtns [1].SetActive (false);
			StartCoroutine (MovePreviousCoRoutine ());

			if (PlayerPrefs.GetInt ("Level" + (counter - 1)) != 1) {
				videoBtn.SetActive (true);

				if (counter == 1) {
					videoBtn.SetActive (false);
				}
			} else {
				videoBtn.SetActive (false);
			}
		}
	}

	/// <summary>
	/// leftIndex is the old centre, equal to the new counter, and it slides left while button
	/// counter - 1 returns to the centre; e.g. going from 4 to 3 moves button 3 left and centres
	/// button 2.
	/// </summary>
	IEnumerator MovePreviousCoRoutine()
	{
		print ("counterP" + counter);
		leftIndex = counter;
		movetoNext = true;
		centerIndex = counter-1;
		movetoCenter = true;

		yield return new WaitForSeconds (1f);
		bothbtns [0].SetActive (true);
		bothbtns [1].SetActive (true);
		movetoNext = false;
		movetoCenter = false;
		for (int i = 0; i < LevelContinuebtns.Length; i++) {
			LevelContinuebtns [i].SetActive (false);
		}
		LevelContinuebtns [counter - 1].gameObject.SetActive (true);
	}

	public void watchStaminaGainVideo()
	{
		PlayerPrefs.SetInt ("RewardAd_Stamina_LvlSelection", 1);
		PlayerPrefs.SetInt ("RewardAdCallDB", 1);

	}

	public void NoWatchVideoStamina()
	{
		staminaPanel.SetActive (false);
	}

	public void staminaCheck()
	{
		int stamina = PlayerPrefs.GetInt ("Stamina");
		if (stamina <= 0) {
			int totalwatchedVideos = PlayerPrefs.GetInt ("TotalStaminaWideos");
			StaminaRemainingText.text = ""+totalwatchedVideos+" / 2";
			staminaPanel.SetActive (true);
		}
	}

	/// <summary>
	/// With stamina left, it stores the level, restarts the ImageLoadingS counter through its
	/// statics (LoadingAMount 1 makes its LateUpdate count from i = 0), empties the loading bar,
	/// swaps to the loading panel and starts Loadingoff. Out of stamina, it opens the stamina panel
	/// instead.
	/// </summary>
	public void LevelSelect(int levelnum)
	{
		int stamina = PlayerPrefs.GetInt ("Stamina");
		int totalwatchedVideos = PlayerPrefs.GetInt ("TotalStaminaWideos");
		StaminaRemainingText.text = ""+totalwatchedVideos+" / 2";
		if (stamina <= 0) {
			staminaPanel.SetActive (true);
		} else {

			PlayerPrefs.SetInt ("LoadAdCallDB", 1);
			PlayerPrefs.SetInt ("Level", levelnum);
			ImageLoadingS.LoadingAMount = 1f;
			ImageLoadingS.i = 0;
			LoadingPanel.gameObject.transform.GetChild (1).gameObject.GetComponent<Image> ().fillAmount = 0f;
			LevelsPanel.SetActive (false);
			LoadingPanel.SetActive (true);
			StartCoroutine (Loadingoff ());
			Loading.keepBannerHidden = false;
		}
	}

	/// <summary>
	/// Timeline: at 0.2 s a banner is requested if RewardCollecred is 1, at 3 s it is hidden and
	/// kept hidden, and at 4 s the buildings scene starts loading asynchronously.
	/// </summary>
	IEnumerator Loadingoff()
	{
		yield return new WaitForSeconds(0.2f);
		if (PlayerPrefs.GetInt ("RewardCollecred") == 1) {
			AdCallerScript.RequestBanner ();
		}

		yield return new WaitForSeconds(2.8f);
		keepBannerHidden = true;
		AdCallerScript.HideBanner ();
		yield return new WaitForSeconds(1f);
		SceneManager.LoadSceneAsync ("buildings");
	}


	public void LevelsBack()
	{
		PlayerPrefs.SetInt ("LoadAdCallDB", 1);
		SceneManager.LoadScene ("GunSelection");
	}

	/// <summary>
	/// The number of videos needed equals counter, so the labels are only filled for counter 2 to
	/// 20; at 1 they keep their earlier text.
	/// </summary>
	public void UnlockLevelPanelShow()
	{
		UnlockLevelVideoPanel.SetActive (true);
		if(counter >= 2 && counter <= 20)
		{
			TotalVideoTextPanel.text = ""+counter;
			TextLevelVideoWatch.text = ""+PlayerPrefs.GetInt("TotalWatchVideosLvl"+counter)+" / "+counter;
		}
	}

	public void CloseVideoPanel()
	{
		UnlockLevelVideoPanel.SetActive (false);
	}

	public void WatchVideoLevelU_Click()
	{
		PlayerPrefs.SetInt ("RewardAd_UnlockLevels", 1);
		PlayerPrefs.SetInt ("RewardAdCallDB", 1);

	}

	public void coinPanelShow()
	{
		coinBuyPanel.SetActive (true);

	}

	public void closeCoinPanel()
	{
		coinBuyPanel.SetActive (false);

	}
}
