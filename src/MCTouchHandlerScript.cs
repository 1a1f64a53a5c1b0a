/*
 * Moves elements between a palette, the shared MCDraggableElement and the grid's blocks on pointer
 * down and up, and asks MCGridManager to recheck after every change.
 */
using UnityEngine;





public class MCTouchHandlerScript : MonoBehaviour {



	public int elemId;

	/// <summary>

	/// On pointer down.

	/// </summary>


	public void OnPointerDown()
	{
		// Pressing a filled block lifts its element out, clearing the block and rechecking the
		// grid; pressing an empty block does nothing. Off a block, elemId keeps its preset value.
		MCBlockManager parentBlock = this.GetComponentInParent<MCBlockManager>();

		if(parentBlock!=null)
		{
			if(parentBlock.mElementId==0)
				return;

			elemId = parentBlock.mElementId;
			parentBlock.setImage (0);
			MCGridManager.mGridInstance.checkGrid ();
		}
		MCDraggableElement.mInstance.transform.position = this.transform.position;

		MCDraggableElement.mInstance.isDragOn =  true;
		MCDraggableElement.mInstance.setSprite(elemId);
	}
	public void OnPointerUp()
	{
		if(!MCDraggableElement.mInstance.isDragOn)
			return;
		MCDraggableElement.mInstance.isDragOn = false;

		// Finds the block nearest the dragged element. A drop counts only within 1 unit of it and
		// only onto an empty block; otherwise the element is discarded, and the draggable always
		// returns to the origin.
		float minDist = Vector3.Distance (MCDraggableElement.mInstance.transform.position, MCGridManager.mGridInstance.mBlockArr [0].transform.position);
		int minIndex = 0;
		for (int i = 0; i < MCGridManager.mGridInstance.mBlockArr.Length; ++i) {
			if (minDist > Vector3.Distance (MCDraggableElement.mInstance.transform.position, MCGridManager.mGridInstance.mBlockArr [i].transform.position)) {
				minDist = Vector3.Distance (MCDraggableElement.mInstance.transform.position, MCGridManager.mGridInstance.mBlockArr [i].transform.position);
				minIndex = i;
			}
		}
		if (minDist < 1f) {
			if (MCGridManager.mGridInstance.mBlockArr [minIndex].mElementId == 0) {
				MCGridManager.mGridInstance.mBlockArr [minIndex].setImage (MCDraggableElement.mInstance.mElementId);
				MCGridManager.mGridInstance.correctBlock = MCGridManager.mGridInstance.mBlockArr [minIndex];
				MCGridManager.mGridInstance.checkGrid();
			}
		}
		MCDraggableElement.mInstance.transform.position = new Vector3(0f,0f,0f);
	}
}
