/*
 * Keeps the camera 6 units ahead of the player on x, at y and z 0, and freezes it while the game
 * is paused.
 */
using UnityEngine;

public class MMRCameraManager : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (MMRbtnManager.mbtn.mGamePaused) {
			return;
		}
		transform.position = new Vector3 (MMRPlayerManager.mPlayerManager.transform.position.x + 6, 0,0);
	}
}
