using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds no behaviour; ShowRewardedAd1 has an empty body and returns immediately.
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
        


    }
}
