/*
 * Shows its own object for two seconds on imageOn; another call cancels the pending hide, so the
 * two seconds restart.
 */
using UnityEngine;

public class MCDilogueManager : MonoBehaviour {

	public static MCDilogueManager mDialogue;

	void Awake(){
		mDialogue = this;
	}

	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
	public void imageOn(){
		CancelInvoke ("imageOff");
		gameObject.SetActive (true);

		Invoke("imageOff", 2f);
	}
	public void imageOff(){
		gameObject.SetActive (false);
	}
}
