/*
 * Runs a timed loading screen, then opens the Main scene. Start resets the shared banner flag and
 * the loading values and starts LoadingOff. After 0.8 s LoadingOff requests a banner if
 * RewardCollecred is 1. After 2.8 s more it sets keepBannerHidden so Update hides the banner every
 * frame, and 0.8 s later it loads Main, about 4.4 s in all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private AdsCallerManager AdCallerScript;
    /// <summary>
    /// Static, so MenuManager.Update keeps hiding the banner after the scene change; Start clears
    /// it each time this scene loads.
    /// </summary>
    public static bool keepBannerHidden = false;
    void Start()
    {
        keepBannerHidden = false;
        AdCallerScript = (AdsCallerManager)FindObjectOfType(typeof(AdsCallerManager));
        // WaitForSeconds runs on scaled time, so a timeScale left at 0 from another scene would
        // stall LoadingOff forever.
        Time.timeScale = 1;

        //GameLoading
        ImageLoadingS.LoadingAMount = 1f;
        ImageLoadingS.i = 0;
        LoadingFillImage.fillAmount = 0;
        StartCoroutine(LoadingOff());
      
    }

    // Update is called once per frame
    void Update()
    {
        if (keepBannerHidden)
        {
            AdCallerScript.HideBanner();
        }
    }

   
    IEnumerator LoadingOff()
    {
        yield return new WaitForSeconds(0.8f);
        
        if (PlayerPrefs.GetInt("RewardCollecred")==1)
        {
                AdCallerScript.RequestBanner();
        }
     
        yield return new WaitForSeconds(2.8f);
        keepBannerHidden = true;
        AdCallerScript.HideBanner();
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadSceneAsync("Main");
    }
    public Image LoadingFillImage;
   
}
