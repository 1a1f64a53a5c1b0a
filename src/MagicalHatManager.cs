/*
 * Cycles through three filter overlays on each hat click, stores the chosen filter number for the
 * current image and marks that image's filter step as done in ASFImageManager. The stored numbers
 * are the ones LineManager's FilterForImage reads back when the user returns to an image.
 */
using UnityEngine;
using System.Collections.Generic;

public class MagicalHatManager : MonoBehaviour {

	public static MagicalHatManager magicalHatManager;

	public Material newMaterialRef;
	public List<GameObject> filtersList;
	public int Image1Filter,Image2Filter,Image3Filter;
	/// <summary>
	/// Shared by all images, so the cycle continues from the last filter chosen on any image.
	/// </summary>
	private int filterNum;
	
	// Use this for initialization
	void Start () {
		magicalHatManager = this;
	}

	public void hatClicked(){
		filtersList [0].gameObject.SetActive (false);
		filtersList [1].gameObject.SetActive (false);
		filtersList [2].gameObject.SetActive (false);
		// Trace: starting at 0 it becomes 3, and the branch for 3 then shows filtersList[0] and
		// sets 1. Later clicks give 2, 3, 1, and so on, so filterNum always equals the shown index
		// plus one.
		if (filterNum == 0) {
			filterNum = 3;
		}
		if (filterNum == 1) {
			filterNum = 2;
			filtersList [1].gameObject.SetActive (true);
		} else if (filterNum == 2) {
			filterNum = 3;
			filtersList [2].gameObject.SetActive (true);
		} else if (filterNum == 3) {
			filterNum = 1;
			filtersList [0].gameObject.SetActive (true);
		}

		if (LineManager.lineManager.imagePanelNum == 1) {
			Image1Filter = filterNum;
		} else if (LineManager.lineManager.imagePanelNum == 2) {
			Image2Filter = filterNum;
		} else if (LineManager.lineManager.imagePanelNum == 3) {
			Image3Filter = filterNum;
		}
		// Flag index per image: image 1 uses 5, image 2 uses 11 and image 3 uses 17.
		ASFImageManager.imageManager.buttonList [6*(LineManager.lineManager.imagePanelNum-1) + 5] = true;
		ASFImageManager.imageManager.checkDone();
	}
}
