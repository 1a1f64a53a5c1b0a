/*
 * Switches which of seven UI panels is active: Start and each public handler activate exactly one
 * panel and deactivate the other six. Handlers that enter or leave gameplay also drive the grid
 * manager singleton, play calling OnGameStart, resume restarting the repeating "timerTick" invoke,
 * and pause, back, win and gameoverPanel cancelling it.
 */
using UnityEngine;

public class MCButtonManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, not Awake, so other scripts reading it before this object's Start runs
	/// get null.
	/// </summary>
	public static MCButtonManager mBtnManager;
	public GameObject gameScene;
	public GameObject gameMainMenu;
	public GameObject gameOver;
	public GameObject gameWin;
	public GameObject gameHowToPlay;
	public GameObject gamePause;
	public GameObject gameLeaderboard;

	// Use this for initialization
	void Start () {
		
		mBtnManager = this;

		gameScene.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void play(){
		gameScene.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);

		// Only play calls OnGameStart; resume reuses the running game and just restarts the timer.
		MCGridManager.mGridInstance.OnGameStart ();
	}
	public void home(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void pause(){
		// Cancelling the repeating invoke on the grid object stops the timer while the pause panel
		// shows.
		MCGridManager.mGridInstance.CancelInvoke ("timerTick");
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (true);
		gameLeaderboard.SetActive (false);
	}
	public void back(){
		// Unlike home, back also cancels the timer, so leaving a running game stops its ticks.
		MCGridManager.mGridInstance.CancelInvoke ("timerTick");
		gameScene.SetActive (false);
		gameMainMenu.SetActive (true);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void howtoplay(){
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (true);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void resume(){
		gameScene.SetActive (true);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);

		// Zero delay and one second period: one tick fires at once, then one every second, relying
		// on an earlier cancel.
		MCGridManager.mGridInstance.InvokeRepeating ("timerTick", 0f, 1f);
	}
	public void win(){
		MCGridManager.mGridInstance.CancelInvoke ("timerTick");
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (false);
		gameWin.SetActive (true);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void gameoverPanel(){
		MCGridManager.mGridInstance.CancelInvoke ("timerTick");
		gameScene.SetActive (false);
		gameMainMenu.SetActive (false);
		gameOver.SetActive (true);
		gameWin.SetActive (false);
		gameHowToPlay.SetActive (false);
		gamePause.SetActive (false);
		gameLeaderboard.SetActive (false);
	}
	public void ShowLeaderBoard(){
		// Opens an external page; the gameLeaderboard panel stays inactive.
		Application.OpenURL("http://m.gamehub.example/hall-of-fame");
	}
	public void exitButtonClicked(){
		// Loading another scene by name discards this scene, including every panel here.
		Application.LoadLevel ("CalroriaMainApp"); 
	}
}
