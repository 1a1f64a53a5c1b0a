/*
 * Moves one spawned pirate right at one unit per second until it either hits the Awi ship or
 * reaches local x 550. A hit costs one Calroria and turns the pirate back toward the pirate ship,
 * where it disappears and boosts both ships. Reaching x 550 instead adds 10 to MPGameScript's
 * bonus score.
 */
using UnityEngine;

public class MPPiratePrefab : MonoBehaviour {

	#region private data members
	private float mSpeed = 1f;
	private bool pirateReturn, isTrigger;
	#endregion

	#region Game Events

	void Update() {

		if (isTrigger) {
			return;
		}

		if (MPGameScript.mGameScript.isGamePaused || MPGameScript.mGameScript.isGameOver || MPObstclesManager.mObstclesManager.getIsWin()) {
			return;
		}

		if (!pirateReturn) {
			transform.Translate (Vector3.right * Time.deltaTime * mSpeed);
		} else {
			transform.position = Vector3.MoveTowards (transform.position, PirateShipManager.mpirateShipmanager.transform.position,Time.deltaTime * mSpeed);
		}

		// When a returning pirate is within 5 units of the pirate ship on x, it is removed;
		// pirates that are not returning are never removed here.
		if (transform.localPosition.x <= PirateShipManager.mpirateShipmanager.transform.localPosition.x + 5f && pirateReturn) {
			Destroy (gameObject);
			PirateShipManager.mpirateShipmanager.PiratesShipboost ();
			AwiShipmanager.mAwiManager.AwiShipboost ();
		}

		// isTrigger freezes this pirate so the bonus is counted only once. ScoreTextOff runs at
		// one second, before the two-second Destroy removes the object.
		if(transform.localPosition.x >= 550) {
			isTrigger = true;
			Destroy (gameObject, 2);
			MPGameScript.mGameScript.setmAddScore (MPGameScript.mGameScript.getmAddScore () + 10);
			MPGameScript.mGameScript.mScoreOnScreen.gameObject.SetActive (true);
			Invoke ("ScoreTextOff", 1);

		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "awiship") {
			
			Debug.Log ("Hit");
			MPGameScript.mGameScript.decreaseCalroria ();
			Vector3 currentEulerAngles = transform.rotation.eulerAngles;
			// A yaw of 180 faces the pirate back, and MoveTowards in Update then steers it to the
			// pirate ship.
			currentEulerAngles.y = 180;
			transform.rotation = Quaternion.Euler (currentEulerAngles);
			pirateReturn = true;
			if (!MPGameScript.mGameScript.isGameOver) {
				MPGameScript.mGameScript.setTrigger ();
				MPGameScript.mGameScript.mPopUpText.text = "Oh No! You lost 1 Calroria!";
			}
		}
	}

	public void ScoreTextOff() {
		MPGameScript.mGameScript.mScoreOnScreen.gameObject.SetActive (false); 
	}
	#endregion
}
