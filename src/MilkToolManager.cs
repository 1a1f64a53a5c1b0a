/*
 * Runs the milk screen and the entry buttons. Each flavour button tints mMilk and sets one flag in
 * ASFImageManager.buttonList (12 to 17). Each topping button shows exactly one of three toppings
 * and sets flag 18, 19 or 20. Every flag change is followed by checkDone. FirstBtnClicked and
 * SecondBtnClicked start ASFTimeScript's repeating timerTick and open image 1 or 2 through
 * LineManager.setImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MilkToolManager : MonoBehaviour {
	public static MilkToolManager milkToolManager;

	public GameObject GameScreenOne, GameScreenTwo;
	public GameObject ImagePanel;
	public Image mMilk;
	private LineManager mlineObj;

	public GameObject mIceCubeTopping, mVanillaTopping, mWhpCreamTopping;

	void Awake(){
		milkToolManager = this;
		// Toppings start hidden, so none shows until one is chosen.
		mIceCubeTopping.SetActive (false);
		mVanillaTopping.SetActive (false);
		mWhpCreamTopping.SetActive (false);
	}

	/// <summary>
	/// Called by LineManager.setImage(3) to switch from the image screen to the milk screen.
	/// </summary>
	public void milkbtnClicked(){
		ImagePanel.SetActive (false);
		GameScreenOne.SetActive (false);
		GameScreenTwo.SetActive (true);
	}

	public void FirstBtnClicked(){
		// InvokeRepeating calls timerTick first after 0.5 s and then every 1 s.
		ASFTimeScript.mTimeObject.InvokeRepeating ("timerTick", 0.5f, 1.0f);
		ImagePanel.SetActive (false);
		GameScreenOne.SetActive (true);
		GameScreenTwo.SetActive (false);
		// setImage also hides GameScreenTwo and shows the doodle image for step 1.
		LineManager.lineManager.setImage (1);
	}

	public void SecondBtnClicked(){
		ASFTimeScript.mTimeObject.InvokeRepeating ("timerTick", 0.5f, 1.0f);
		ImagePanel.SetActive (false);
		GameScreenOne.SetActive (true);
		GameScreenTwo.SetActive (false);
		LineManager.lineManager.setImage (2);
	}

	public void chocklateMaltClicked(){
		mMilk.color = new Color(0.36078432f, 0.18039216f, 0.11764706f, 1f);
		// Flavour flags: strawberry 12, banana 13, kiwi 14, classic malt 15, chocolate malt 16,
		// kesar badam 17.
		ASFImageManager.imageManager.buttonList [16] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void kesarBadamClicked(){
		mMilk.color = new Color(0.9647059f, 0.8666667f, 0.5529412f, 1f);
		ASFImageManager.imageManager.buttonList [17] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void classicMaltClicked(){
		mMilk.color = new Color(1f, 0.73333335f, 0.5372549f, 1f);
		ASFImageManager.imageManager.buttonList [15] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void kiwiClicked(){
		mMilk.color = new Color(0.654902f, 0.95686275f, 0.67058825f, 1f);
		ASFImageManager.imageManager.buttonList [14] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void bananaClicked(){
		mMilk.color = new Color(0.9647059f, 0.92941177f, 0.44705883f, 1f);
		ASFImageManager.imageManager.buttonList [13] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void straberryClicked(){
		mMilk.color = new Color(1f, 0.6313726f, 0.92941177f, 1f);
		ASFImageManager.imageManager.buttonList [12] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void iceCubeClicked(){
		// The toppings are mutually exclusive: each button shows its own topping and hides the
		// other two.
		mIceCubeTopping.SetActive (true);
		mVanillaTopping.SetActive (false);
		mWhpCreamTopping.SetActive (false);
		ASFImageManager.imageManager.buttonList [19] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void vanillaClicked(){
		mIceCubeTopping.SetActive (false);
		mVanillaTopping.SetActive (true);
		mWhpCreamTopping.SetActive (false);
		ASFImageManager.imageManager.buttonList [20] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void whpcreamClicked(){
		mIceCubeTopping.SetActive (false);
		mVanillaTopping.SetActive (false);
		mWhpCreamTopping.SetActive (true);
		ASFImageManager.imageManager.buttonList [18] = true;
		ASFImageManager.imageManager.checkDone();
	}

	public void TimeClicked(){
		ASFTimeScript.mTimeObject.InvokeRepeating ("timerTick", 0.5f, 1.0f);
	}

}
