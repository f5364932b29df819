using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// The coin panel's video button: ShowRewardedAd1 plays a rewarded video and, when it finishes, sets
/// ScoreManager.watchAdy so the panel adds 200 coins once.
/// </summary>
public class RewardedVideo : MonoBehaviour
{



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void ShowRewardedAd1()
    {
        Advertisement.Show("rewardedVideo", result =>
        {
            if (result == ShowResult.Finished)
            {
                ScoreManager.watchAdy = 1;
            }
        });
    }
}
