/*
 * Computes the final score from the number of used tool flags and the time left, then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ASFScoreManager : MonoBehaviour {

	public static ASFScoreManager scoremanager;
	[HideInInspector] public int mScore;
	public Text mScoreText;

	void Awake(){

		scoremanager = this;

	}

	// Use this for initialization
	void Start () {

		int score = 0;

		for (int i = 0; i < ASFImageManager.imageManager.buttonList.Count; i++) {

			if(ASFImageManager.imageManager.buttonList[i]){
				score++;
			}
		}

		// Uses integer math, so each flag is worth 2*(mTime/20) rounded down. For example, 5 flags
		// with 150 seconds left give 5*2*7 = 70.
		mScore = score*2*(ASFTimeScript.mTimeObject.mTime/20);
		mScoreText.text = "Your Awesome Score :  " + mScore;

	}
}
