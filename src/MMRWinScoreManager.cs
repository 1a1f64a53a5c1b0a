/*
 * When enabled, hides the leaderboard's thank-you text and shows the final score. If no
 * leaderboard manager exists, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MMRWinScoreManager : MonoBehaviour {
	public Text mScoreTxt;

	void OnEnable(){
		if(!MMRLeaderBoardManager.leaderBoardManager){
			return;
		}else{
			MMRLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive (false);
			if(MMRPlayerManager.mPlayerManager != null){
				mScoreTxt.text ="Your Awesome Score : "+  MMRPlayerManager.mPlayerManager.mScore;
			}
		}
	}

}
