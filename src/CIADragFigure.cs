/*
 * Lets a figure be dragged onto the centre area. TouchMoved starts a drag unless imageLock is set,
 * and Update then makes the figure follow the pointer in x and y. On release, TouchEnded either
 * accepts a drop inside centerRect or sends the figure back to where it stood at Start. An
 * accepted drop hides the figure, locks further drags, switches the centre outline through
 * ChangeImage and opens the scene to tracing. mouseOver, mouseOut and the drag calls swap the
 * standing character for the image that matches the figure.
 */
using UnityEngine;
//Script to deal with dragging of the Concentric Images
//for e.g.Images of Glasses, Buckets,Cups etc,.
public class CIADragFigure : MonoBehaviour {

	public bool							isDragOn				=	false;
	private Vector3						mousePos2D;
	private Vector3						pos;
	private Vector3						initialPos;
	/// <summary>
	/// Screen-pixel area from 30% to 71% of the width and 20% to 78% of the height, e.g. x 576 to
	/// 1363 and y 216 to 842 on 1920 by 1080. It is computed once when the component is created, so
	/// a later change of resolution does not move it.
	/// </summary>
	private Rect						centerRect				=	new Rect(Screen.width * 0.30f, Screen.height * 0.20f,
	                                                                 		Screen.width * 0.41f, Screen.height * 0.58f);
	private	UnityEngine.UI.Image		mActiveElementSonny;

	// Use this for initialization
	void Start () 
	{
		initialPos 											= transform.position;
	}
	void Update()
	{
		if (enabled&&isDragOn) {//dragging
			mousePos2D										= Input.mousePosition;
			// The camera's negated z is used as the depth, so ScreenToWorldPoint returns a point
			// on the z = 0 plane when the camera looks along +z; a camera at z = -10 gives a depth
			// of 10.
			mousePos2D.z									= - Camera.main.transform.position.z;
			var	mousePosWorld								= Camera.main.ScreenToWorldPoint (mousePos2D);
			
			// Only x and y are copied, so the figure keeps its own depth.
			pos												= transform.position;
			pos.x											= mousePosWorld.x;
			pos.y											= mousePosWorld.y;
			transform.position								= pos;
		}
	}
	public void mouseOver(int elementDraged){//while hovering
		changeSonnyImage 									(elementDraged);
		CIACreateCentreImage.createCentreImage.sonnyStanding.gameObject.SetActive(false);
	}
	public void mouseOut(){//after hovering
		// Relies on mouseOver or TouchMoved having already chosen mActiveElementSonny.
		mActiveElementSonny.gameObject.SetActive(false);
		CIACreateCentreImage.createCentreImage.sonnyStanding.gameObject.SetActive(true);
	}
	public void TouchMoved(int elementDraged){//called when draggable item is touched
		if (!CIADrawImage.drawImage.imageLock)	{
			isDragOn = true;
			changeSonnyImage 									(elementDraged);
			CIACreateCentreImage.createCentreImage.sonnyStanding.gameObject.SetActive(false);
		}
	}
	public void TouchEnded(int imageNo){
		// Input.mousePosition is in screen pixels, the same space as centerRect, so no conversion
		// is needed for the drop test.
		if (enabled && centerRect.Contains(Input.mousePosition) && !CIADrawImage.drawImage.imageLock) {
			CIADrawImage.drawImage.imageLock					=	true;//element cannot be dragged again
			isDragOn 											=	false;
			gameObject.SetActive								(false);
			CIACreateCentreImage.createCentreImage.figuresDrawn++;
			CIACreateCentreImage.createCentreImage.ChangeImage	(imageNo);
			CIACalculateScore.calculateScore.infoText.enabled	= false;
			CIADrawImage.drawImage.isSceneInteractable 			=	true;//now scene is interactable		
			CIADrawImage.drawImage.line							.SetVertexCount(0);
			mActiveElementSonny									.gameObject.SetActive(false);
			CIACreateCentreImage.createCentreImage.sonnyStanding.gameObject.SetActive(true);
		}
		else if (!CIADrawImage.drawImage.imageLock) {//dropped outside the container, move back
			isDragOn 											=	false;
			transform											.position = initialPos;
			mActiveElementSonny									.gameObject.SetActive(false);
			CIACreateCentreImage.createCentreImage.sonnyStanding.gameObject.SetActive(true);
		}
	}
	void changeSonnyImage(int elementDragged){//change the images according to the elements
		// Cases 7 and 8 reuse the first image; any other number keeps the previous choice, which
		// is then shown again.
		switch (elementDragged) {
		case 1:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny1;		
			break;
		case 2:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny2;		
			break;
		case 3:						
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny3;		
			break;
		case 4:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny4;		
			break;
		case 5:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny5;		
			break;
		case 6:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny6;		
			break;
		case 7:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny1;		
			break;
		case 8:
			mActiveElementSonny								=	CIACreateCentreImage.createCentreImage.sonny1;		
			break;
		default:
			break;
		}
		mActiveElementSonny									.gameObject.SetActive(true);
	}
}
