using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level scene buttons: the intro panel's start, and next level and home on the complete and failed
/// panels. nextStatus (with "LvlActive") tells LevelSelection which level to center on coming back.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static int nextStatus;
	public GameObject IntroPanel;

	/// <summary>
	/// Starts the clock; on levels 15 and 20 it also starts the drone and its drops.
	/// </summary>
	public void StartLevel ()
	{
		IntroPanel.SetActive (false);
		TopManagerGame.timestatus = 1;
		if (PlayerPrefs.GetInt ("Level") == 15) {
			TopManagerGame.level15PanelCloseStatus = 1;
		}
		if (PlayerPrefs.GetInt ("Level") == 20) {
			TopManagerGame.level20PanelCloseStatus = 1;
		}
	}

	public void NextLevel ()
	{
		nextStatus = PlayerPrefs.GetInt ("Level") + 1;
		if (nextStatus > 20) {
			nextStatus = 20;
		}
		PlayerPrefs.SetInt ("LvlActive", nextStatus);
		SceneManager.LoadScene ("LevelSelection");
	}

	/// <summary>
	/// Counts the click for the cross-promotion popup that HomeBtnClickAd opens after five.
	/// </summary>
	public void HomeBtn ()
	{
		PlayerPrefs.SetInt ("HomeBtnCrossAd", PlayerPrefs.GetInt ("HomeBtnCrossAd") + 1);
		SceneManager.LoadScene ("Main");
	}
}
