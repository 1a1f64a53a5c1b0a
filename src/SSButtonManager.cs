/*
 * Switches between the screens of an SSGameScript game: each public method turns on one panel and
 * turns the others off. back, pause and gameOverClicked also stop SSGameScript's repeating
 * timerTick and mOpponentTimeDecrease calls, and resume starts them again. GameStart resets the
 * game's counters and fields before calling OnGameStart. contextSet and NextBtn step through two
 * intro slides before the play button appears.
 */
using UnityEngine;


public class SSButtonManager : MonoBehaviour 
{
	public GameObject gamePanel;
	public GameObject PausePanel;
	public GameObject gameMainMenu;
	public GameObject gameOver;
	public GameObject gameWin;
	public GameObject gameHowToPlay;
	public GameObject contextSetter;
	public GameObject gameLeaderboard;
	
	public GameObject mSlideOne;
	public GameObject mSlideTwo;
	public GameObject mPlayBtn;
	public GameObject mNextBtn;
	
	/// <summary>
	/// Assigned in Start rather than Awake, so it is null for any script that reads it earlier.
	/// </summary>
	public static SSButtonManager btnManager;
	
	
	
	void Start () 
	{
		// The screen opens on the main menu with every other panel hidden.
		btnManager = this;
		
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
		
		
	}

	public void back()
	{
		// Stops the repeating calls before leaving, so the timers do not keep running behind the
		// menu.
		SSGameScript.mGameScript.CancelInvoke ("timerTick");
		SSGameScript.mGameScript.CancelInvoke ("mOpponentTimeDecrease");
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	
	public void pause()
	{
		SSGameScript.mGameScript.CancelInvoke ("timerTick");
		SSGameScript.mGameScript.CancelInvoke ("mOpponentTimeDecrease");
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(true);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	
	/// <summary>
	/// Shows the same panels as back but leaves the repeating calls on SSGameScript as they are.
	/// </summary>
	public void home()
	{
		
		
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(true);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	
	public void resume()
	{
		
		gamePanel.SetActive(true);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		// timerTick restarts after one second and mOpponentTimeDecrease after half a second, and
		// then each repeats every second.
		SSGameScript.mGameScript.InvokeRepeating ("timerTick", 1, 1);
		SSGameScript.mGameScript.InvokeRepeating ("mOpponentTimeDecrease", 0.5f, 1);
		gameLeaderboard.SetActive(false);
		// Fires the think trigger on mThinking on every resume.
		SSGameScript.mGameScript.mThinking.SetTrigger ("think");
	}
	
	public void howtoplay()
	{
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(true);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
		
	}
	
	public void gameOverClicked()
	{
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(true);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		SSGameScript.mGameScript.CancelInvoke ("timerTick");
		SSGameScript.mGameScript.CancelInvoke ("mOpponentTimeDecrease");
		gameLeaderboard.SetActive(false);
	}
	public void win()
	{
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(true);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
	}
	

	
	public void GameStart()
	{
		// These counters are reset before OnGameStart below, so it starts from 120, 20, three
		// lives and empty text.
		SSGameScript.mGameScript.mCounterTime = 120;
		SSGameScript.mGameScript.mOpponentTime = 20;
		SSGameScript.mGameScript.mScore = 0;
		SSGameScript.mGameScript.mLife = 3;
		SSGameScript.mGameScript.mAnswer = 0;
		SSGameScript.mGameScript.mText = string.Empty;
		SSGameScript.mGameScript.mHint = string.Empty;
		SSGameScript.mGameScript.mScoreText.text = string.Empty;
		SSGameScript.mGameScript.mInputField.text = string.Empty;
		// Clears mvalues so that nothing carries over from the last round.
		SSGameScript.mGameScript.mvalues.Clear ();
		
		
		gamePanel.SetActive(true);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		SSGameScript.mGameScript.OnGameStart();
		contextSetter.SetActive(false);
		gameLeaderboard.SetActive(false);
		
	}
	public void contextSet()
	{
		gamePanel.SetActive(false);
		gameMainMenu.SetActive(false);
		gameOver.SetActive(false);
		gameWin.SetActive(false);
		gameHowToPlay.SetActive(false);
		PausePanel.SetActive(false);
		contextSetter.SetActive(true);
		// Always starts on slide one with Next shown and Play hidden; NextBtn flips both.
		mSlideOne.SetActive(true);
		mSlideTwo.SetActive(false);
		mPlayBtn.SetActive(false);
		mNextBtn.SetActive(true);
		gameLeaderboard.SetActive(false);
	}
	
	public void NextBtn()
	{
		mSlideOne.SetActive(false);
		mSlideTwo.SetActive(true);
		mPlayBtn.SetActive(true);
		mNextBtn.SetActive(false);
	}
	
	
	public void ShowLeaderBoard()
	{
		// Opens the leaderboard in the browser instead of in the gameLeaderboard panel.
		Application.OpenURL("http://m.gamesite.example/hall-of-awesomeness");
	}
	
	public void ExitBtn()
	{
		// Leaves this game by loading the CalroriaMainApp scene.
		Application.LoadLevel("CalroriaMainApp");
	}
	
}
