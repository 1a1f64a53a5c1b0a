/*
 * Acts as the screen state machine for the runner. Each public method turns on one panel, turns
 * the others off and sets mGamePaused, which the player and floors check every frame. Start opens
 * the main menu and records where the player and floors start. startGame puts them back there and
 * resets score, health, speed and jump state, so a new run always begins from the same layout.
 */
using UnityEngine;
	

public class MMRbtnManager : MonoBehaviour {
	public static MMRbtnManager mbtn;

	public GameObject mPauseScreen;
	public GameObject mWinScreen;
	public GameObject mGameOverScreen;
	public GameObject mHowToPlay;
	public GameObject mMainMenu;
	public GameObject mGameLayer1;
	public GameObject mContextSetter;	
	public GameObject mLeaderboard;

	public GameObject mSlidetextOne;
	public GameObject mSlideTextTwo;
	public GameObject mPlayButton;
	public GameObject mNextButton;

	[HideInInspector]
	public Vector3 mOgRectCamera;
	[HideInInspector]
	public Vector3 mOgRectPlayer;
	[HideInInspector]
	public Vector3 mOgRectFloorOne;
	[HideInInspector]
	public Vector3 mOgRectFloorTwo;
	[HideInInspector]
	public Vector3 mPopUpReset;

	/// <summary>
	/// Starts as true so nothing scrolls or drains health until startGame runs.
	/// </summary>
	public bool mGamePaused = true;

	void Awake(){
		mbtn = this;
	}
	/// <summary>
	/// The other singletons are set in their Awake methods, which run before any Start, so their
	/// positions can be read here.
	/// </summary>
	void Start(){
		mainMenuScreen();
		mOgRectCamera = new Vector3(-5.8f,0f,0f);
		mOgRectPlayer = MMRPlayerManager.mPlayerManager.transform.localPosition;
		mOgRectFloorOne = MMRFloorOneManager.mFloorOneManager.transform.localPosition;
		mOgRectFloorTwo = MMRFloorTwoManager.mFloorTwoManager.transform.localPosition;
	}


	public void startGame(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameLayer1.SetActive(true);
		mContextSetter.SetActive(false);
		mLeaderboard.SetActive(false);
		mGamePaused = false;

		// Positions are restored before the floors reset, so both floors rebuild their pickups at
		// their starting places.
		Camera.main.transform.position = mOgRectCamera;
		MMRPlayerManager.mPlayerManager.transform.localPosition = mOgRectPlayer;
		MMRFloorOneManager.mFloorOneManager.transform.localPosition = mOgRectFloorOne;
		MMRFloorTwoManager.mFloorTwoManager.transform.localPosition = mOgRectFloorTwo;
		MMRFloorOneManager.mFloorOneManager.resetGameElements();
		MMRFloorTwoManager.mFloorTwoManager.resetGameElements();
		// This comes after floor one's reset, which hides the opponent, so the opponent is visible
		// at the start of a run.
		MMRFloorOneManager.mFloorOneManager.mOpponent.SetActive(true);

		MMRPlayerManager.mPlayerManager.mHealthImage.fillAmount =1;
		MMRPlayerManager.mPlayerManager.mScore = 0;
		MMRPlayerManager.mPlayerManager.mScoreText.text = string.Empty;
		MMRPlayerManager.mPlayerManager.mPopup.gameObject.SetActive(false);
		MMRPlayerManager.mPlayerManager.resetSpeed();
		MMRPlayerManager.mPlayerManager.isJumpOn =false;
		// A run that ended in the middle of a fall leaves mJumpSpeed negative, so it is set back
		// to the rising value here.
		MMRPlayerManager.mPlayerManager.mJumpSpeed = 0.3f;
		MMRPlayerManager.mPlayerManager.GetComponent<Animator>().runtimeAnimatorController= MMRPlayerManager.mPlayerManager.runAnim;
	}

	/// <summary>
	/// Pausing also hides the game layer; resumeClicked shows it again and hides any score popup
	/// that was left open.
	/// </summary>
	public void pauseClicked(){
		mGamePaused = true;
		mPauseScreen.SetActive(true);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mGameLayer1.SetActive(false);
		mContextSetter.SetActive(false);
		mLeaderboard.SetActive(false);
	}
	public void resumeClicked(){
		mGamePaused = false;
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mContextSetter.SetActive(false);
		mGameLayer1.SetActive(true);
		mLeaderboard.SetActive(false);
		MMRPlayerManager.mPlayerManager.mPopup.gameObject.SetActive(false);
	}
	public void mainMenuScreen(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mContextSetter.SetActive(false);
		mMainMenu.SetActive(true);
		mGameLayer1.SetActive(false);
		mLeaderboard.SetActive(false);
	}

	/// <summary>
	/// Unlike the other screens, this one leaves mGamePaused and the leaderboard panel as they are.
	/// </summary>
	public void winScreen(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(true);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mContextSetter.SetActive(false);
		mGameLayer1.SetActive(false);
	}

	public void gameOverScreen(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(true);
		mHowToPlay.SetActive(false);
		mMainMenu.SetActive(false);
		mContextSetter.SetActive(false);
		mGameLayer1.SetActive(false);
		mLeaderboard.SetActive(false);
	}

	public void howtoplayScreen(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(true);
		mMainMenu.SetActive(false);
		mGameLayer1.SetActive(false);
		mContextSetter.SetActive(false);
		mLeaderboard.SetActive(false);
	}
	/// <summary>
	/// Shows the context panel over the how-to-play panel, starting on the first slide with the
	/// Next button.
	/// </summary>
	public void contextsetter(){
		mPauseScreen.SetActive(false);
		mWinScreen.SetActive(false);
		mGameOverScreen.SetActive(false);
		mHowToPlay.SetActive(true);
		mMainMenu.SetActive(false);
		mGameLayer1.SetActive(false);
		mContextSetter.SetActive(true);
		mLeaderboard.SetActive(false);
		mNextButton.SetActive(true);
		mSlidetextOne.SetActive(true);
		mPlayButton.SetActive(false);
		mSlideTextTwo.SetActive(false);
	}

	/// <summary>
	/// Moves to the second slide and swaps the Next button for Play.
	/// </summary>
	public void slideTextNext(){
		mNextButton.SetActive(false);
		mSlidetextOne.SetActive(false);
		mPlayButton.SetActive(true);
		mSlideTextTwo.SetActive(true);
	}

	/// <summary>
	/// Opens the portal's leaderboard page in the browser instead of showing the local panel.
	/// </summary>
	public void leaderboardScreen(){
		Application.OpenURL("http://m.game-portal.example/hall-of-awesomeness");
	}


	public void exitBtm(){
		Application.LoadLevel("CalroriaMainApp");
	}
}
