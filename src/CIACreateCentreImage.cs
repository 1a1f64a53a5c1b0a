/*
 * Holds the six centre outline objects, the matching character images and the draggable figures.
 * GameStart resets the board: it shows the children again, clears the line, score and timer text,
 * and puts each figure back where Start found it. It also greys out the first three figures.
 * Dropping a figure calls ChangeImage, which shows only the chosen outline and measures its length
 * as objectDistance, the length a trace must reach in calcScore. glassBtnClicked unlocks one
 * greyed figure per call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CIACreateCentreImage : MonoBehaviour {

	public static CIACreateCentreImage		createCentreImage;
	public	GameObject						img1;
	public	GameObject						img2;
	public	GameObject						img3;
	public	GameObject						img4;
	public	GameObject						img5;
	public	GameObject						img6;
	public	Image							sonny1;
	public	Image							sonny2;
	public	Image							sonny3;
	public	Image							sonny4;
	public	Image							sonny5;
	public	Image							sonny6;
	public  Image							sonnyStanding;
	public	Image							sparkleEffect;
	[HideInInspector]
	public	int								mActiveImage			= 0;
	public	int								figuresDrawn			= 0;
	[HideInInspector]
	public	GameObject						mActiveElement			= null;
	public	float							objectDistance			= 0.0f;
	/// <summary>
	/// Filled once in Start, in the order GetComponentsInChildren returns, and read back by index
	/// in GameStart.
	/// </summary>
	public List<Vector3>					DraggbleImgArr			= new List<Vector3>();

	void Awake(){
		//get instance
		createCentreImage									= this;
	}

	void Start()
	{
		//store local position of all draggable images
		CIADragFigure[] glasses 							=  this.GetComponentsInChildren<CIADragFigure>();
		foreach (CIADragFigure glass in glasses) {
			DraggbleImgArr      							.Add(glass.gameObject.transform.localPosition);
		}
	}
	public void GameStart(){
			
		//enable all child of this object
		Transform 					children				=	this.GetComponentInChildren<Transform>();
			// GetComponentInChildren checks this object first, so it returns this transform, and
			// the loop visits its direct children and shows any that were hidden during play.
			foreach (Transform child in children) {
				child											.gameObject.SetActive(true);
			}
		CIADrawImage.drawImage.line								.SetVertexCount(0);
		CIACalculateScore.calculateScore.score					=	0;
		CIACalculateScore.calculateScore.mAwesomeScore			.text	=	string.Empty;
		CIATimerScript.timerScript.timeText						.text	=	string.Empty;
		CIATimerScript.timerScript.time							= 	40;
		sparkleEffect											.gameObject.SetActive(false);
		CIATimerScript.timerScript.mSonnyPopUpImage				.SetActive(false);
		CIADrawImage.drawImage.pourMilk.enableEmission			=	false;	//Milk Effect	
		img1.GetComponent<CIAGetObjectChildren>()				.OnGameStart();
		img2.GetComponent<CIAGetObjectChildren>()				.OnGameStart();
		img3.GetComponent<CIAGetObjectChildren>()				.OnGameStart();
		img4.GetComponent<CIAGetObjectChildren>()				.OnGameStart();
		img5.GetComponent<CIAGetObjectChildren>()				.OnGameStart();
		img6.GetComponent<CIAGetObjectChildren>()				.OnGameStart();

		//reset order of draggable images
		CIADragFigure[] glasses 								= this.GetComponentsInChildren<CIADragFigure>();
		int						n								= 0;//loop variable used to iterate through the DraggbleImgArr
		foreach (CIADragFigure glass in glasses) {
			// Index n pairs each figure with the position stored for it in Start, which holds only
			// while the order and count of figures found stay the same.
			glass.transform.localPosition					=	DraggbleImgArr[n];//transform vector to localPosition property
			// After this, figures 0 to 2 stay disabled and grey until glassBtnClicked unlocks them
			// one at a time.
			if(n < 3){//disable and grey out the first three draggable items
				glass.enabled								=	false;
				glass.GetComponent<Image>()					.color = new Color (0.5f, 0.5f, 0.5f, 0.9f);
				}
			++n;
		}

		//turn off all sonny image object
		sonny1													.gameObject.SetActive(false);
		sonny2													.gameObject.SetActive(false);
		sonny3													.gameObject.SetActive(false);
		sonny4													.gameObject.SetActive(false);
		sonny5													.gameObject.SetActive(false);
		sonny6													.gameObject.SetActive(false);
		}
	public void ChangeImage(int imageNo){
		mActiveImage											= imageNo;
		// Numbers outside 1 to 6 keep the previous mActiveElement.
		switch (mActiveImage) {
		case 1:
			mActiveElement										=	img1;
			break;
		case 2:
			mActiveElement										=	img2;
			break;
		case 3:
			mActiveElement										=	img3;
			break;
		case 4:
			mActiveElement										=	img4;
			break;
		case 5:
			mActiveElement										=	img5;
			break;
		case 6:
			mActiveElement										=	img6;
			break;
		default:
			break;
		}
		if (mActiveImage != 0) {

			//disable all image object
			img1												.SetActive (false);
			img2												.SetActive (false);
			img3												.SetActive (false);
			img4												.SetActive (false);
			img5												.SetActive (false);
			img6												.SetActive (false);

			//enable only active image
			mActiveElement										.SetActive (true);
		
			// Reset before summing so each selection measures only its own outline.
			objectDistance										= 0.0f;

		
			// Sums the straight-line gaps between consecutive children, giving an open path of
			// childCount - 1 segments; children at (0,0,0), (3,0,0) and (3,4,0) give 3 + 4 = 7.
			// childArray must hold at least childCount entries.
			for (int i = 0; i < createCentreImage.mActiveElement.transform.childCount - 1; ++i) {
				objectDistance									+= Vector3.Distance (mActiveElement					.
				                                                                     GetComponent<CIAGetObjectChildren>	()
				                                                                     .childArray[i]						.
				                                                                     transform							.position,
				                                                                     mActiveElement						.
				                                                                     GetComponent<CIAGetObjectChildren>	()
				                                                                     .childArray[i + 1]					.
				                                                                     transform							.position);
			}
		}
	}
	public void glassBtnClicked(){
		CIADragFigure[] 										glasses = GetComponentsInChildren<CIADragFigure>();
		// Walks back from the last figure and enables only the first disabled one it meets,
		// restoring full white. After GameStart, successive clicks therefore unlock figures 2, 1
		// and then 0; if none is disabled, nothing changes.
		for (int i = glasses.Length - 1; i >= 0; --i) {
			CIADragFigure glass = glasses[i];
			if (!glass.enabled) {
				glass.enabled = true;
				glass.GetComponent<Image>().color =  new Color (1.0f, 1.0f, 1.0f, 1.0f);
				break;
			}
		}
	}
}
