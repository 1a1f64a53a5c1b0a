/*
 * Holds the drawing colour as a static shared value. Choosing the palette switches LineManager to
 * the pencil and marks the colour tool as used for the current panel.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour {

	public static ColorManager colorManager;

	public GameObject picker;
	public static Color mLineColor;

	void Awake () {
	
		colorManager = this;

		// The line colour is red until the picker reports another colour.
		mLineColor = Color.red;

	}

	private void OnColorChange(HSBColor color)
	{
		mLineColor = color.ToColor();
		// Alpha is forced to 1 so picked colours are always opaque.
		mLineColor.a = 1f;
	}

	public void colorPaletteSelected(){
		LineManager.lineManager.isPencilOn = true;
		LineManager.lineManager.isCropOn = false;
		LineManager.lineManager.isSparkleOn = false;
		picker.SetActive (true);
		// Offset 3 in the current panel's six-flag block. On panel 2 this is index 9.
		ASFImageManager.imageManager.buttonList [6 * (LineManager.lineManager.imagePanelNum - 1) + 3] = true;
		ASFImageManager.imageManager.checkDone ();
	}


}
