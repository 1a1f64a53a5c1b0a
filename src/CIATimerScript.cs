/*
 * Runs a 40-second countdown that ends the game, shows a pop-up near the end, and resumes without
 * resetting after a pause.
 */
using UnityEngine;

public class CIATimerScript : MonoBehaviour {
	public static CIATimerScript timerScript = null;
	public int time;
	public UnityEngine.UI.Text timeText;
	public static bool wasPaused = false;
	static int pausedTime;
	public GameObject gameScreen;
	public GameObject pauseScreen;

	public GameObject mSonnyPopUpImage;

	void Awake(){
		timerScript = this;
	}
	
	public void OnGameStart(){
		// Cancelling first keeps a restart from stacking two repeating ticks.
		CancelInvoke ("timeDecrease");
		timer ();
	}

	public void timer(){
		if (!wasPaused) {
			time = 40;
			mSonnyPopUpImage.SetActive(false);
			InvokeRepeating ("timeDecrease", 0.5f, 1f);
		} else if (wasPaused) {
			pauseScreen.SetActive(false);
			gameScreen.SetActive (true);
			wasPaused =false;
			InvokeRepeating ("timeDecrease", 0.5f, 1f);
		}
	}
	
	public void timeDecrease(){
		// The text is written before decrementing, so the first tick shows 40. The pop-up appears
		// when 9 remain and hides at 7.
		timeText.text = "TIME LEFT: " + time;
		time--;
		if (time <= 0) {
			CancelInvoke ("timeDecrease");
			CIAButtonManager.mBtnManager.GameOver();
		} else if (time == 9) {
			mSonnyPopUpImage.SetActive(true);
		} else if (time == 7){
			mSonnyPopUpImage.SetActive(false);
		}
	}
}
