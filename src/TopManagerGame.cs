/*
 * Runs one bottle-shooting level's HUD and outcome. Start reads the stored level number and sound
 * settings from PlayerPrefs, sets the bottle target, time limit and the weapon's bullets and ammo,
 * and writes them to the HUD texts. Public static flags are set to 1 outside this class, and
 * Update acts on them and resets them to 0. FixedUpdate runs the countdown while timestatus is 1
 * and decides completion, running out of ammo, or timeout. The completion and failure coroutines
 * share scoretextfinal, staminaFlag and ratePanelShown, so score, stamina and the rate panel are
 * handled at most once per load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class TopManagerGame : MonoBehaviour
{
	public Text TopBottleText;
	public Text TopCoinText;
	public Text TopTimeText;
	public Text BulletText;

	public GameObject rateusPanel;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;
	/// <summary>
	/// Seconds left in the level. It is counted down in FixedUpdate and shown rounded to whole
	/// seconds.
	/// </summary>
	float leveltime=1;
	public GameObject L15Bottle1;
	public GameObject L15Bottle2;
	public GameObject[] L20Bottle;
	public GameObject outofAmmo;
	public GameObject soundoffbtn;
	public GameObject soundOnbtn;
	public GameObject musicoffbtn;
	public GameObject musicOnbtn;
	public GameObject settingspanl;
	/// <summary>
	/// Bottles still to hit. After completion it is set to -1, so completion starts only once and
	/// the out-of-ammo pause is skipped.
	/// </summary>
	int bottleTarget;
	int Coins;
	/// <summary>
	/// Only while this is 1 does FixedUpdate run the countdown. Start never sets it, so the clock
	/// waits until it is raised.
	/// </summary>
	public static int timestatus;
	public static int level15PanelCloseStatus;
	public static int level20PanelCloseStatus;
	public static int levelfailedStatus;
	/// <summary>
	/// Set by closeAmmo, so FixedUpdate stops reopening the out-of-ammo panel.
	/// </summary>
	bool ammocloseStatus;

	bool scoretextfinal;
	bool adonce;
	bool ratePanelShown;
	bool staminaFlag;

	public Text LvlCompleteScore;
	public Text TotalScore ;
	public Text TotalCoins;
	public Text LvlFailedScore;

	AdsCallerManager AdCallerScript;
	int getlevel;
	public static int rewardedVideoStatus;
	/// <summary>
	/// A flag, not a counter, so Update takes at most one hit per frame.
	/// </summary>
	public static int bottlehitStatus=0;



	public WeaponBehavior wpBehav;
	void Start ()
	{rewardedVideoStatus=0;
		adonce=false;
		staminaFlag=false;
		ratePanelShown=false;
		// Completion, failure and rating handlers all call this AdsCallerManager, so one must be
		// in the scene.
		AdCallerScript=(AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));
		// SoundFire 1 means sound is muted (the listener is paused), and SoundoffStatus 1 means
		// music is off. For example, with SoundFire 1 and SoundoffStatus 0, the else branch pauses
		// the listener and shows the music-off button, and the block below then shows the sound-on
		// button.
		if (PlayerPrefs.GetInt ("SoundFire") == 1 && PlayerPrefs.GetInt ("SoundoffStatus") == 1) {
		
			AudioListener.pause = true;
			musicoffbtn.SetActive (false);
			musicOnbtn.SetActive (true);
			soundoffbtn.SetActive (false);
			soundOnbtn.SetActive (true);

		} else if (PlayerPrefs.GetInt ("SoundoffStatus") == 1) {
		
			musicoffbtn.SetActive (false);
			musicOnbtn.SetActive (true);
		} else {
			AudioListener.pause = PlayerPrefs.GetInt ("SoundFire") == 1;
			musicoffbtn.SetActive (true);
			musicOnbtn.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("SoundFire") == 1) {

			soundoffbtn.SetActive (false);
			soundOnbtn.SetActive (true);
		} else {

			soundOnbtn.SetActive (false);
			soundoffbtn.SetActive (true);
		}
		scoretextfinal=false;
		leveltime=1f;
		Coins=0;
		// Levels outside 1–20, or a missing key that reads as 0, match no branch. bottleTarget
		// stays 0, so the first FixedUpdate starts completion at once.
		getlevel=PlayerPrefs.GetInt("Level");
		if(getlevel==1)
		{
			// Level 1 gives 3 bottles in 25 seconds with 5 bullets and ammo 0. In FixedUpdate,
			// out-of-ammo needs both counts at or below 0.
			wpBehav.ammo=0;
			bottleTarget=3;
			leveltime=25;
			wpBehav.bulletsLeft=5;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		//Level-2
		else if(getlevel==2)
		{
			bottleTarget=5;
			wpBehav.ammo=0;
			leveltime=35;
			wpBehav.bulletsLeft=10;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		///level-3
		else if(getlevel==3)
		{
			bottleTarget=4;
			wpBehav.ammo=0;
			wpBehav.bulletsLeft=6;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==4)
		{
			bottleTarget=4;
			wpBehav.ammo=0;
			wpBehav.bulletsLeft=6;

			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}

		else if(getlevel==5)
		{
			bottleTarget=6;
			wpBehav.ammo=0;
			// Some levels from here on set maxAmmo and fill bulletsLeft from it. Levels that skip
			// this keep whatever maxAmmo the weapon already has.
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==6)
		{
			bottleTarget=6;
			//level-6

			wpBehav.ammo=0;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}

		else if(getlevel==7)
		{
			bottleTarget=8;
			// A nonzero ammo here means the out-of-ammo pause waits until both ammo and
			// bulletsLeft are used up.
			wpBehav.ammo=5;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==8)
		{
			bottleTarget=11;
			wpBehav.ammo=10;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=10;
			leveltime=35;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}

		else if(getlevel==9)
		{
			bottleTarget=10;
			//level-9
			wpBehav.ammo=8;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=10;
			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}



		else if(getlevel==10)
		{
			bottleTarget=9;
			//level-10
			wpBehav.ammo=0;
			wpBehav.bulletsLeft=10;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}

		else if(getlevel==11)
		{
			bottleTarget=12;
			//level-11
			wpBehav.ammo=10;
			wpBehav.bulletsLeft=10;
			leveltime=33;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==12)
		{
			bottleTarget=11;
			wpBehav.ammo=10;
			//level-12
			wpBehav.bulletsLeft=10;
			leveltime=32;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==13)
		{
			bottleTarget=16;
			//level-13
			wpBehav.ammo=15;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=35;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==14)
		{
			bottleTarget=10;
			//level-14
			wpBehav.ammo=10;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=27;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==15)
		{
			bottleTarget=10;
			//leve-15
			wpBehav.ammo=5;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=35;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==16)
		{
			bottleTarget=9;
			//level-16
			wpBehav.ammo=8;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==17)
		{
			bottleTarget=18;
			//level-17
			wpBehav.ammo=20;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==18)
		{
			bottleTarget=15;
			//level-18
			wpBehav.ammo=17;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==19)
		{
			bottleTarget=16;
			//level-19
			wpBehav.ammo=18;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=25;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}
		else if(getlevel==20)
		{
			bottleTarget=12;
			//level-20
			wpBehav.ammo=14;
			wpBehav.maxAmmo=10;
			wpBehav.bulletsLeft=wpBehav.maxAmmo;
			leveltime=30;
			TopBottleText.text=""+bottleTarget;
			TopTimeText.text=""+leveltime;
			BulletText.text=""+wpBehav.bulletsLeft;
		}





	}

	// Update is called once per frame
	void Update ()
	{

		// Refreshed every frame because the weapon changes bulletsLeft as it fires.
		BulletText.text=""+wpBehav.bulletsLeft;
		if(bottlehitStatus==1)
		{

			// Each hit removes one bottle and adds 10 coins. For example, 3 hits give 30 coins,
			// which later becomes a score of 300.
			bottleTarget=bottleTarget-1;
			TopBottleText.text=""+bottleTarget;
			Coins=Coins+10;
			TopCoinText.text=""+Coins;

			bottlehitStatus=0;


		}
		// Enables the named drone's BezierMover and starts the bottle drops. The flag is cleared
		// so this runs once.
		if(getlevel==15 && level15PanelCloseStatus==1)
		{
			GameObject Level15Drone = GameObject.Find("Level15Drone");
			Level15Drone.gameObject.GetComponent<BezierMover>().enabled=true;
			StartCoroutine(BottleDrop());
			level15PanelCloseStatus=0;
		}
		if(getlevel==20 && level20PanelCloseStatus==1)
		{
			GameObject Level20Drone = GameObject.Find("Level20Drone");
			Level20Drone.gameObject.GetComponent<BezierMover>().enabled=true;
			StartCoroutine(BottleDrop2());
			level20PanelCloseStatus=0;
		}
		if(levelfailedStatus==1)
		{
			StartCoroutine(LevelFailedFunc());
			levelfailedStatus=0;
		}
		// A rewarded video refills 5 bullets, resumes time from the out-of-ammo pause, restarts
		// the countdown and hides that panel.
		if(rewardedVideoStatus==1)
		{
			wpBehav.bulletsLeft=5;
			Time.timeScale=1;
			timestatus=1;
			outofAmmo.SetActive(false);
			rewardedVideoStatus=0;
		}
	}

	/// <summary>
	/// Unparents each bottle and makes its Rigidbody non-kinematic so physics lets it fall: the
	/// first at 3 s, the second at 21 s. WaitForSeconds uses scaled time, so a pause delays the
	/// drops.
	/// </summary>
	IEnumerator BottleDrop()
	{
		yield return new WaitForSeconds(3);
		L15Bottle1.gameObject.transform.parent=null;
		L15Bottle1.gameObject.GetComponent<Rigidbody>().isKinematic=false;
		yield return new WaitForSeconds(18);
		L15Bottle2.gameObject.transform.parent=null;
		L15Bottle2.gameObject.GetComponent<Rigidbody>().isKinematic=false;
	}
	/// <summary>
	/// Releases the four level-20 bottles the same way, at 4, 14, 17 and 27 seconds after the drone
	/// starts.
	/// </summary>
	IEnumerator BottleDrop2()
	{
		yield return new WaitForSeconds(4);
		if(L20Bottle[0].gameObject!=null)
		{
			L20Bottle[0].gameObject.transform.parent=null;
			L20Bottle[0].gameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
		yield return new WaitForSeconds(10);
		if(L20Bottle[1].gameObject!=null)
		{
			L20Bottle[1].gameObject.transform.parent=null;
			L20Bottle[1].gameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
		yield return new WaitForSeconds(3);
		if(L20Bottle[2].gameObject!=null)
		{
			L20Bottle[2].gameObject.transform.parent=null;
			L20Bottle[2].gameObject.GetComponent<Rigidbody>().isKinematic=false;
		}
		yield return new WaitForSeconds(10);
		if(L20Bottle[3].gameObject!=null)
		{
			L20Bottle[3].gameObject.transform.parent=null;
			L20Bottle[3].gameObject.GetComponent<Rigidbody>().isKinematic=false;
		}

	}
	void FixedUpdate()
	{
		// Setting -1 right away keeps this from firing again on later fixed steps.
		if(bottleTarget==0)
		{
			timestatus=0;
			StartCoroutine(LevelCompleteFunc());
			bottleTarget=-1;
		}
		// Stops the clock. Time freezes and the out-of-ammo panel opens only if the level has not
		// already been completed.
		if(wpBehav.bulletsLeft<=0 && wpBehav.ammo<=0 && ammocloseStatus==false)
		{
			timestatus=0;
			if(bottleTarget!=-1)
			{
				Time.timeScale=0;
				outofAmmo.SetActive(true);
			}
		}
		if(timestatus==1)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the limit runs in game
			// seconds. For example, 25 s at a 0.02 step takes 1250 steps.
			leveltime-=Time.deltaTime;
			TopTimeText.text=""+Mathf.Round (leveltime);
		}
		if(leveltime<=0 && timestatus==1)
		{
			// Clearing timestatus stops the countdown and makes this failure start only once.
			StartCoroutine(LevelFailedFunc());
			timestatus=0;
		}


	}
	IEnumerator LevelCompleteFunc()
	{
		// Only the index equal to the current level matches. That sets the key "Level" plus that
		// number to 1, and levels above 20 set nothing.
		for(int i=1;i<=20;i++)
		{
			if(PlayerPrefs.GetInt("Level")==i)
			{
				PlayerPrefs.SetInt("Level"+i,1);
			}
		}

		if(scoretextfinal==false)
		{
			// The score is coins times 10 and is added to the stored UserScore. TotalCoins shows a
			// random whole number from 170 to 329, since Random.Range with ints excludes the top
			// value.
			int sco=Coins*10;
			LvlCompleteScore.text=""+sco;

			int userscore=PlayerPrefs.GetInt("UserScore")+sco;
			PlayerPrefs.SetInt("UserScore",userscore);

			TotalScore.text=""+userscore;
			TotalCoins.text=""+UnityEngine.Random.Range(170,330);
			scoretextfinal=true;
		}

		if(staminaFlag==false)
		{
			// Stamina goes down by one and never below 0. The failure paths share staminaFlag, so
			// one load costs at most one stamina.
			int getStamina=PlayerPrefs.GetInt("Stamina");

			if(getStamina>0)
			{
				getStamina=getStamina-1;
				PlayerPrefs.SetInt("Stamina",getStamina);

			}

			staminaFlag=true;

		}


		// Waits 2 seconds of scaled time, then hides any failure panel, so the completion panel is
		// the one that stays.
		yield return new WaitForSeconds(2);
		LevelFailedPanel.SetActive(false);
		// Odd levels offer the rating panel, even levels raise the completion ad flag; ratePanelShown
		// allows one per level.
		if(PlayerPrefs.GetInt("Level")%2!=0 && ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			rateusPanel.SetActive(true);
			ratePanelShown=true;
		}
		else if(ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			PlayerPrefs.SetInt("LvlCompleteAdCallDB",1);
		}
		LevelCompletePanel.SetActive(true);


	}

	IEnumerator LevelFailedFunc()
	{
		if(getlevel==10)
		{PositionUp.status=1;
		}
		// On failure the score is only shown and is not added to UserScore.
		if(scoretextfinal==false)
		{
			int sco=Coins*10;
			LvlFailedScore.text=""+sco;

			scoretextfinal=true;
		}
		if(staminaFlag==false)
		{
			int getStamina=PlayerPrefs.GetInt("Stamina");

			if(getStamina>0)
			{
				getStamina=getStamina-1;
				PlayerPrefs.SetInt("Stamina",getStamina);

			}

			staminaFlag=true;

		}

		yield return new WaitForSeconds(0.1f);

		// Same rate-or-ad choice as on completion, but for even levels it raises the failure ad
		// flag through videoAd.
		if(PlayerPrefs.GetInt("Level")%2!=0 && ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			rateusPanel.SetActive(true);
			ratePanelShown=true;
		}
		else if(ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			videoAd();
		}
		LevelFailedPanel.SetActive(true);


		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Sets timeScale back to 1 before starting the coroutine. Its 0.5 s WaitForSeconds counts
	/// scaled time, so it would never finish while time is frozen.
	/// </summary>
	public void closeAmmo()
	{
		Time.timeScale=1;
		ammocloseStatus=true;
		StartCoroutine(LevelFailedOutOfAmmoFunc());
	}

	/// <summary>
	/// Only raises a PlayerPrefs flag; nothing here shows an ad.
	/// </summary>
	void videoAd()
	{
		PlayerPrefs.SetInt("LvlFailedAdCallDB",1);
	}



	/// <summary>
	/// Same steps as LevelFailedFunc after a 0.5 s wait, and it also closes the out-of-ammo panel.
	/// </summary>
	IEnumerator LevelFailedOutOfAmmoFunc()
	{
		if(getlevel==10)
		{PositionUp.status=1;
		}
		if(scoretextfinal==false)
		{
			int sco=Coins*10;
			LvlFailedScore.text=""+sco;

			scoretextfinal=true;
		}
		if(staminaFlag==false)
		{
			int getStamina=PlayerPrefs.GetInt("Stamina");

			if(getStamina>0)
			{
				getStamina=getStamina-1;
				PlayerPrefs.SetInt("Stamina",getStamina);

			}

			staminaFlag=true;

		}

		yield return new WaitForSeconds(0.5f);
		if(PlayerPrefs.GetInt("Level")%2!=0 && ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			rateusPanel.SetActive(true);
			ratePanelShown=true;
		}
		else if(ratePanelShown==false)
		{
			AdCallerScript.RequestBanner();
			videoAd();
		}
		LevelFailedPanel.SetActive(true);
		outofAmmo.SetActive(false);
	}


	/// <summary>
	/// Opens the store page on Android or iOS only; other platforms open nothing. Either way it
	/// raises the completion ad flag.
	/// </summary>
	public void RateUs()
	{
		AdCallerScript.HideBanner();
		if(Application.platform==RuntimePlatform.Android)
		{
			Application.OpenURL("https://store.example/apps/details?id=com.example.bottlegame");
		}
		else if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			Application.OpenURL("https://apps.example/app/bottle-game/id0000000000");
		}
		PlayerPrefs.SetInt("LvlCompleteAdCallDB",1);
	}
	/// <summary>
	/// Raises the failure ad flag even when the rate panel came from a completed level.
	/// </summary>
	public void Norate()
	{
		AdCallerScript.HideBanner();
		rateusPanel.SetActive(false);
		videoAd();
	}

	/// <summary>
	/// SoundFire is saved so that Start restores the same mute and button state on the next load.
	/// </summary>
	public void soundoff()
	{
		PlayerPrefs.SetInt ("SoundFire", 1);
		AudioListener.pause = true;
		soundoffbtn.SetActive (false);
		soundOnbtn.SetActive (true);
	}
	public void soundOn()
	{
		PlayerPrefs.SetInt ("SoundFire", 0);
		AudioListener.pause = false;
		soundoffbtn.SetActive (true);
		soundOnbtn.SetActive (false);
	}
	/// <summary>
	/// Only saves the preference and swaps the buttons; no audio changes here.
	/// </summary>
	public void Musicoff()
	{
		PlayerPrefs.SetInt ("SoundoffStatus", 1);
		musicoffbtn.SetActive (false);
		musicOnbtn.SetActive (true);
	}
	public void MusicOn()
	{
		PlayerPrefs.SetInt ("SoundoffStatus", 0);
		musicOnbtn.SetActive (false);
		musicoffbtn.SetActive (true);
	}

	public void settingspanelON()
	{
		settingspanl.SetActive(true);
	}

	public void closeSettingPanel()
	{
		settingspanl.SetActive(false);
	}
	/// <summary>
	/// Only sets PlayerPrefs flags. The bullet refill happens in Update once rewardedVideoStatus
	/// becomes 1.
	/// </summary>
	public void ShowRewardedAd1()
	{
		
		PlayerPrefs.SetInt ("RewardAd_Bullet", 1);
		PlayerPrefs.SetInt("RewardAdCallDB",1);
	}



}
