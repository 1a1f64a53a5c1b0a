/*
 * When the win screen is shown, it hides the leaderboard's thank-you text and shows the final
 * round score, and does nothing if no leaderboard manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSWinScreenManager : MonoBehaviour {
    
    public Text mScoreTxt;
    void OnEnable() {
        if (!SSLeaderBoardManager.leaderBoardManager) {
            return;
        }

        SSLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive(false);
        if (SSGameScript.mGameScript != null) {
            mScoreTxt.text = "Your AWESOME Score : " + SSGameScript.mGameScript.mScore;
        }        
    }
}
