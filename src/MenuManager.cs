/*
 * Drives the main menu from PlayerPrefs. Start rebuilds the sound buttons, music buttons and
 * stamina bar from stored keys, then LoadingOff plays the play-panel intro and grants a first-run
 * reward. Update polls shared flags each frame: the banner flag from Loading, the no-ads purchase
 * and the static StaminaStatusUpdate counter. Button handlers write the same keys back, so later
 * scenes and the next Start see the new state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{

    public GameObject PlayPanel, soundoffbtn, soundOnbtn, musicoffbtn, musicOnbtn,settingspanl,quitpanel, firstTimeRewardOnly;
    public Text scoreText, StaminaRemainingText;
    public GameObject RemoveAdsBtn, coinPanelTest, StaminaMain, Btn_Stamina, staminaPanel;
    bool removeAdBtnStatus;

    public static int StaminaStatusUpdate = 0;

    AdsCallerManager AdCallerScript;


// Use this for initialization
void Start()
    {
        removeAdBtnStatus = false;
        StaminaStatusUpdate = 0;
        AdCallerScript = (AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));
        scoreText.text =""+ PlayerPrefs.GetInt("UserScore");
        // SoundFire 1 means sound muted and SoundoffStatus 1 means music off; with both set, the
        // whole AudioListener is paused and the music source is left as it is.
        if (PlayerPrefs.GetInt("SoundFire") == 1 && PlayerPrefs.GetInt("SoundoffStatus") == 1)
        {

            AudioListener.pause = true;
            musicoffbtn.SetActive(false);
            musicOnbtn.SetActive(true);


            soundoffbtn.SetActive(false);
            soundOnbtn.SetActive(true);

        }

        
        else if (PlayerPrefs.GetInt("SoundoffStatus") == 1)
        {

            GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = false;

            musicoffbtn.SetActive(false);
            musicOnbtn.SetActive(true);

        }
        else
        {
            // Music is on here, but a stored SoundFire of 1 still pauses the listener, so muted
            // sound also silences the menu music.
            AudioListener.pause = PlayerPrefs.GetInt("SoundFire") == 1;
            GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = true;

            musicoffbtn.SetActive(true);
            musicOnbtn.SetActive(false);
        }
        // Sets the sound buttons from SoundFire alone, whichever music branch ran above.
        if (PlayerPrefs.GetInt("SoundFire") == 1)
        {
            soundoffbtn.SetActive(false);
            soundOnbtn.SetActive(true);

        }
        else
        {
            soundOnbtn.SetActive(false);
            soundoffbtn.SetActive(true);
        }

        // Stamina n (0 to 5) fills n × 0.2 of the bar, e.g. 3 gives 0.6; any other stored value
        // leaves the fill as authored.
        if (PlayerPrefs.GetInt("Stamina") == 5)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 1f;
        }
        else if (PlayerPrefs.GetInt("Stamina") == 4)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.8f;
        }
        else if (PlayerPrefs.GetInt("Stamina") == 3)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.6f;
        }
        else if (PlayerPrefs.GetInt("Stamina") == 2)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.4f;
        }
        else if (PlayerPrefs.GetInt("Stamina") == 1)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.2f;
        }
        else if (PlayerPrefs.GetInt("Stamina") == 0)
        {
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0;
            // At zero stamina the stamina button's animation is switched on.
            Btn_Stamina.gameObject.GetComponent<Animator>().enabled = true;

        }

        StartCoroutine(LoadingOff());
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (Loading.keepBannerHidden)
	    {
	        AdCallerScript.HideBanner();
    }

	    // removeAdBtnStatus makes this hide the button once, not every frame.
	    if (PlayerPrefs.GetInt("NoAdsPurchase") == 1 && removeAdBtnStatus == false)
	    {
	        RemoveAdsBtn.SetActive(false);
	        removeAdBtnStatus = true;
        }


	    // Each time the static flag is 1, one watched video is counted. For example, a stored
	    // count of 1 becomes 2, which restores full stamina (5) and resets the count to 0. A count
	    // of 0 becomes 1 and leaves stamina as it is. The panel closes either way, and the flag
	    // returns to 0 so the video counts only once.
	    if (StaminaStatusUpdate == 1)
	    {
	        int totalwatchedVideos = PlayerPrefs.GetInt("TotalStaminaWideos");
	        totalwatchedVideos = totalwatchedVideos + 1;
	        PlayerPrefs.SetInt("TotalStaminaWideos", totalwatchedVideos);

	        if (totalwatchedVideos >= 2)
	        {
	            PlayerPrefs.SetInt("Stamina",5);
	            PlayerPrefs.SetInt("TotalStaminaWideos",0);
	            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 1f;
            }
            staminaPanel.SetActive(false);

	        StaminaStatusUpdate = 0;
        }

	}



    IEnumerator LoadingOff()
    {
        yield return new WaitForSeconds(.7f);
        // Child 0 of PlayPanel is the animated intro and child 1 the panel that replaces it after
        // 1.85 s.
        PlayPanel.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1.85f);
        PlayPanel.gameObject.transform.GetChild(0).gameObject.GetComponent<Animator>().enabled = false;
        PlayPanel.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        PlayPanel.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // Runs only while RewardCollecred is not 1, so on the first launch. It sets stamina to 3
        // and marks the reward collected. Loading checks the same key, so no banner is requested
        // until this has run.
        if (PlayerPrefs.GetInt("RewardCollecred")!=1)
        {
            firstTimeRewardOnly.SetActive(true);
            PlayerPrefs.SetInt("Stamina", 3);
            StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.6f;
            Btn_Stamina.gameObject.GetComponent<Animator>().enabled = false;
            PlayerPrefs.SetInt("RewardCollecred", 1);
        }
    }


    public void playbtn()
    {
        PlayPanel.SetActive(true);

        // Loads synchronously, so activating PlayPanel first shows it only until the scene switch.
        SceneManager.LoadScene("GunSelection");
    }

    public void soundoff()
    {
        PlayerPrefs.SetInt("SoundFire", 1);

        // Either branch pauses the listener; SoundoffStatus makes no difference to the result.
        if (PlayerPrefs.GetInt("SoundFire") == 1 && PlayerPrefs.GetInt("SoundoffStatus") == 1)
        {
            print("11");
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = true;
        }

        soundoffbtn.SetActive(false);
        soundOnbtn.SetActive(true);
    }

    public void soundOn()
    {
        PlayerPrefs.SetInt("SoundFire", 0);

        AudioListener.pause = false;

        soundoffbtn.SetActive(true);
        soundOnbtn.SetActive(false);


    }

  public void coinPanelShow()
    {
        coinPanelTest.SetActive(true);
    }
    public void closeCoinPanel()
    {
        coinPanelTest.SetActive(false);
    }



    public void staminaCheck()
    {
       
        int stamina = PlayerPrefs.GetInt("Stamina");

        // The panel opens only when stamina is 0 or below, and shows progress toward the two
        // videos, e.g. "1 / 2".
        if (stamina <= 0)
        {
            

            int totalwatchedVideos = PlayerPrefs.GetInt("TotalStaminaWideos");
            StaminaRemainingText.text = "" + totalwatchedVideos + " / 2";
            staminaPanel.SetActive(true);

            
            
        }
    }
   public  void watchStaminaGainVideo()
    {

        // Only sets two PlayerPrefs flags; nothing in this class shows a video or changes stamina
        // here.
        PlayerPrefs.SetInt("RewardAd_Stamina", 1);
        PlayerPrefs.SetInt("RewardAdCallDB", 1);

   }
    
     public void NoWatchVideoStamina()
 {
        staminaPanel.SetActive(false);

    }






    public void Musicoff()
    {
        // GameObject.Find returns null if no object named MenuMusic is active, and the
        // GetComponent call then throws.
        GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = false;
        PlayerPrefs.SetInt("SoundoffStatus", 1);
        musicoffbtn.SetActive(false);
        musicOnbtn.SetActive(true);

    }

    public void MusicOn()
    {
        GameObject.Find("MenuMusic").gameObject.GetComponent<AudioSource>().enabled = true;

        PlayerPrefs.SetInt("SoundoffStatus", 0);

        musicOnbtn.SetActive(false);
        musicoffbtn.SetActive(true);
    }

    public void settingspanelON()
    {
        // Opening settings (and the quit panel) sets LoadAdCallDB to 1 before the panel appears.
        PlayerPrefs.SetInt("LoadAdCallDB", 1);


        settingspanl.SetActive(true);

    }
    public void closeSettingPanel()
    {
        settingspanl.SetActive(false);

    }

    public void quitpanelOn()
    {
        PlayerPrefs.SetInt("LoadAdCallDB", 1);


        quitpanel.SetActive(true);
    }

    public void Noquit()
    {
        quitpanel.SetActive(false);
    }
    public void YesQuit()
    {
        Application.Quit();
    }





  public void collectRewardClick()
    {
        // Adds 100 to UserScore, e.g. 250 becomes 350. The fill of 0.6 matches the stamina of 3
        // set with this reward in LoadingOff.
        int Score = PlayerPrefs.GetInt("UserScore");
        Score = Score + 100;

        PlayerPrefs.SetInt("UserScore", Score);
        firstTimeRewardOnly.SetActive(false);
        scoreText.text = "" + PlayerPrefs.GetInt("UserScore");
        StaminaMain.gameObject.GetComponent<Image>().fillAmount = 0.6f;


    }






    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bottle.shooting.game");
    }

    public void Privacy_Btn_Click()
    {
        Application.OpenURL("http://www.studio.example/privacy-policy");


    }
    
}
