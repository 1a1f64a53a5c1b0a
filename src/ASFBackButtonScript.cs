/*
 * Leaving for the common scene first stops the repeating countdown tick, so it cannot fire during
 * or after the scene change.
 */
using UnityEngine;

public class ASFBackButtonScript : MonoBehaviour {

	public void BackButtonClicked () {

		ASFTimeScript.mTimeObject.CancelInvoke ("timerTick");

		Application.LoadLevel ("CommonScene");

	}
}
