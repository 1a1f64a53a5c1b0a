/*
 * Tracks which tool buttons the player has used across the doodle panels. The done button shows
 * only when every flag is set. At start it hides and shuffles the doodle images, then hands over
 * to the image selection panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ASFImageManager : MonoBehaviour {

	public static ASFImageManager imageManager;
	public GameObject mDoneButton;

	/// <summary>
	/// Tool scripts index this as 6*(panel-1)+offset, so each panel owns a block of six flags.
	/// </summary>
	public List<bool> buttonList = new List<bool> ();
	public List<GameObject> doodleImagesList;

	// Use this for initialization

	void Awake(){

		imageManager = this;

		// Assigning by index does not grow the list, so it must already hold at least 21 entries.
		for (int i = 0; i < 21; i++) {
			
			buttonList[i] = false;

		}

	}

	void Start () {

		mDoneButton.SetActive (false);
	
		for (int i = 0; i < doodleImagesList.Count; i++) {
			
			doodleImagesList[i].SetActive(false);
			
		}

		Shuffle();

		ImageSelectionpanel.imageSelectionpanel.OnGameStart ();
		
	}

	private void Shuffle()
	{
		for(int i = 0; i < doodleImagesList.Count; i++ )
		{
			GameObject temp = doodleImagesList[i];
			
			// The integer Range excludes its upper bound, so each slot swaps with itself or a
			// later slot, giving an even Fisher-Yates shuffle.
			int randomIndex = UnityEngine.Random.Range(i, doodleImagesList.Count);
			doodleImagesList[i] = doodleImagesList[randomIndex];
			
			doodleImagesList[randomIndex] = temp;
		}
	}

	/// <summary>
	/// Shows the button first, then hides it at the first unset flag. An empty list leaves it
	/// shown.
	/// </summary>
	public void checkDone(){
		mDoneButton.SetActive (true);
		for (int i = 0; i < buttonList.Count; i++) {
			if(!buttonList[i]){
				mDoneButton.SetActive (false);
				break;
			}
		}
	}

	public void DoneButtonClicked(){
		ASFButtonManager.isGameOver = true;
		Application.LoadLevel ("CommonScene");
	}
}
