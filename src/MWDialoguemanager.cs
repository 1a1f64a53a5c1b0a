/*
 * Shows a short message popup for the 30-second and 10-second warnings, and each popup hides
 * itself after 2 seconds through imageOff. The static mDialogue is set in Awake, so other scripts
 * can use it from their Start onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class MWDialoguemanager : MonoBehaviour {

	public static MWDialoguemanager mDialogue;
	public Text mText;
	public GameObject mDialogImage;

	void Awake(){
		mDialogue = this;
	}

	void Start(){
		mDialogImage.gameObject.SetActive (false);
		mText.text = string.Empty;
	}

	public void imageOn30(){
		mDialogImage.gameObject.SetActive (true);
		mText.text = "Time Left 30 Secs";
		Invoke ("imageOff",2);
	}

	public void imageOn10(){
		mDialogImage.gameObject.SetActive (true);
		mText.text = "Time Left 10 Secs";
		Invoke ("imageOff",2);
	}

	public void imageOff(){
		mDialogImage.gameObject.SetActive (false);
		mText.text = string.Empty;
	}
}
