/*
 * Shows the final score whenever the result panel is enabled and hides the thank-you text, doing
 * nothing until the leaderboard manager's instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class MRWinScoreManager : MonoBehaviour {

	public Text mScoreText;

	void OnEnable(){
		if (!MRLeaderBoardManager.leaderBoardManager) {
			return;
		}
		MRLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive (false);
		if (MRGridManager.mGridInstance != null) {
			mScoreText.text = "Your AWESOME Score : "+MRGridManager.mGridInstance.Score;		
		}
	}

}
