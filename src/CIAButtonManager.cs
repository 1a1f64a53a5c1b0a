/*
 * Switches the game between its full-screen panels and resets or stops the shared game state that
 * goes with each switch. Every screen method except nextButton, ShowLeaderBoard and
 * exitButtonClicked sets all eight panel objects, so exactly one of them stays active afterwards.
 * The methods also reach into other scripts through their static instances: they cancel or restart
 * the timer's repeating "timeDecrease" call, zero the drawing fill values and reset the figure
 * count. The context setter is a two-slide sequence: ContextSet shows slide one with its Next
 * button, and nextButton swaps in slide two with the Play button.
 */
using UnityEngine;

public class CIAButtonManager : MonoBehaviour {

	/// <summary>
	/// Static instance assigned in Awake so buttons and other scripts can reach the screen methods;
	/// a second instance's Awake would replace it.
	/// </summary>
	public static CIAButtonManager mBtnManager;
	public GameObject gameMainMenu;
	public GameObject gameOver;
	public GameObject gameWin;
	public GameObject gameHowToPlay;
	public GameObject gameScene;
	public GameObject gamePause;
	public GameObject whosWinning;
	public GameObject contextSetter;

	public GameObject mSlideOne;
	public GameObject mSlidetwo;
	public GameObject mPlaybutton;
	public GameObject mNextbutton;

	void Awake(){
		mBtnManager = this;	
	}

	/// <summary>
	/// Only the main menu is left active when the scene loads.
	/// </summary>
	void Start () {
		gameScene.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}

	/// <summary>
	/// Resumes play after a pause by clearing wasPaused and showing the game scene again. Unlike
	/// OnGameStart, it does not zero the figure count or fill and does not call the timer's
	/// OnGameStart.
	/// </summary>
	public void Reset(){
		CIATimerScript.wasPaused = false;
		gameScene.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}
	
	public void Home(){
		// Zeroing lastFillAmount here means the next round starts from an empty fill, and
		// CancelInvoke stops the countdown while the menu is shown.
		CIADrawImage.drawImage.lastFillAmount = 0;
		CIATimerScript.timerScript.CancelInvoke ("timeDecrease");
		gameScene.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}
	
	public void HowToPlay(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (true);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}
	
	/// <summary>
	/// Unlike Home, Win and PauseGame, this method does not cancel "timeDecrease" itself.
	/// </summary>
	public void GameOver(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (true);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}

	public void Win(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (true);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		// Stopping the countdown keeps the timer from changing after the round is won.
		CIATimerScript.timerScript.CancelInvoke ("timeDecrease");
		contextSetter.SetActive (false);
	}

	public void OnGameStart(){
		// All counters and locks are reset before GameStart and the timer's OnGameStart are called
		// at the end, so both start from a zero figure count and an empty fill.
		CIACreateCentreImage.createCentreImage.figuresDrawn = 0;
		CIADrawImage.drawImage.imageLock = false;		
		CIADrawImage.drawImage.isSceneInteractable = false;
		// Logs the previous round's fill value before it is zeroed two lines below.
		Debug.Log ("lastFilled: " + CIADrawImage.drawImage.lastFillAmount);

		CIADrawImage.drawImage.calroriaMilk.fillAmount = 0;
		CIADrawImage.drawImage.lastFillAmount = 0;
		gameScene.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);

		CIACreateCentreImage.createCentreImage.GameStart ();
		CIATimerScript.timerScript.OnGameStart (); 
		CIACalculateScore.calculateScore.infoText.enabled = false;
	}

	public void PauseGame(){
		// The countdown is cancelled and wasPaused is set; Reset later clears wasPaused when play
		// resumes.
		CIATimerScript.timerScript.CancelInvoke ("timeDecrease");
		CIATimerScript.wasPaused = true;
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (true);
		whosWinning.SetActive (false);
		contextSetter.SetActive (false);
	}

	/// <summary>
	/// Opens the leaderboard page outside the game through Application.OpenURL.
	/// </summary>
	public void ShowLeaderBoard(){
		Application.OpenURL("http://m.leaderboard.example/hall-of-fame");
	}

	// Show Context Setter for Game

	public void ContextSet(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		whosWinning.SetActive (false);
		contextSetter.SetActive (true);

		// The sequence always starts at slide one, with only Next available, so Play cannot be
		// pressed before slide two is seen.
		mSlideOne.SetActive(true);
		mSlidetwo.SetActive(false);
		mPlaybutton.SetActive(false);
		mNextbutton.SetActive(true);

	}

	public void nextButton(){
		mSlideOne.SetActive(false);
		mSlidetwo.SetActive(true);
		mPlaybutton.SetActive(true);
		mNextbutton.SetActive(false);
	}

	/// <summary>
	/// Application.LoadLevel replaces the whole current scene with the named scene.
	/// </summary>
	public void exitButtonClicked () {
		Application.LoadLevel ("CalroriaMainApp");
	}
}
