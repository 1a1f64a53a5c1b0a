/*
 * Crops textures and switches LineManager's single active tool. Each tool click records its use in
 * ASFImageManager's flags and rechecks the done button. Each panel owns a block of six flags
 * starting at 6*(imagePanelNum-1). Sparkles, crop and pencil use offsets 0, 1 and 2.
 */
using UnityEngine;

public class CropManager : MonoBehaviour {
	
	//TEXTURE CROP FUNCTION
	public static Texture2D CropTexture(Texture2D originalTexture, Rect cropRect)
	{
		// x is clamped first so the width limit below is measured from the clamped start. y and
		// height follow the same order.
		cropRect.x=Mathf.Clamp(cropRect.x,0,originalTexture.width);
		cropRect.width = Mathf.Clamp(cropRect.width,0,originalTexture.width-cropRect.x);
		cropRect.y=Mathf.Clamp(cropRect.y,0,originalTexture.height);
		cropRect.height=Mathf.Clamp(cropRect.height,0,originalTexture.height-cropRect.y);


		// A rectangle entirely outside the texture clamps to zero size and returns null.
		if((cropRect.height<=0)||(cropRect.width<=0))return  null;
		Texture2D newTexture = new Texture2D((int)cropRect.width, (int)cropRect.height, TextureFormat.ARGB32, false);
		// Fractional values are truncated to match the new texture size, so a 10.7-wide rectangle
		// copies 10 columns.
		Color [] data = originalTexture.GetPixels((int)cropRect.x, (int)cropRect.y, (int)cropRect.width, (int)cropRect.height);
		newTexture.SetPixels(data);
		newTexture.Apply();
		return newTexture;
		
	}

	public void CropClicked(){

		LineManager.lineManager.isPencilOn = false;
		LineManager.lineManager.isCropOn = true;
		LineManager.lineManager.isSparkleOn = false;
		// On panel 2, crop sets index 6*1+1 = 7.
		ASFImageManager.imageManager.buttonList[6*(LineManager.lineManager.imagePanelNum-1)+1] = true;
		ASFImageManager.imageManager.checkDone ();

	}

	public void PencilClicked(){

		LineManager.lineManager.isPencilOn = true;
		LineManager.lineManager.isCropOn = false;
		LineManager.lineManager.isSparkleOn = false;
		ASFImageManager.imageManager.buttonList[6*(LineManager.lineManager.imagePanelNum-1)+2] = true;
		ASFImageManager.imageManager.checkDone ();

	}

	public void SparcklesClicked(){

		LineManager.lineManager.isPencilOn = false;
		LineManager.lineManager.isCropOn = false;
		LineManager.lineManager.isSparkleOn = true;
		ASFImageManager.imageManager.buttonList[6*(LineManager.lineManager.imagePanelNum-1)] = true;
		ASFImageManager.imageManager.checkDone ();
		
	}

}
