/*
 * Clears every completion flag in ASFImageManager's button list, then gives two selection buttons
 * the sprites that match the tags of its first two doodle images. OnGameStart dereferences
 * ASFImageManager.imageManager and reads doodleImagesList entries 0 and 1, so that reference must
 * be set and the list must hold at least two items.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSelectionpanel : MonoBehaviour
{
    public Image mBtnImgOne;
    public Image mBtnImgTwo;
    public Sprite imageOne;
    public Sprite imageTwo;
    public Sprite imageThree;
    public Sprite imageFour;
    public static ImageSelectionpanel imageSelectionpanel;

    void Awake()
    {
        // Awake sets the static reference before any Start runs, so other scripts can reach this
        // panel from their own Start.
        imageSelectionpanel = this;
    }
    public void OnGameStart()
    {
        // Clearing all flags means no step counts as done when a new game starts.
        for (int i = 0; i < ASFImageManager.imageManager.buttonList.Count; i++)
        {
            ASFImageManager.imageManager.buttonList[i] = false;
        }
        Debug.Log(ASFImageManager.imageManager.doodleImagesList[0].gameObject.tag);
        Debug.Log(ASFImageManager.imageManager.doodleImagesList[1].gameObject.tag);

        // sprite is not reset before the second lookup, so a second doodle with none of the four tags
        // shows the first button's sprite.
        Sprite sprite = null;
        // The tags "one" to "four" map to imageOne to imageFour; a doodle tagged "three" puts
        // imageThree on the first button.
        if (ASFImageManager.imageManager.doodleImagesList[0].gameObject.CompareTag("one"))
        {
            sprite = imageOne;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[0].gameObject.CompareTag("two"))
        {
            sprite = imageTwo;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[0].gameObject.CompareTag("three"))
        {
            sprite = imageThree;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[0].gameObject.CompareTag("four"))
        {
            sprite = imageFour;
        }
        mBtnImgOne.sprite = sprite;

        if (ASFImageManager.imageManager.doodleImagesList[1].gameObject.CompareTag("one"))
        {
            sprite = imageOne;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[1].gameObject.CompareTag("two"))
        {
            sprite = imageTwo;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[1].gameObject.CompareTag("three"))
        {
            sprite = imageThree;
        }
        else if (ASFImageManager.imageManager.doodleImagesList[1].gameObject.CompareTag("four"))
        {
            sprite = imageFour;
        }
        mBtnImgTwo.sprite = sprite;
    }
}
