/*
 * Starts the colour, frame and magic buttons disabled and half transparent. Each glass button
 * click unlocks the next one, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementsHandler : MonoBehaviour {

	public Button mCrop;
	public Button mPencil;

	public Button mColor;
	public Button mFrame;
	public Button mMagic;

	// Use this for initialization
	void Start () {
		// Alpha 0.5 marks a locked button. Unlocking restores alpha 1.
		mColor.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		mColor.enabled = false;

		mFrame.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		mFrame.enabled = false;
		
		mMagic.GetComponent<Image> ().color = new Color (1, 1, 1, 0.5f);
		mMagic.enabled = false;

		}
	
	public void glassbtnClicked(){

		// Only the first locked button in the order is unlocked per click. Once all three are
		// enabled, further clicks do nothing.
		if(mColor.enabled == false){
			mColor.enabled = true;
			mColor.GetComponent<Image> ().color = new Color (1, 1, 1, 1f);
		}else if(mFrame.enabled == false){
			mFrame.GetComponent<Image> ().color = new Color (1, 1, 1, 1f);
			mFrame.enabled = true;
		}else if(mMagic.enabled == false){
			mMagic.GetComponent<Image> ().color = new Color (1, 1, 1, 1f);
			mMagic.enabled = true;
		}

	}

}
