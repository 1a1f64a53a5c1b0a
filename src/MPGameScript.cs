/*
 * Runs one round: it spawns pirates every three seconds, counts down a four-minute clock, turns
 * held direction buttons into Awi ship moves each frame, and ends the round when the pirate ship
 * climbs above the Awi ship. Other scripts reach it through the static mGameScript, which is set
 * in Awake, and they read isGamePaused and isGameOver as shared state. onGameStart must be called
 * to begin the round. Start only caches the Calroria images, whose active count later becomes part
 * of the score.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPGameScript : MonoBehaviour {

	#region public data members

	// game script
	public static MPGameScript mGameScript;

	// bottle
	public GameObject mCalroriaStack;

	// pirate ship
	public GameObject mPiratePrefab;
	public Transform mPirateShip;

	// boost
	public GameObject mBoostbutton;

	// pirate parent
	public GameObject mPirateParent;

	// text
	public UnityEngine.UI.Text mTimeText, mPopUpText;

	// pirate  event
	[HideInInspector] public bool isGamePaused;

	// images, to destroy wrt calroria
	[HideInInspector] public Image[] mCalroriaArr;

	// game over
	[HideInInspector] public bool isGameOver, moveUp, moveLeft, moveRight;

	// animator
	public Animator mPopup;

	// Scoring visual
	public Text mScoreOnScreen;

	#endregion

	#region private data members
	/// <summary>
	/// mTimeLeft is in seconds, so 240 means four minutes. mAddScore collects the 10-point bonuses
	/// that pirates add when they reach the far side.
	/// </summary>
	private int mAddScore, mTimeLeft = 60 * 4;
	private bool mCalroriaFinish;
	#endregion

	#region Game Events

	private void Awake(){
		mGameScript = this;
	}

	private void Start() {
		isGameOver = false;
		mCalroriaArr = mCalroriaStack.GetComponentsInChildren <Image> ();
	}


	public int getTimeLeft() {
		return mTimeLeft;
	}


	public void setTimeLeft(int time) {
		mTimeLeft = time;
	}



	/// <summary>
	/// Resets both ship speeds. It then schedules a pirate spawn every three seconds after a
	/// three-second delay, and a timer tick every second starting at once so the clock shows right
	/// away.
	/// </summary>
	public void onGameStart() {
		PirateShipManager.mpirateShipmanager.resetVariables ();
		AwiShipmanager.mAwiManager.resetVariables ();

		// Activate pirateship
		InvokeRepeating ("Instantiatepirates", 3f, 3f);

		// Activate Timer
		InvokeRepeating ("timerTick", 0, 1);

		mCalroriaFinish = false;
	}

	private void Update() {

		if (isGamePaused || isGameOver || MPObstclesManager.mObstclesManager.getIsWin()) {
			return;
		}

		// Losing happens when the pirate ship's local y passes the Awi ship's. Setting isGameOver
		// stops this check and the movement below from running again.
		if (PirateShipManager.mpirateShipmanager.transform.localPosition.y > AwiShipmanager.mAwiManager.transform.localPosition.y) {

			isGameOver = true;

			destroyAllPirates ();

			PirateShipManager.mpirateShipmanager.PiratesGameOver ();

			MPPirateGameOver.mPirateGameOver.gameObject.SetActive (true);

		}

		// Only one direction applies per frame, in the order up, left, right. Holding up and left
		// together moves only forward.
		if (moveUp && !isGameOver && !MPObstclesManager.mObstclesManager.getIsWin()) {
			AwiShipmanager.mAwiManager.forwadButton ();
		} else if (moveLeft && !isGameOver && !MPObstclesManager.mObstclesManager.getIsWin()) {
			AwiShipmanager.mAwiManager.leftbutton ();
		} else if (moveRight && !isGameOver && !MPObstclesManager.mObstclesManager.getIsWin()) {
			AwiShipmanager.mAwiManager.rightbutton ();
		}
	}


	/// <summary>
	/// Hides the last image that is still active, scanning from the end of the array, so one call
	/// removes exactly one Calroria. On an empty or all-hidden array it does nothing.
	/// </summary>
	public void decreaseCalroria(){

		for (int i = mCalroriaArr.Length - 1; i >= 0; i--) {

			if (mCalroriaArr [i].gameObject.activeSelf) {

				mCalroriaArr [i].gameObject.SetActive (false);

				// Popups are keyed to the index just hidden. Hiding index 1 sets mCalroriaFinish
				// so Boost can no longer spend Calroria, while a pirate hit can still hide index
				// 0.
				if (i == 11) {
					setTrigger ();
					mPopUpText.text = "Only 10 Calroria left!";
				}

				if (i == 6) {
					setTrigger ();
					mPopUpText.text = "Only 5 Calroria left!";
				}

				if (i == 1) {
					mCalroriaFinish = true;
				}

				break;
			}

		}
	}

	/// <summary>
	/// A boost costs one Calroria, sends the pirate ship backwards and speeds up the Awi ship. The
	/// button stays hidden for the three seconds until stopBoost undoes this.
	/// </summary>
	public void Boost(){

		if (mGameScript.isGameOver || MPObstclesManager.mObstclesManager.getIsWin() || mCalroriaFinish) {
			return;
		}

		decreaseCalroria ();
		PirateShipManager.mpirateShipmanager.PirateShipBack ();
		AwiShipmanager.mAwiManager.AwiShipboost ();

		Invoke ("stopBoost", 3);
		mBoostbutton.SetActive (false);
	}

	public void stopBoost() {

		// After a win, the speeds set by the win sequence are kept and the boost button stays
		// hidden.
		if (MPObstclesManager.mObstclesManager.getIsWin ()) {
			return;
		}
		PirateShipManager.mpirateShipmanager.PirateShipForward();
		AwiShipmanager.mAwiManager.AwiShipNormal ();
		mBoostbutton.SetActive (true);
	}

	public void Instantiatepirates() {
		if(!mGameScript.isGamePaused){

			GameObject pirates = Instantiate (mPiratePrefab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			pirates.transform.SetParent (mPirateParent.transform);
			pirates.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);

			// Spawned under mPirateParent so destroyAllPirates can find every pirate, and placed
			// at the pirate ship's local position.
			pirates.transform.localPosition = mPirateShip.localPosition;

		}
	}

	public void timerTick() {

		if (isGamePaused || isGameOver || mTimeLeft < 0) {
			return;
		}

		// The time is shown before the decrement, so the first tick shows 04:00. mTimeLeft / 60 is
		// already integer division; for example, 125 gives 02:05.
		string minutes = Mathf.Floor (mTimeLeft / 60).ToString("00");
		string seconds = Mathf.Floor (mTimeLeft % 60).ToString("00");

		mTimeText.text = "Time Left : " + minutes + ":" + seconds;
		mTimeLeft--;

		// The round is won when the count drops to 4, right after the clock shows 00:05. The Awi
		// ship is moved to x 225 for its win run and the pirates are cleared.
		if (mTimeLeft == 4) {
			MPObstclesManager.mObstclesManager.setIsWin (true);
			AwiShipmanager.mAwiManager.transform.localPosition = new Vector3 (225, AwiShipmanager.mAwiManager.transform.localPosition.y, AwiShipmanager.mAwiManager.transform.localPosition.z);
			AwiShipmanager.mAwiManager.WinSpeed ();
			destroyAllPirates ();
			PirateShipManager.mpirateShipmanager.PiratesWin ();
		}

		if (mTimeLeft == 60) {
			setTrigger ();
			mPopUpText.text = "Time Left 60 Sec";
		}
	}

	/// <summary>
	/// A value of 1 means pressed and any other value means released. Update reads these flags
	/// every frame, so movement lasts as long as the button is held.
	/// </summary>
	public void forwardButtonClicked(int value){
		if (value == 1) {
			moveUp = true;
		} else {
			moveUp = false;
		}
	}

	public void leftButtonClicked(int value){
		if (value == 1) {
			moveLeft = true;
		} else {
			moveLeft = false;
		}
	}

	public void rightButtonClicked(int value){
		if (value == 1) {
			moveRight = true;
		} else {
			moveRight = false;
		}
	}

	private void destroyAllPirates() {
		// Destroy is deferred to the end of the frame, so the children can be iterated while they
		// are being destroyed. The parent is deactivated afterwards.
		foreach (Transform child in mGameScript.mPirateParent.transform) {
			Destroy (child.gameObject);
		}

		mGameScript.mPirateParent.SetActive(false);
	}

	public int getmAddScore() {
		return mAddScore;
	}

	public void setmAddScore(int score) {
		mAddScore = score;
	}

	/// <summary>
	/// Fires the popup animation unless the round has ended. Callers set mPopUpText right after, in
	/// the same frame.
	/// </summary>
	public void setTrigger() {
		if (isGameOver || MPObstclesManager.mObstclesManager.getIsWin()) {
			return;
		}
		mPopup.SetTrigger ("PopUp");
	}
		
	#endregion

}
