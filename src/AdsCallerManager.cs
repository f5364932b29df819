using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad caller: lives in the first scene and is kept across scenes. It shows and hides the
/// banner; "NoAdsPurchase" = 1 stops the banner.
/// </summary>
public class AdsCallerManager : MonoBehaviour
{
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
}
