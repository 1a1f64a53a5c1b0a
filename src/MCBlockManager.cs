/*
 * Holds a grid cell's row, column and element ID and shows the matching sprite from the shared
 * MCDraggableElement instance.
 */
using UnityEngine;

public class MCBlockManager : MonoBehaviour {

	public UnityEngine.UI.Image image;
	public int row,column;
	public int mElementId = 0;	//0 to 4

	public void setImage(int elemId)
	{
		mElementId = elemId;
		// IDs outside 0 to 4 are stored but leave the sprite unchanged.
		switch(mElementId)
		{
		case 0:
			image.sprite = MCDraggableElement.mInstance.defaultSpr;
			break;
		case 1:
			image.sprite = MCDraggableElement.mInstance.item1;
			break;
		case 2:
			image.sprite = MCDraggableElement.mInstance.item2;
			break;
		case 3:
			image.sprite = MCDraggableElement.mInstance.item3;
			break;
		case 4:
			image.sprite = MCDraggableElement.mInstance.item4;
			break;
		}
	}
}
