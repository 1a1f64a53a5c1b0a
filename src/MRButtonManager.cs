/*
 * Switches the puzzle screens by activating exactly one panel and hiding the rest, and ties pause,
 * resume and game over to MRGridManager's timer. The timer runs as a repeating timerTick invoke on
 * the grid, so pause and game over cancel it and resume restarts it. contextSet and nextButton
 * step through a two-slide intro before the play button appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class MRButtonManager : MonoBehaviour {

	#region public data members
	public GameObject gamePanel, PausePanel, gameMainMenu, gameOver,
						gameLeaderboard, gameHowToPlay, contextSetter;

	public GameObject mplayButton, mslideTextOne, mslideTextTwo, mnextButton;
	public static MRButtonManager btnManager;
	#endregion
	void Start () {
		// In the initial state only the main menu is visible.
		btnManager = this;
		gamePanel.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		PausePanel.SetActive (false);
		contextSetter.SetActive (false);
	}

	public void play() {
		gamePanel.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		PausePanel.SetActive (false);
		MRGridManager.mGridInstance.StartGame ();
		contextSetter.SetActive (false);
	}

	public void home() {
		gamePanel.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		PausePanel.SetActive (false);
		contextSetter.SetActive (false);
	}
		
	public void pause(){
		// The draw handler's isMousePressed is cleared before the panels change, and the grid's
		// timer stays stopped until resume.
		MRDrawHandler.drawHandler.isMousePressed = false;
		MRGridManager.mGridInstance.CancelInvoke ("timerTick");
		PausePanel.SetActive (true);
		gamePanel.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		contextSetter.SetActive (false);
	}

	public void howtoplay(){
		gamePanel.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (true);
		PausePanel.SetActive (false);
		contextSetter.SetActive (false);
	}

	public void resume(){
		MRDrawHandler.drawHandler.isMousePressed = false;
		PausePanel.SetActive (false);
		gamePanel.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		// A delay of 0 fires a tick as soon as play resumes, then one tick every second.
		MRGridManager.mGridInstance.InvokeRepeating("timerTick",0,1);
		contextSetter.SetActive (false);
	}

	public void gameOverScreen() {
		gamePanel.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (true);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		PausePanel.SetActive (false);
		contextSetter.SetActive (false);
		// Stopping the timer here keeps timerTick from running behind the game-over screen.
		MRGridManager.mGridInstance.CancelInvoke ("timerTick");
	}
		
	/// <summary>
	/// Shows the first intro slide with its next button. nextButton then swaps to slide two and
	/// reveals the play button.
	/// </summary>
	public void contextSet() {
		mplayButton.gameObject.SetActive (false);
		mslideTextOne.gameObject.SetActive (true);
		mslideTextTwo.gameObject.SetActive (false);
		mnextButton.gameObject.SetActive (true);

		gamePanel.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameLeaderboard.SetActive (false);
		gameHowToPlay.SetActive (false);
		PausePanel.SetActive (false);
		contextSetter.SetActive (true);
	}

	public void nextButton() {
		mplayButton.gameObject.SetActive (true);
		mslideTextOne.gameObject.SetActive (false);
		mslideTextTwo.gameObject.SetActive (true);
		mnextButton.gameObject.SetActive (false);
	}

	public void ShowLeaderBoard(){
		// Opens the hall-of-fame page in the browser instead of an in-game panel.
		Application.OpenURL ("http://m.leaderboard.example/hall-of-fame");
	}

	public void exitBtm(){
		// Leaves the game by loading the main app scene.
		Application.LoadLevel ("CalroriaMainApp");
	}
}
