/*
 * Shows a cross-promotion panel on Start when the stored counter reaches five and no-ads wasn't
 * bought; both buttons hide it.
 */
using UnityEngine;

public class HomeBtnClickAd : MonoBehaviour {
	public GameObject CrossPromoAdPanel;
	public static bool AdinitBool;
	// Use this for initialization
	void Start () {
		// The static flag survives scene reloads, so the counter resets only once per app run.
		if (AdinitBool == false) {
			PlayerPrefs.SetInt ("HomeBtnCrossAd", 0);
			AdinitBool = true;
		}
		if (PlayerPrefs.GetInt ("NoAdsPurchase") == 0) {
			if (AdinitBool) {
				if (PlayerPrefs.GetInt ("HomeBtnCrossAd") >= 5) {
					CrossPromoAdPanel.SetActive (true);
					PlayerPrefs.SetInt ("HomeBtnCrossAd", 0);
				}
			}
		}
	}

	public void Crosspromo_Btn_Click () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.crosspromo.game");
		CrossPromoAdPanel.SetActive (false);
	}

	public void Cancel_Btn_Click () {
		CrossPromoAdPanel.SetActive (false);
	}
}
