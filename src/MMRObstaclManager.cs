/*
 * Each time it is enabled, moves the obstacle by a random x offset between -10 and 10, added to
 * its current x. Any trigger contact shows the game-over screen.
 */
using UnityEngine;

public class MMRObstaclManager : MonoBehaviour {
	
	private float mLengthRangeObs;

	private float mMaxLengthObs = 10.0f;
	private float mMinLengthObs = -10.0f;

	void OnEnable(){
		mLengthRangeObs = Random.Range (mMinLengthObs, mMaxLengthObs);
		transform.localPosition = new Vector3 (transform.localPosition.x+ mLengthRangeObs , transform.localPosition.y, transform.localPosition.z);
	}

	void OnTriggerEnter(){
		Debug.Log ("GameOver");
		MMRbtnManager.mbtn.gameOverScreen ();
	}
}
