/*
 * Moves one of two floor segments left each unpaused frame, at the player's speed. When something
 * enters its trigger, it pushes floor two 4000 units further along x and reactivates floor two's
 * children, so the two segments take turns moving ahead of the player. Its own resetGameElements
 * reactivates its children and hides the opponent.
 */
using UnityEngine;

public class MMRFloorOneManager : MonoBehaviour {
	public static MMRFloorOneManager mFloorOneManager;

	public GameObject mOpponent;

	void Awake () {
		//save reference of this script
		mFloorOneManager = this;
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

		MMRFloorTwoManager.mFloorTwoManager.transform.localPosition = new Vector3(MMRFloorTwoManager.mFloorTwoManager.transform.localPosition.x + 
		                                                                          4000.0f, MMRFloorTwoManager.mFloorTwoManager.transform.localPosition.y,0);
		Debug.Log("Hit");
		MMRFloorTwoManager.mFloorTwoManager.resetGameElements();
	}

	public void resetGameElements(){
		// GetComponentInChildren checks this object itself first, so this returns its own
		// Transform and the loop runs over its direct children.
		Transform mContainer = GetComponentInChildren<Transform>();
		foreach(Transform child in mContainer){
			child.gameObject.SetActive(true);
		}
		mOpponent.gameObject.SetActive(false);
	}


}
