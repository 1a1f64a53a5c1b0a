/*
 * Switches the maze game's panels, showing one and hiding the others. It also starts and stops the
 * player's repeating mDecrease invocation for pause, resume and game over. Choosing a maze sets
 * MMZMazeManager.mLevel and calls onGameStart before the scene is shown. pause and backtohome do
 * nothing once the player has won.
 */
using UnityEngine;

public class MMZButtonManager : MonoBehaviour {

	public GameObject gameScene;
	public GameObject gameMainMenu;
	public GameObject gameOver;
	public GameObject gameWin;
	public GameObject gameHowToPlay;
	public GameObject gamePause;
	public GameObject gameMazeSelection;
	public GameObject gameLeaderboard;

	public static MMZButtonManager btnManager;
	// Use this for initialization
	void Start () {
		// The singleton is assigned in Start, not Awake, so scripts that run earlier cannot reach
		// it yet.
		btnManager = this;
		gameScene.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameMazeSelection.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	
	public void StartGameClicked(){
		gameMazeSelection.SetActive(true);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}

	/// <summary>
	/// This matches mazeMilk except for the level number, 1 here and 2 there.
	/// </summary>
	public void mazeOne(){
		MMZMazeManager.mLevel = 1;
		MMZPlayerManager.mPlayerManager.onGameStart(); 
		gameScene.SetActive(true);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameMazeSelection.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	public void mazeMilk(){
		MMZMazeManager.mLevel = 2;
		MMZPlayerManager.mPlayerManager.onGameStart(); 
		gameScene.SetActive(true);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameMazeSelection.SetActive(false);
		gameLeaderboard.SetActive(false);
	}

	public void resetGame(){
		gameMazeSelection.SetActive(true);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}

	public void home(){
		gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}

	/// <summary>
	/// Ignored after a win so the win screen can't be replaced by the pause panel.
	/// </summary>
	public void pause(){
		if(MMZPlayerManager.mPlayerManager.mWin)
		return;

		gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(true);
		gameLeaderboard.SetActive(false);
		// Stops the repeating mDecrease call while paused; resume schedules it again.
		MMZPlayerManager.mPlayerManager.CancelInvoke ("mDecrease");
	}
	public void resume(){
		gameMazeSelection.SetActive(false);
		gameScene.SetActive(true);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
		// Restarts mDecrease after 0.5 seconds, then once every second. Each call adds another
		// repeat, so resume should only follow pause.
		MMZPlayerManager.mPlayerManager.InvokeRepeating("mDecrease", 0.5f , 1);
	}

	/// <summary>
	/// Unlike home, this is ignored once the player has won.
	/// </summary>
	public void backtohome(){
		if(MMZPlayerManager.mPlayerManager.mWin)
			return;

				gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}

	public void howtoplay(){
				gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(true);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}



	/// <summary>
	/// Stops the repeating mDecrease call so nothing keeps running on the game-over screen.
	/// </summary>
	public void gameOverClicked(){
		gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(true);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
		MMZPlayerManager.mPlayerManager.CancelInvoke ("mDecrease");

	}

	public void gameWinClicked(){
		gameMazeSelection.SetActive(false);
		gameScene.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(true);
		gameHowToPlay.SetActive(false);
		gamePause.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	/// <summary>
	/// Opens the portal's leaderboard page in the browser; the local leaderboard panel stays
	/// hidden.
	/// </summary>
	public void ShowLeaderBoard()
	{
			Application.OpenURL("http://m.game-portal.example/hall-of-awesomeness");
	}
    public void exitBtm(){
		Application.LoadLevel("CalroriaMainApp");
	}
}
