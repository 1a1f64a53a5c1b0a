/*
 * Shows the final score, cut to a whole number, once MWScoreManager has computed it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MWWinScreenScript : MonoBehaviour {

	public Text scoreText;
	
	public static MWWinScreenScript winObject;
	
	void Awake()
	{
		winObject = this;
	}
	
	public void winScore(){
		// Nothing is shown when no leaderboard manager is present.
		if(!MWLeaderBoardManager.leaderBoardManager) return;
		MWLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive(false);
		scoreText.text = "Your AWESOME SCORE is "+ (int)MWScoreManager.scoreManager.awesomeScore;

		
	}
	



}
