/*
 * Switches between the screens of a separate drag game. Each public method activates one screen
 * and deactivates the others, and some also reset static scores and timers held by MWDragFigure,
 * MWScoreManager and MWGameScript. Start shows only the main menu. SlideShow and NextSlide step
 * through a three-slide intro, with onSecondSlide recording whether the second slide has been
 * reached. The static btnManager is set in Start, not Awake.
 */
using UnityEngine;

public class MWButtonManager : MonoBehaviour
{
	public GameObject gameScreen;

	public GameObject pauseScreen;
	
	public GameObject gameMainMenu;
	
	public GameObject gameOver;
	
	public GameObject gameHowToPlay;

	public GameObject contextSetter;
	
	public GameObject gameLeaderboard;

    public static MWButtonManager btnManager;

	public GameObject slide1Text;
	public GameObject slide2Text;
	public GameObject slide3Text;
	public GameObject nextButton;
	public GameObject playButton;
	public GameObject milkyWayImage;
	/// <summary>
	/// False after SlideShow and true after the first NextSlide.
	/// </summary>
	bool onSecondSlide = false;


	void Start()
	{
        btnManager = this;
		
		gameScreen.SetActive(false);
		
		gameMainMenu.SetActive(true);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);

		pauseScreen.SetActive(false);

		contextSetter.SetActive (false);

		gameLeaderboard.SetActive (false);
		
	}

	/// <summary>
	/// Resets the score and sets the time to 60 without calling OnstartGame, unlike OnGameStart.
	/// </summary>
	public void Reset()
	{
		MWDragFigure.baseScore = 0;

		MWScoreManager.scoreManager.awesomeScore = 0;

		MWGameScript.gameScript.time = 60;

		gameScreen.SetActive (true);
		
		gameMainMenu.SetActive(false);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);

		pauseScreen.SetActive (false);

		contextSetter.SetActive (false);

		gameLeaderboard.SetActive (false);
	}

	public void Home()
	{
		MWGameScript.wasPaused = false;

		gameScreen.SetActive (false);
		
		gameMainMenu.SetActive(true);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);

		pauseScreen.SetActive (false);

		MWDialoguemanager.mDialogue.mDialogImage.gameObject.SetActive (false);

		contextSetter.SetActive (false);

		gameLeaderboard.SetActive (false);
	}

	public void HowToPlay()
	{

		contextSetter.SetActive (false);

		gameScreen.SetActive (false);

		gameMainMenu.SetActive (false);

		gameOver.SetActive (false);

		gameHowToPlay.SetActive (true);

		pauseScreen.SetActive (false);

		gameLeaderboard.SetActive (false);
	}
	

	public void GameOver()
	{
		contextSetter.SetActive (false);

		gameScreen.SetActive (false);

		gameMainMenu.SetActive (false);

		gameOver.SetActive (true);

		gameHowToPlay.SetActive (false);

		pauseScreen.SetActive (false);

		gameLeaderboard.SetActive (false);
	}

	public void pause()
	{

		contextSetter.SetActive (false);

		gameScreen.SetActive (false);
		
		gameMainMenu.SetActive (false);
		
		gameOver.SetActive (false);
		
		gameHowToPlay.SetActive (false);

		pauseScreen.SetActive (true);

		gameLeaderboard.SetActive (false);

		MWDialoguemanager.mDialogue.mDialogImage.gameObject.SetActive(false);

	}


	public void OnGameStart()
	{

		// The star index is reset and every star child is hidden before the game script's start
		// method runs.
		MWGameScript.gameScript.starIndex = 0;

		for(int i=0;i<MWGameScript.gameScript.TwinklingStar.transform.childCount;i++)
		{
			
			MWGameScript.gameScript.TwinklingStar.transform.GetChild(i).gameObject.SetActive(false);
			
		}

		contextSetter.SetActive (false);

		MWDragFigure.baseScore = 0;

		MWScoreManager.scoreManager.awesomeScore = 0;

		gameScreen.SetActive (true);
		
		gameMainMenu.SetActive(false);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);

		pauseScreen.SetActive (false);

		gameLeaderboard.SetActive (false);

		// Called after the game screen has been activated.
		MWGameScript.gameScript.OnstartGame ();

		MWDialoguemanager.mDialogue.mDialogImage.gameObject.SetActive (false);

	}

	public void resume()
	{

		contextSetter.SetActive (false);

		pauseScreen.SetActive (false);

		gameScreen.SetActive (true);
		
		gameMainMenu.SetActive(false);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);

		gameLeaderboard.SetActive (false);

		MWGameScript.wasPaused = false;

		// Restarts the game script's repeating timeDecrease, first after 0.5 seconds and then
		// every second.
		MWGameScript.gameScript.InvokeRepeating ("timeDecrease", 0.5f, 1f);

	}

	public void SlideShow(){
		onSecondSlide = false;
		contextSetter.SetActive(true);
		pauseScreen.SetActive (false);
		
		gameScreen.SetActive (false);
		
		gameMainMenu.SetActive(false);
		
		gameOver.SetActive(false);
		
		gameHowToPlay.SetActive(false);
		
		gameLeaderboard.SetActive (false);

		slide1Text.SetActive (true);
		slide2Text.SetActive (false);
		slide3Text.SetActive (false);

		nextButton.SetActive (true);
		playButton.SetActive (false);
		milkyWayImage.SetActive (true);

		//Enable childs again
		foreach (Transform child in milkyWayImage.transform)
			child.gameObject.SetActive(true);
	}

	/// <summary>
	/// The first call shows slide 2 and hides the image's children; a later call switches to slide
	/// 3, shows the play button and hides the image.
	/// </summary>
	public void NextSlide(){
		slide1Text.SetActive (false);
		slide2Text.SetActive (true);
		slide3Text.SetActive (false);
		nextButton.SetActive (true);
		playButton.SetActive (false);
		gameLeaderboard.SetActive (false);

		milkyWayImage.SetActive (true);

		foreach (Transform child in milkyWayImage.transform)
			child.gameObject.SetActive(false);


		// The flag is read before it is set below, so this branch runs only from the second call
		// after SlideShow.
		if (onSecondSlide) {
			slide1Text.SetActive (false);
			slide2Text.SetActive (false);
			slide3Text.SetActive (true);
			nextButton.SetActive (false);
			playButton.SetActive (true);
			milkyWayImage.SetActive (false);
		}
	
		onSecondSlide = true;
	}

	public void ShowLeaderBoard()
	{
		// Opens the external leaderboard page rather than an in-game panel.
		Application.OpenURL ("http://m.scores-portal.example/hall-of-awesomeness");
	}

	public void exitBtm()
	{
		Application.LoadLevel ("CalroriaMainApp");
	}


}
