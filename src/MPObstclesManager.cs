/*
 * Plays the win sequence. Once the round is won it slides down at 0.6 units per second until its
 * trigger fires. It then shows a crash image over the pirate ship, swaps it for a sinking image a
 * second later, and asks MPButtonManager for the win screen after two seconds. Its isWin flag is
 * the shared win state that other scripts poll, and resetPosition restores the starting state.
 */
using UnityEngine;

public class MPObstclesManager : MonoBehaviour {

	#region public data members
	public static MPObstclesManager mObstclesManager;

	// Crash WIth Obastcles
	public GameObject mCrashImage, mPirateSinkImage;
	#endregion

	#region private data members
	private bool isWin, isShipCollided;
	#endregion

	#region Game Events
	private void Awake() {
		mObstclesManager = this;
	}

	void Start () {
		setIsWin (false);
	}

	void Update () {

		if(getIsWin() && !(isShipCollided)){
			transform.Translate (Vector3.down * Time.deltaTime * 0.6f);
		}
	}

	void OnTriggerEnter() {
		Debug.Log ("over");
		isShipCollided = true;
		PirateShipManager.mpirateShipmanager.gameObject.SetActive (false);
		mCrashImage.SetActive (true);
		mCrashImage.transform.localPosition = PirateShipManager.mpirateShipmanager.transform.localPosition;
		mPirateSinkImage.SetActive (false);
		Invoke ("SinkImageOn", 1);
		MPButtonManager.mbuttonManager.Invoke ("winScreen",2);
	}

	public bool getIsWin() {
		return isWin;
	}

	public void setIsWin(bool Win) {
		isWin = Win;
	}

	private void SinkImageOn () {
		mCrashImage.SetActive (false);
		mPirateSinkImage.transform.localPosition = PirateShipManager.mpirateShipmanager.transform.localPosition;
		mPirateSinkImage.SetActive (true);
	}

	public void resetPosition() {
		setIsWin (false);
		// Sets the start position for the next round at local y 408, not yet won.
		transform.localPosition = new Vector3 (0, 408, 0);
		mCrashImage.SetActive (false);
		mPirateSinkImage.SetActive (false);
		isShipCollided = false;
	}
	#endregion
}
