/*
 * On enable, computes the final score as the active Calroria images plus the pirate bonus, times
 * 100, and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPScoreManager : MonoBehaviour {

	#region public data
	public static int mScore = 0;
	public Text mScoreText;
	#endregion

	#region Game Events

	void OnEnable() {

		// Returns early when no leaderboard manager exists yet; Unity's object check also treats a
		// destroyed one as missing.
		if (!MPLeaderBoardManager.mpleaderBoardManager) {
			return;
		}

		MPLeaderBoardManager.mpleaderBoardManager.ThankYouText.gameObject.SetActive (false);

		// Resets to 0 first so that each enable recounts instead of adding to the last count.
		mScore = 0;
		for (int i = 0; i <= MPGameScript.mGameScript.mCalroriaArr.Length - 1; i++) {

			if (MPGameScript.mGameScript.mCalroriaArr [i].gameObject.activeSelf) {
				mScore++;
			}
		}

		mScoreText.text = "Your Awesome Score : " + (mScore + MPGameScript.mGameScript.getmAddScore()) * 100;
	}
	#endregion
}
