/*
 * Works out the final score when its panel is enabled, shows it, and hides the leaderboard's
 * thank-you text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MCWinScoreManager : MonoBehaviour {

	public Text mScoreText;
	public static int mScore = 0;
	void OnEnable () {
		if (MCLeaderBoardManager.leaderBoardManager != null) {

			MCLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive(false);

		}

		if (MCGridManager.mGridInstance != null) {
			// Integer division rewards leftover time: 200 seconds and 2 hints left give 8000 / 200
			// + 200 = 240.
			mScore = 8000 / MCGridManager.mGridInstance.mTime + 100 * MCGridManager.mGridInstance.mHintsLeft;
			mScoreText.text = "Your Score : " + mScore;
		}
	}
}
