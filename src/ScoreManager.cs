/*
 * Shows the stored UserScore in mainText. When the static watchAdy flag is 1, Update adds 200 once
 * (e.g. 300 becomes 500), saves and shows the new score, and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

    public Text mainText;

    public static int watchAdy, scoreUpdate = 0;

    int cash;

	// Use this for initialization
	void Start () {

        scoreUpdate = 0;
        // Start clears both static flags, so a flag left over from an earlier scene cannot pay out
        // again.
        watchAdy = 0;



        mainText.text = PlayerPrefs.GetInt("UserScore").ToString();
	}
	
	// Update is called once per frame
	void Update () {
		if(watchAdy == 1)
        {
            cash = PlayerPrefs.GetInt("UserScore");
            cash = cash + 200;
            PlayerPrefs.SetInt("UserScore", cash);
            mainText.text = PlayerPrefs.GetInt("UserScore").ToString();

            watchAdy = 0;
        }
	}
}
