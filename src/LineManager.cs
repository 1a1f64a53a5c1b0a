/*
 * Tracks which of three editing steps is current (imagePanelNum, 1 to 3), spawns line prefabs
 * under the current panel on pointer down, and cycles between the steps on next and previous. Step
 * 3 is not image3Panel: setImage hands it over to MilkToolManager's milk screen, and image3Panel
 * is never activated. Landing on step 1 or 2 restores that image's saved frame and filter from
 * FrameManager and MagicalHatManager and shows its sparkle layer. Each frame, Update converts this
 * object's RectTransform into a screen-pixel rect that SparcklesPatchManager uses to test whether
 * the mouse is inside the play area.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineManager : MonoBehaviour {
	
	public static LineManager lineManager;

	public GameObject linePrefab;
	/// <summary>
	/// Screen-pixel rect rebuilt every frame in Update, so it follows resolution changes.
	/// </summary>
	public Rect gamePlayCenterRect;
	private RectTransform mGridRect;
	public GameObject image1Panel,image2Panel,image3Panel;
	public GameObject gamescreem;
	[HideInInspector]
	public bool isPencilOn, isCropOn, isSparkleOn;
	/// <summary>
	/// Current step, 1 to 3. It also selects per-image data elsewhere, for example the buttonList
	/// index 6*(imagePanelNum-1)+5 in MagicalHatManager.
	/// </summary>
	public int imagePanelNum = 1;

	void Awake(){
		lineManager = this;
		mGridRect = GetComponent<RectTransform>();

		// Shows only panel 1, matching the default imagePanelNum of 1, and hides the colour
		// picker.
		image1Panel.SetActive(true);
		image2Panel.SetActive(false);
		image3Panel.SetActive(false);
		ColorManager.colorManager.picker.SetActive(false);
	}
	
	void Update(){
		// Scales the anchored position and size from a 960 by 600 reference layout to the real
		// screen. For example, on a 1920x1200 screen an anchored position of (100,50) and a size
		// of (480,300) give a rect at x=200, y=100 with width 960 and height 600.
		gamePlayCenterRect = new Rect (Screen.width * mGridRect.anchoredPosition.x/960, Screen.height * mGridRect.anchoredPosition.y/600,
		                               Screen.width * mGridRect.sizeDelta.x/960, Screen.height * mGridRect.sizeDelta.y/600);
	}


	public void pointerDown() {
		ColorManager.colorManager.picker.SetActive(false);
		GameObject line;
		// Spawns the line at the mouse's screen position, then reparents it. SetParent without a
		// second argument keeps that world position; if imagePanelNum is outside 1 to 3, the line
		// stays unparented.
		line = Instantiate (linePrefab, Input.mousePosition, Quaternion.identity) as GameObject;

		if (imagePanelNum == 1) {
			line.transform.SetParent (image1Panel.transform);
		} else if (imagePanelNum == 2) {
			line.transform.SetParent (image2Panel.transform);
		} else if (imagePanelNum == 3) {
			line.transform.SetParent (image3Panel.transform);
		}
	}
	
	public void pointerUp() {
		
	}

	/// <summary>
	/// Cycles forward 1→2→3→1. Frame, filter and sparkle state are restored only when landing on 1
	/// or 2; landing on 3 opens the milk screen through setImage.
	/// </summary>
	public void nextClicked(){
		isPencilOn = false;
		isCropOn = false;
		isSparkleOn = false;
		if (imagePanelNum == 3) {
			setImage (1);
			FrameForImage(FrameManager.mFrameManager.Image1Frame);
			FilterForImage(MagicalHatManager.magicalHatManager.Image1Filter);
			SetSparckleImage();
			gamescreem.SetActive(true);
		} else if (imagePanelNum == 1) {
			setImage (2);
			FrameForImage(FrameManager.mFrameManager.Image2Frame);
			FilterForImage(MagicalHatManager.magicalHatManager.Image2Filter);
			SetSparckleImage();
			gamescreem.SetActive(true);
		} else if (imagePanelNum == 2) {
			setImage (3);
		}
	}
	/// <summary>
	/// Cycles backward 1→3→2→1, with the same restore rule as nextClicked.
	/// </summary>
	public void previousClicked(){
		isPencilOn = false;
		isCropOn = false;
		isSparkleOn = false;
		if (imagePanelNum == 3) {
			setImage (2);
			FrameForImage(FrameManager.mFrameManager.Image2Frame);
			FilterForImage(MagicalHatManager.magicalHatManager.Image2Filter);
			SetSparckleImage();
			gamescreem.SetActive(true);
		} else if (imagePanelNum == 1) {
			setImage (3);
		} else if (imagePanelNum == 2) {
			setImage (1);
			FrameForImage(FrameManager.mFrameManager.Image1Frame);
			FilterForImage(MagicalHatManager.magicalHatManager.Image1Filter);
			SetSparckleImage();
			gamescreem.SetActive(true);
		}
	}
	
	/// <summary>
	/// Hides both image panels, both doodle images and the milk screen before turning one set back
	/// on, so earlier views never stay visible. For 3, milkbtnClicked shows GameScreenTwo; any
	/// value outside 1 to 3 leaves everything hidden.
	/// </summary>
	public void setImage(int panelNum){
		imagePanelNum = panelNum;
		image1Panel.SetActive(false);
		image2Panel.SetActive(false);
		image3Panel.SetActive(false);

		ASFImageManager.imageManager.doodleImagesList[0].SetActive(false);
		ASFImageManager.imageManager.doodleImagesList[1].SetActive(false);
		MilkToolManager.milkToolManager.GameScreenTwo.SetActive(false);
		if (panelNum == 1) {
			image1Panel.SetActive(true);
			ASFImageManager.imageManager.doodleImagesList[0].SetActive(true);
		} else if (panelNum == 2) {
			image2Panel.SetActive(true);
			ASFImageManager.imageManager.doodleImagesList[1].SetActive(true);
		} else if (panelNum == 3) {
			MilkToolManager.milkToolManager.milkbtnClicked();
		}
		
	}

	public void SetSparckleImage(){
		// canDraw is cleared so a sparkle stroke does not carry onto the newly shown image; it is
		// set again on the next mouse-down.
		SparcklesPatchManager.mSparcklesPatchManager.canDraw = false;
		if (imagePanelNum == 1) {
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage1.SetActive(true);
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage2.SetActive(false);
		} else if(imagePanelNum == 2) {
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage1.SetActive(false);
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage2.SetActive(true);
		} else {
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage1.SetActive(false);
			SparcklesPatchManager.mSparcklesPatchManager.sparkleImage2.SetActive(false);
		}
	}
	/// <summary>
	/// A value of 0 hides all three frames and 1 to 3 shows frameImages[n-1] alone; other values
	/// change nothing.
	/// </summary>
	private void FrameForImage(int imageNum){
		if (imageNum == 0) {
			FrameManager.mFrameManager.frameImages[0].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[1].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[2].gameObject.SetActive(false);
		} else if (imageNum == 1) {
			FrameManager.mFrameManager.frameImages[0].gameObject.SetActive(true);
			FrameManager.mFrameManager.frameImages[1].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[2].gameObject.SetActive(false);
		} else if (imageNum == 2) {
			FrameManager.mFrameManager.frameImages[0].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[1].gameObject.SetActive(true);
			FrameManager.mFrameManager.frameImages[2].gameObject.SetActive(false);
		} else if (imageNum == 3) {
			FrameManager.mFrameManager.frameImages[0].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[1].gameObject.SetActive(false);
			FrameManager.mFrameManager.frameImages[2].gameObject.SetActive(true);
		} 
	}

	/// <summary>
	/// Follows the same rule as FrameForImage: 0 hides all filters and 1 to 3 shows
	/// filtersList[n-1] alone.
	/// </summary>
	private void FilterForImage(int imageNum){
		if (imageNum == 0) {
			MagicalHatManager.magicalHatManager.filtersList[0].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[1].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[2].SetActive(false);
		} else if (imageNum == 1) {
			MagicalHatManager.magicalHatManager.filtersList[0].SetActive(true);
			MagicalHatManager.magicalHatManager.filtersList[1].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[2].SetActive(false);
		} else if (imageNum == 2) {
			MagicalHatManager.magicalHatManager.filtersList[0].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[1].SetActive(true);
			MagicalHatManager.magicalHatManager.filtersList[2].SetActive(false);
		} else if (imageNum == 3) {
			MagicalHatManager.magicalHatManager.filtersList[0].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[1].SetActive(false);
			MagicalHatManager.magicalHatManager.filtersList[2].SetActive(true);
		} 
	}

}
