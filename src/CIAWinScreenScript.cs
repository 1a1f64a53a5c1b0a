/*
 * Each time the win screen is enabled, hides the thank-you text and shows the current score, if a
 * score object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class CIAWinScreenScript : MonoBehaviour {
	public Text scoreText;

	void OnEnable () {
		if (CIACalculateScore.calculateScore != null) {
			CIALeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive(false);
			scoreText.text = "AWESOME SCORE : " + CIACalculateScore.calculateScore.score; 
		}
	}
}
