/*
 * Shows one menu panel at a time. Each panel method activates its own panel and hides the other
 * three. Other buttons load scenes or open the leaderboard page in a browser. Start picks the
 * first panel from a static game-over flag that other scripts set before changing scenes.
 */
using UnityEngine;

public class ASFButtonManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the current instance, so other scripts can reach it statically.
	/// </summary>
	public static ASFButtonManager buttonManager;

	public GameObject mMainMenu;
	public GameObject mHowToPlay;

	public GameObject mWhosWinning;

	public GameObject mGameOver;

	/// <summary>
	/// Static, so it keeps its value across scene loads. The image and timer scripts set it before
	/// loading a scene, and that makes Start open the game-over panel instead of the main menu.
	/// </summary>
	public static bool isGameOver = false;
	// Use this for initialization

	void Awake () {

		buttonManager = this;
	
	}

	void Start() {

		if(isGameOver){
			// Cleared before use so the next normal load of the scene shows the main menu again.
			isGameOver = false;
			gameOverClicked();
		}else{
			Home();
		}	

	}

	public void Reset(){

		// Reloads the scene.
		Application.LoadLevel("Awesomify");

	}

	public void Home(){

		mMainMenu.SetActive(true);
		mHowToPlay.SetActive(false);
		mWhosWinning.SetActive(false);
		mGameOver.SetActive(false);
		
	}

	public void HowToPlay(){
		
		mMainMenu.SetActive(false);
		mHowToPlay.SetActive(true);
		mWhosWinning.SetActive(false);
		mGameOver.SetActive(false);
		
	}

	public void gameOverClicked(){

		mMainMenu.SetActive(false);
		mHowToPlay.SetActive(false);
		mWhosWinning.SetActive(false);
		mGameOver.SetActive(true);

	}

	public void ShowLeaderBoard(){

		Application.OpenURL("http://m.scores.example/hall-of-awesomeness");

	}

    public void Exit()
    {
        Application.LoadLevel("CalroriaMainApp");

    }

}
