/*
 * Lets the player drag one figure with the pointer and drop it on a screen area held by
 * MWGameScript. TouchMoved starts a drag, Update then moves the figure to the pointer each frame,
 * and TouchEnded either places the figure or returns it to where the drag began. A successful drop
 * hides the figure, shows the matching numbered item at its spot, adds to a shared score and
 * lights the next star. The numbered Sonny pose is shown only while the drag lasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MWDragFigure : MonoBehaviour
{
	public bool isDragOn;
	Vector3 mousePos2D;
	Vector3 pos;
	Vector3 initialPos;


	/// <summary>
	/// Static, so every figure adds to one shared total at 60 per drop; three drops give 180.
	/// </summary>
	public static int baseScore = 0;
	public Text AwesomeScoreText;
	/// <summary>
	/// Set by changeSonnyImage during TouchMoved and hidden again in TouchEnded, so TouchEnded
	/// needs a TouchMoved before it.
	/// </summary>
	UnityEngine.UI.Image mActiveElementSonny;
	void OnEnable() {

		gameObject.SetActive(true);
	}

	
	// Update is called once per frame
	void Update ()
	{
		if (isDragOn)
		{
			mousePos2D = Input.mousePosition;
			// ScreenToWorldPoint reads z as distance from the camera, so negating the camera's z
			// places the point at that depth in front of it.
			mousePos2D.z = -Camera.main.transform.position.z;
			Vector3 mousePos3D = Camera.main.ScreenToWorldPoint(mousePos2D);

			pos = transform.position;
			
			// Only x and y follow the pointer; the figure keeps its own z.
			pos.x = mousePos3D.x;
			pos.y = mousePos3D.y;
			transform.position = pos;
		}
	}
	public void TouchMoved(int elementDraged)
	{
		// Remembered so that a drop outside the target can put the figure back.
		initialPos = transform.position;
		
		isDragOn = true;
		print ("touched!!!!");
		changeSonnyImage(elementDraged);
		MWGameScript.gameScript.SonnyStanding.gameObject.SetActive(false);
	}
	public void TouchEnded(int elementDragged)
	{
		// centerRect is kept in screen pixels, like Input.mousePosition, so the two compare
		// directly; a disabled figure always takes the return path.
		if (this.enabled && MWGameScript.gameScript.centerRect.Contains(Input.mousePosition))
		{
			
			isDragOn = false;
			
			transform.position = pos;
			gameObject.SetActive(false);
			changeImage(elementDragged);
			
			
			mActiveElementSonny.gameObject.SetActive(false);
			MWGameScript.gameScript.SonnyStanding.gameObject.SetActive(true);
			// starIndex picks the next child of TwinklingStar and rises by one per drop.
			MWGameScript.gameScript.TwinklingStar.transform.GetChild(MWGameScript.gameScript.starIndex).gameObject.SetActive(true);
			MWGameScript.gameScript.starIndex++;
		}
		else
		{
			isDragOn = false;
			
			transform.position = initialPos;
			
			mActiveElementSonny.gameObject.SetActive(false);
			MWGameScript.gameScript.SonnyStanding.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Expects a value from 1 to 8; each value picks one item, shows it where this figure was
	/// dropped and adds 60.
	/// </summary>
	void changeImage(int elementDragged)
	{
		GameObject item = null;
		
		switch(elementDragged)
		{
		case 1:
			item = MWGameScript.gameScript.item1;
			baseScore+=60;
			
			break;
		case 2:
			item = MWGameScript.gameScript.item2;
			baseScore+=60;
			
			break;
		case 3:
			item = MWGameScript.gameScript.item3;
			baseScore+=60;
			
			break;
		case 4:
			item = MWGameScript.gameScript.item4;
			baseScore+=60;
			
			break;
		case 5:
			item = MWGameScript.gameScript.item5;
			baseScore+=60;
			
			break;
		case 6:
			item = MWGameScript.gameScript.item6;
			baseScore+=60;
			
			break;
		case 7:
			item = MWGameScript.gameScript.item7;
			baseScore+=60;
			
			break;
		case 8:
			item = MWGameScript.gameScript.item8;
			baseScore+=60;
			
			break;
			
			
		}
		item.SetActive(true);
		item.transform.position = transform.position;
		
	}
	void changeSonnyImage(int elementDragged)
	{
		
		
		switch(elementDragged)
		{
		case 1:
			mActiveElementSonny = MWGameScript.gameScript.sonny1;
			break;
		case 2:
			mActiveElementSonny = MWGameScript.gameScript.sonny2;
			break;
		case 3:
			mActiveElementSonny = MWGameScript.gameScript.sonny3;
			break;
		case 4:
			mActiveElementSonny = MWGameScript.gameScript.sonny4;
			break;
		case 5:
			mActiveElementSonny = MWGameScript.gameScript.sonny5;
			break;
		case 6:
			mActiveElementSonny = MWGameScript.gameScript.sonny6;
			break;
		case 7:
			mActiveElementSonny = MWGameScript.gameScript.sonny7;
			break;
		case 8:
			mActiveElementSonny = MWGameScript.gameScript.sonny8;
			break;
		}
		mActiveElementSonny.gameObject.SetActive(true);
		
	}
	
}
