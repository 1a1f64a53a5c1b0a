/*
 * Makes an object follow the cursor while dragging is on, but only while the cursor is inside the
 * game's grid rectangle, which is scaled from a 960 by 600 layout. ItemTouched and ItemReleased
 * switch the drag on and off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MWDragElementsInside1 : MonoBehaviour
{
	Vector3 mousePos2D;

	Vector3 pos;

	Vector3 initialPos;

	public bool isDragOn;

	public Hashtable pointsDistTable = new Hashtable();



	/// <summary>
	/// OnGUI can run several times per frame; each pass only moves the object to the cursor, so the
	/// extra passes do no harm.
	/// </summary>
	void OnGUI(){

		Rect centerRect = new Rect (Screen.width * MWGameScript.gameScript.mGridRect2.anchoredPosition.x/960,Screen.height*MWGameScript.gameScript.mGridRect2.anchoredPosition.y/600,Screen.width*MWGameScript.gameScript.mGridRect2.sizeDelta.x/960,Screen.height*MWGameScript.gameScript.mGridRect2.sizeDelta.y/600);


		if (isDragOn) {
			if (centerRect.Contains (Input.mousePosition)) {
				
				mousePos2D = Input.mousePosition;
				
				// Sets the depth to the camera's negated z, which places the converted point on
				// the z = 0 plane when the camera looks along +z.
				mousePos2D.z = - Camera.main.transform.position.z;
				
				Vector3 mousePos3D = Camera.main.ScreenToWorldPoint (mousePos2D);
				
				pos = transform.position;
				
				pos.x = mousePos3D.x;
				
				pos.y = mousePos3D.y;
				
				transform.position = pos;
			}

		}
	}


	public void ItemTouched()
	{
		isDragOn = true;
	}
	
	
	public void ItemReleased()
	{
		isDragOn = false;

		// pos holds the last position reached inside the grid area, so the object stays there
		// after release.
		transform.position = pos;
	}
}
