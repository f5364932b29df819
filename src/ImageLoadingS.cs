/*
 * Animates a loading screen: the attached Image fills every frame, and a percent label counts up
 * once LoadingAMount is set to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ImageLoadingS : MonoBehaviour {

	public static int i = 0;
	public static float LoadingAMount = 0;
	public Text counting;

	void Start () {

	}

	void Update () {
		// At 0.24 per second the bar fills in about 4.2 seconds.
		GetComponent<Image>().fillAmount += 0.24f * Time.deltaTime;
	}

	void LateUpdate () {

		if (LoadingAMount == 1f) {

			StartCoroutine (LoadingTimeDistance ());
			LoadingAMount = 0f;

		}
	}

	/// <summary>
	/// Shows i% every 0.03 s until i reaches 101, so 0 to 100 takes about 3 s.
	/// </summary>
	IEnumerator LoadingTimeDistance()
	{
		yield return new WaitForSeconds (0.03f);

		if (i != 101) {
			counting.text = "" + i + "%";
			i++;

			StartCoroutine (LoadingTimeDistance ());
		}


	}
}
