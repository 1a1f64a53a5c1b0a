/*
 * Cycles a shared frame number through three frame images on each button press. It shows the
 * matching image, records the frame for the picture panel that LineManager reports, and flags that
 * step in ASFImageManager's button list before asking it to check completion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrameManager : MonoBehaviour
{

    public List<Image> frameImages;

    public static FrameManager mFrameManager;
    int frameNum;
    public int Image1Frame, Image2Frame, Image3Frame;

    void Start()
    {
        mFrameManager = this;
    }

    public void ButtonClicked()
    {
        // Hiding all three first leaves only the image picked below visible.
        frameImages[0].gameObject.SetActive(false);
        frameImages[1].gameObject.SetActive(false);
        frameImages[2].gameObject.SetActive(false);

        // frameNum starts at 0, so turning it into 3 here makes the first click go to the 3 branch
        // and show frame 1.
        if (frameNum == 0)
        {
            frameNum = 3;
        }

        if (frameNum == 1)
        {
            frameNum = 2;
            frameImages[1].gameObject.SetActive(true);
        }
        else if (frameNum == 2)
        {
            frameNum = 3;
            frameImages[2].gameObject.SetActive(true);
        }
        else if (frameNum == 3)
        {
            frameNum = 1;
            frameImages[0].gameObject.SetActive(true);
        }

        // frameNum is shared, so switching picture continues the cycle.
        if (LineManager.lineManager.imagePanelNum == 1)
        {
            Image1Frame = frameNum;
        }
        else if (LineManager.lineManager.imagePanelNum == 2)
        {
            Image2Frame = frameNum;
        }
        else if (LineManager.lineManager.imagePanelNum == 3)
        {
            Image3Frame = frameNum;
        }

        // Each picture owns six slots in buttonList and slot 4 is this frame step; panel 2 gives
        // 6*1+4 = 10.
        ASFImageManager.imageManager.buttonList[6 * (LineManager.lineManager.imagePanelNum - 1) + 4] = true;
        ASFImageManager.imageManager.checkDone();
    }
}
