/*
 * Does the same as MMRFloorOneManager but with the roles swapped. It scrolls left while the game
 * is unpaused, and on a trigger it moves floor one 4000 units ahead on x. It then calls floor
 * one's reset, which reactivates its children and hides its opponent.
 */
using UnityEngine;

public class MMRFloorTwoManager : MonoBehaviour {
	public static MMRFloorTwoManager mFloorTwoManager;

	void Awake () {
		//save reference of this script
		mFloorTwoManager = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(MMRbtnManager.mbtn.mGamePaused){
			return;
		}else{
		
			transform.Translate(Vector3.left * MMRPlayerManager.mPlayerManager.mSpeed);
		}
	}

	void OnTriggerEnter () {
		
		// Local z is forced to 0 while y is kept.
		MMRFloorOneManager.mFloorOneManager.transform.localPosition = new Vector3(MMRFloorOneManager.mFloorOneManager.transform.localPosition.x + 
		                                                                          4000.0f, MMRFloorOneManager.mFloorOneManager.transform.localPosition.y,0);
		Debug.Log("Hit");
		MMRFloorOneManager.mFloorOneManager.resetGameElements();
	}

	public void resetGameElements(){
		Transform mContainer = GetComponentInChildren<Transform>();
		foreach(Transform child in mContainer){
			child.gameObject.SetActive(true);
		}
	}
}
