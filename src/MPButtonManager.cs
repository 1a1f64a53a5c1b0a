/*
 * Switches between the pirate game's screens (menu, play, pause, win, game over, how-to-play, a
 * two-slide intro and the leaderboard) by activating one panel and deactivating the rest.
 * startGame resets the shared state in MPGameScript, both ships and the obstacles. The menu, win
 * and game-over paths stop MPGameScript's repeating timer and pirate spawns, then destroy the
 * spawned pirates. Most of these methods also set MPGameScript's isGamePaused, which is the flag
 * the ship's Update checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class MPButtonManager : MonoBehaviour {

		public static MPButtonManager mbuttonManager;			//*************object of the same script*************//

	public GameObject mPauseScreen;//***************Screen of the Pause Scene********************//

		public GameObject mWinScreen;//***************Screen of the Won Scene********************//


		public GameObject mGameOverScreen;//***************Screen of the Lose Scene********************//


		public GameObject mHowToPlay;//***************Screen of the How To Play Scene********************//

		public GameObject mMainMenu;//***************Screen of the Main Menu********************//


		public GameObject mGameScreen;//***************Screen of the Game Play Scene********************//

		public GameObject mContextSetter;

		public GameObject gameLeaderboard;

		public GameObject mSlideOneText;

		public GameObject mSlideTwoText;

		public GameObject mNextButton;

		public GameObject mPlayButton;

		private Vector2 mPlayerPos;

		private Vector2 mPiratePos;




	void Start()
	{
		// Assigned in Start, so this static is only available after this object's Start has run.
		// mainMenuScreen then uses MPGameScript.mGameScript, so that reference must already be
		// set.
		mbuttonManager = this;
		mainMenuScreen();
	}
	/* ----------------------------------------------------
	 * Start Game----------------------------------------------
	 * This function runs once whole game resets or starts
	 */

    public void startGame()
	{
		//*******Turn Of/Active all screens that is default/off at the start of the screens*****//
		mPauseScreen.SetActive (false);
		mWinScreen.SetActive (false);
		mGameOverScreen.SetActive (false);
		    mHowToPlay.SetActive (false);
		mMainMenu.SetActive (false);
		mGameScreen.SetActive (true);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive(false);
		
		//*************Make Time left as default**********//
		MPGameScript.mGameScript.setTimeLeft (240);
		
		//*************reset your ship position********//
		AwiShipmanager.mAwiManager.transform.localPosition=new Vector3(203,0,0);
		// The pirate ship starts at the mirror of the player ship's x position, and lower on y.
		PirateShipManager.mpirateShipmanager.transform.localPosition=new Vector3 (-203, -231, 0);
		MPPirateGameOver.mPirateGameOver.gameObject.SetActive (false);
		// isGamePaused and isGameOver are only cleared after this call, and AwiShipmanager.Update
		// stays idle until both are false.
		MPGameScript.mGameScript.onGameStart ();
		MPGameScript.mGameScript.isGamePaused=false;
		
		//***********Enable all calroria********************//
				
				for(int i = MPGameScript.mGameScript.mCalroriaArr.Length-1;i>=0;i--)
				{
						// Re-enables every entry in mCalroriaArr, including any that were
						// deactivated during the previous run.
						MPGameScript.mGameScript.mCalroriaArr[i].gameObject.SetActive(true);
				}
		
		MPGameScript.mGameScript.isGameOver = false;
				
		//***********active the character screen******//
		PirateShipManager.mpirateShipmanager.gameObject.SetActive (true);
		
		//*************Active the boost button ************//
		MPGameScript.mGameScript.mBoostbutton.SetActive (true);
		
		//*********************Get the reset position for all the obstacles**************//
				 MPObstclesManager.mObstclesManager.resetPosition();
		
		MPGameScript.mGameScript.mPirateParent.SetActive (true);
	

				MPGameScript.mGameScript.mScoreOnScreen.gameObject.SetActive(false);

				// The score counter starts at zero for each run.
				MPGameScript.mGameScript.setmAddScore(0);

	}

	
	public void pauseClicked()
	{
			// Pause is ignored once the game is over, so the game-over screen stays up.
			if(MPGameScript.mGameScript.isGameOver)
			{
				return;
			}
		MPGameScript.mGameScript.isGamePaused = true;
		
		mPauseScreen.SetActive(true);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameScreen.SetActive(false);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);
	}
	
	public void resumeClicked()
	{
		// Clearing the flag lets the ship's Update run again.
		MPGameScript.mGameScript.isGamePaused = false;

		//*********Turn Of all screens****//
		
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameScreen.SetActive(true);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);
	}
	
	public void mainMenuScreen()
	{
		//*********Turn Of all screens except main menu********//
		
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(true);
		mGameScreen.SetActive(false);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);

		//*********cancel repeating all the pirate ships*********//
		
		MPGameScript.mGameScript.CancelInvoke ("timerTick");
		// Stops the repeating timer and pirate spawning on MPGameScript, then destroys every
		// spawned pirate under mPirateParent so none are left when a new game starts.
		MPGameScript.mGameScript.CancelInvoke ("Instantiatepirates");
		foreach(Transform child in MPGameScript.mGameScript.mPirateParent.transform)
		{
			Destroy(child.gameObject);
		}
		

	}
	
	public void winScreen()
	{
		// Pausing stops the ship's Update, and the same timer, spawn and pirate cleanup as in
		// mainMenuScreen follows.
		MPGameScript.mGameScript.isGamePaused = true;

		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(true);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameScreen.SetActive(false);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);
		//******cancel repeating all the pirate shipss******//
		MPGameScript.mGameScript.CancelInvoke ("timerTick");
		MPGameScript.mGameScript.CancelInvoke ("Instantiatepirates");
		foreach(Transform child in MPGameScript.mGameScript.mPirateParent.transform)
		{
			Destroy(child.gameObject);
		}
		

	}
	
	public void gameOverScreen()
	{
		// Same pause and cleanup steps as winScreen, but shows the game-over panel instead.
		MPGameScript.mGameScript.isGamePaused = true;

		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(true);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameScreen.SetActive(false);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);
		//********cancel repeating all the pirate ships********//
		MPGameScript.mGameScript.CancelInvoke ("timerTick");
		MPGameScript.mGameScript.CancelInvoke ("Instantiatepirates");
		foreach(Transform child in MPGameScript.mGameScript.mPirateParent.transform)
		{
			Destroy(child.gameObject);
		}
		
	}
	
	public void howtoplayScreen()
	{
		// Opening the instructions pauses play; resumeClicked or startGame clears the pause again.
		MPGameScript.mGameScript.isGamePaused = true;

		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(true);
		mMainMenu.SetActive(false);
		mGameScreen.SetActive(false);
		gameLeaderboard.SetActive (false);
		mContextSetter.SetActive (false);

	}

	public void contextSetterScreen()
	{
			// The intro always opens on slide one with Next showing; nextButtonClicked switches to
			// slide two and shows Play.
			MPGameScript.mGameScript.isGamePaused = true;
		mContextSetter.SetActive (true);
		mSlideOneText.SetActive (true);
		mSlideTwoText.SetActive (false);
		mNextButton.SetActive (true);
		mPlayButton.SetActive (false);
		mPauseScreen.SetActive (false);
		mWinScreen.SetActive (false);
		mGameOverScreen.SetActive (false);
		mHowToPlay.SetActive (false);
		mMainMenu.SetActive (false);
		mGameScreen.SetActive (false);
		gameLeaderboard.SetActive (false);
	}

	public void nextButtonClicked()
	{
		mSlideOneText.SetActive (false);
		mSlideTwoText.SetActive (true);
		mNextButton.SetActive (false);
		mPlayButton.SetActive (true);
	}

	public void ShowLeaderBoard()
	{
			// Runs JavaScript in the hosting web page to open the hall-of-awesomeness page in a
			// new browser window.
			Application.ExternalEval("window.open('http://www.campaign.example/hall-of-awesomeness','Window title')");
	}

	public void exitBtn()
	{
			// Leaves this game by loading the main app scene.
			Application.LoadLevel("CalroriaMainApp");
	}
}
