/*
 * Holds the countdown in seconds. Each timerTick call shows it as mm:ss, then decrements it. When
 * it reaches zero, it sets the game-over flag and loads the common scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ASFTimeScript : MonoBehaviour {

	public static ASFTimeScript mTimeObject;
	public Text mTimeLeft;

	public int mTime = 300;

	void Awake(){
		
		mTimeObject = this;
		
	}

	// Use this for initialization
	void Start () {
	}

	public void timerTick() {

		// mTime/60 is integer division, so 125 shows as 02:05.
		string mins = Mathf.Floor (mTime / 60).ToString ("00");
		string seconds = Mathf.Floor (mTime % 60).ToString ("00");
		
		mTimeLeft.text = "Time  Left : "+mins+":"+seconds;

		mTime--;

		if (mTime == 0) {
			ASFButtonManager.isGameOver = true;
			Application.LoadLevel ("CommonScene");
		}
		
	}
}
