/*
 * Runs the losing sequence. Once MPGameScript.isGameOver is set, it moves right at mSpeed while
 * keeping the Awi ship boosted. When its trigger fires, it swaps its children for the black sail,
 * and after 1.5 seconds it shows the game-over screen, resets, and deactivates itself.
 */
using UnityEngine;

public class MPPirateGameOver : MonoBehaviour {

	#region public data members
	public static MPPirateGameOver mPirateGameOver;
	public GameObject mBlackSail;
	#endregion

	#region private data members
	private bool mPirateInstantiate;
	private float mSpeed = 2;
	#endregion

	#region Game Events

	void Awake() {
		mPirateGameOver = this;
	}

	void Update() {

		// This flag is set by the trigger and stops further movement while the 1.5-second delay
		// runs.
		if(getmPirateInstantiate()) {
			return;
		}

		if (MPObstclesManager.mObstclesManager.getIsWin()) {
			return;
		}

		if (MPGameScript.mGameScript.isGameOver) {
			AwiShipmanager.mAwiManager.AwiShipboost ();
			transform.Translate (Vector3.right * Time.deltaTime * mSpeed);
		}
	}

	void OnTriggerEnter() {

		Debug.Log ("Pirate Hit");

		foreach(Transform child in transform) {
			child.gameObject.SetActive (false);
		}

		mBlackSail.SetActive(true);
		setmPirateInstantiate (true);

		Invoke ("gameOver", 1.5f);
	}

	public bool getmPirateInstantiate() {
		return mPirateInstantiate;
	}

	public void setmPirateInstantiate(bool mPirateGo) {
		mPirateInstantiate = mPirateGo;
	}

	private void gameOver() {

		MPButtonManager.mbuttonManager.gameOverScreen ();	// GameOverScreen
		reset ();
		gameObject.SetActive (false);
	}

	public void reset() {
		// reset runs before deactivation, so the object is already back at its start pose when
		// MPGameScript activates it again.
		transform.localPosition = new Vector3 (0f, 9f, 0f);
		setmPirateInstantiate (false);
		foreach(Transform child in transform) {
			child.gameObject.SetActive (true);
		}
		mBlackSail.SetActive (false);
	}
			

	#endregion


}
