/*
 * Moves the pirate ship up its local y axis at mSpeed units per second. Other scripts change that
 * speed through named setters: forward is 0.2, back is −0.4 during a player boost, and 0.8 is used
 * for its own two-second boost or a win. mGameOverSpeed is never assigned, so it is 0.
 */
using UnityEngine;

public class PirateShipManager : MonoBehaviour {

	#region public data member
	public static PirateShipManager mpirateShipmanager;
	// static means, can be accessed from any other class without accessing the instance  
	#endregion

	#region private data member
	private float mSpeed, mForwardSpeed = 0.2f, mBackwardSpeed = -0.4f, mBoostSpeed = 0.8f, mGameOverSpeed;
	private bool mPirateLockScreen = true;
	#endregion

	#region Game Events
	private void Awake() {
		mpirateShipmanager = this;
	}

	private void Update() {

		if (MPGameScript.mGameScript.isGamePaused || MPGameScript.mGameScript.isGameOver) {
			return;
		}

		transform.Translate (Vector3.up * Time.deltaTime * mSpeed);

		// Clamps the ship at the screen's bottom edge; for example, -540 on a 1080-pixel-high
		// screen. Screen.height/2 is integer division.
		if (transform.localPosition.y <= - (Screen.height/2) && mPirateLockScreen) {
			transform.localPosition = new Vector3 (transform.localPosition.x, -(Screen.height/2), transform.localPosition.z);
		}
	}

	public void PirateShipForward() {
		mSpeed = mForwardSpeed;
	}

	public void PirateShipBack() {
		mSpeed = mBackwardSpeed;
	}

	public void resetVariables() {
		mSpeed = mForwardSpeed;
	}

	public void PiratesShipboost() {
		mSpeed = mBoostSpeed;
		// PiratesShipNormal restores the forward speed two seconds later, whatever mSpeed is at
		// that moment.
		Invoke ("PiratesShipNormal", 2);
	}

	public void PiratesShipNormal() {
		mSpeed = mForwardSpeed;
	}

	public void PiratesGameOver() {
		mSpeed = mGameOverSpeed;
	}

	public void PiratesWin() {
		mSpeed = mBoostSpeed;
	}
	#endregion

}
