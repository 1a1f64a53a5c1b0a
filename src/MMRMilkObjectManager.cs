/*
 * Handles one milk pickup. Each time it is enabled it gets a random height; when touched it adds
 * score, restores health and hides itself until the floor reactivates it.
 */
using UnityEngine;

public class MMRMilkObjectManager : MonoBehaviour {

	private float mHeightRange;

	private float mMilkObjectHealth = 0.6f;

	private float mMaxHeight = 300.0f;
	private float mMinHeight = 200.0f;


	void OnEnable(){
		// Picks a new height between 200 and 300 each time the pickup is enabled.
		mHeightRange = Random.Range (mMinHeight, mMaxHeight);
		transform.localPosition = new Vector3 (transform.localPosition.x, mHeightRange, transform.localPosition.z);
	}

	void OnTriggerEnter(){
		scoreincrease();
		// A bar at or below 0.6 gains 0.6 (0.3 becomes 0.9); above that it is set full (0.7
		// becomes 1).
		if(MMRPlayerManager.mPlayerManager.mHealthImage.fillAmount <= mMilkObjectHealth){
			MMRPlayerManager.mPlayerManager.mHealthImage.fillAmount +=mMilkObjectHealth;
		}else{
			MMRPlayerManager.mPlayerManager.mHealthImage.fillAmount =1;
		}
		gameObject.SetActive(false);
	}

	void scoreincrease(){
		MMRPlayerManager.mPlayerManager.mScore += 10;
		// The score goes up in steps of 10 from 0, so the popup appears on every tenth pickup.
		if(MMRPlayerManager.mPlayerManager.mScore % 100 == 0){
			MMRPlayerManager.mPlayerManager.PopUp();
		}
		MMRPlayerManager.mPlayerManager.mScoreText.text =MMRPlayerManager.mPlayerManager.mScore.ToString();
	}
}
