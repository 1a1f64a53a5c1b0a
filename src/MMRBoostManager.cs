/*
 * Places a boost pickup at a random height between 200 and 300 each time it is enabled. When
 * touched, it adds 20 points, speeds the player up for 1.5 seconds and hides itself.
 */
using UnityEngine;

public class MMRBoostManager : MonoBehaviour {

	private float mHeightRangeBoost;
	private float mMaxHeightBoost = 300;
	private float mMinHeightBoost = 200;

	void OnEnable () {
		mHeightRangeBoost = Random.Range(mMinHeightBoost,mMaxHeightBoost);
		transform.localPosition = new Vector3(transform.localPosition.x,mHeightRangeBoost,transform.localPosition.z);
	}

	void OnTriggerEnter(){
		MMRPlayerManager.mPlayerManager.mScore += 20;
		// Steps of 20 can land on a multiple of 100 or on ten past one, e.g. 90 to 110, so both
		// cases show the popup.
		if((MMRPlayerManager.mPlayerManager.mScore-10)%100 == 0){
			MMRPlayerManager.mPlayerManager.PopUp();
		}else if(MMRPlayerManager.mPlayerManager.mScore%100 == 0){
			MMRPlayerManager.mPlayerManager.PopUp();
		}
		MMRPlayerManager.mPlayerManager.mScoreText.text = MMRPlayerManager.mPlayerManager.mScore.ToString();
		MMRPlayerManager.mPlayerManager.boost();
		Invoke("mStopboost",1.5f);
		Debug.Log("Boost");
		gameObject.SetActive(false);
	}

	void mStopboost(){
		MMRPlayerManager.mPlayerManager.resetSpeed();
	}
}
