/*
 * Turns a left-mouse drag into a drawn line that fills a milk gauge. While the scene is
 * interactable and an image is active, each new cursor point inside a fixed screen rectangle
 * extends a LineRenderer, lengthens the stroke and updates the nearest distance to each child
 * point of the active element. The stroke length, scaled per image, sets the fill. Releasing the
 * button stops the pour, asks CIACalculateScore to score, and may call Win.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CIADrawImage : MonoBehaviour {

	public static CIADrawImage drawImage;
	public LineRenderer line;
	bool isMousePressed;
	List<Vector3> pointsList;
	public Vector3 mousePos;
	/// <summary>
	/// A rectangle in screen pixels, about the middle 41% by 58% of the screen, fixed from the
	/// screen size when the component is created. Both the stroke's start and the current cursor
	/// must lie inside it.
	/// </summary>
	Rect centerRect = new Rect (Screen.width * 0.3f, Screen.height * 0.2f, Screen.width * 0.41f, Screen.height * 0.58f);
	public Vector3 lastPosition;
	public bool imageLock;
	public float travelledDistance;
	public bool isSceneInteractable = false;
	/// <summary>
	/// Maps each child point position of the active element to the closest the cursor has come to
	/// it in the current stroke. It is cleared on press and seeded with 1000 on the first accepted
	/// point.
	/// </summary>
	public Hashtable pointsDistTable = new Hashtable ();
	public int counter = 0;
	public UnityEngine.UI.Image calroriaMilk;
	public ParticleSystem pourMilk;
	public float lastFillAmount = 0f;
	Vector3 initialMousePos;
	
	void Awake(){
		lastPosition = new Vector3 (0, 0, 0);
		drawImage = this;
		line = gameObject.AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		line.SetVertexCount(0);
		line.SetWidth(0.1f, 0.1f);
		Color c = new Color(0.7647059f, 0.63529414f, 0.54509807f,1);
		line.SetColors(c, c);
		isMousePressed = false;
		pointsList = new List<Vector3>();
		calroriaMilk.fillAmount = 0;
		pourMilk.enableEmission = false;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			travelledDistance = 0;
			isMousePressed = true;
			// A new press starts a fresh stroke: distance, points and the nearest-distance table
			// are reset, and the press position is kept for the rectangle check.
			pointsList.RemoveRange (0,pointsList.Count);
			pointsDistTable.Clear();
			initialMousePos = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp (0)) {
			lastPosition = new Vector3(0,0,0);
			isMousePressed = false;
			Debug.Log (calroriaMilk.fillAmount);
			pourMilk.enableEmission = false;
			CIACalculateScore.calculateScore.calcScore ();

			// A win on release needs a full gauge with isSceneInteractable false.
			if(calroriaMilk.fillAmount >= 1 && !isSceneInteractable)
			{
				CIAButtonManager.mBtnManager.Win();
			}
		}

		if (isMousePressed && CIACreateCentreImage.createCentreImage.mActiveImage != 0 && isSceneInteractable) {
			mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			mousePos.z = 0;
			// Repeated positions are skipped, so a cursor that has not moved adds no vertex and
			// stops the pour for that frame.
			if(!pointsList.Contains(mousePos) && centerRect.Contains(Input.mousePosition) && centerRect.Contains(initialMousePos)) {
				pourMilk.enableEmission = true;
				CIAGetObjectChildren objectChildren = CIACreateCentreImage.createCentreImage.mActiveElement.GetComponent<CIAGetObjectChildren>();
				if(pointsDistTable.Count == 0){
					for(int k = 0;k<objectChildren.childArray.Length;k++){
						pointsDistTable.Add(objectChildren.childArray[k].transform.position,1000f);
					}
				}
				for(int h = 0;h<objectChildren.transform.childCount;h++){
					float distance = Vector3.Distance(mousePos,objectChildren.childArray[h].transform.position);
					// Keeps the minimum, so a child seeded at 1000 drops to 0.8 once the cursor
					// passes 0.8 away. The loop stops early when the cursor sits exactly on a
					// child.
					if(distance < (float)pointsDistTable[objectChildren.childArray[h].transform.position]){
						pointsDistTable[objectChildren.childArray[h].transform.position] = distance;
					}
					if(distance == 0f){
						break;
					}
				}

				CIACalculateScore.calculateScore.infoText.enabled = false;
				pointsList.Add(mousePos);
				line.SetVertexCount(pointsList.Count);
				line.SetPosition(pointsList.Count-1,pointsList[pointsList.Count-1]);
				travelledDistance += Vector3.Distance(lastPosition,mousePos);
				lastPosition = mousePos;
				imageLock = false;

				// Each case scales the fill so that tracing the full objectDistance adds a fixed
				// share, from 0.6 for image 1 down to 0.1 for image 6. For example, image 2 with
				// objectDistance 10 and travelled 4 gives 4/10/2 = 0.2 plus lastFillAmount.
				// Updates stop once the fill passes its share, so the last step can overshoot it.
				switch(CIACreateCentreImage.createCentreImage.mActiveImage)
				{
				case 1:
					if(calroriaMilk.fillAmount<0.6+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/1.66666666f + lastFillAmount;
					}
					break;
				case 2:
					if(calroriaMilk.fillAmount<0.5+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/2 + lastFillAmount;
					}
					break;
				case 3:
					if(calroriaMilk.fillAmount<0.4+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/2.5f + lastFillAmount;
					}
					break;
				case 4:
					if(calroriaMilk.fillAmount<0.3+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/3.33333333f + lastFillAmount;
					}
					break;
				case 5:
					if(calroriaMilk.fillAmount<0.2+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/5 + lastFillAmount;
					}
					break;
				case 6:
					if(calroriaMilk.fillAmount<0.1+lastFillAmount)
					{
						calroriaMilk.fillAmount = (travelledDistance/CIACreateCentreImage.createCentreImage.objectDistance)/10 + lastFillAmount;
					}
					break;
				}
				// A full gauge shows the sparkle and halts the pour even while the button stays
				// down.
				if(calroriaMilk.fillAmount >= 1)
				{
					CIACreateCentreImage.createCentreImage.sparkleEffect.gameObject.SetActive(true);
					pourMilk.enableEmission = false;
				}
			} else {
				pourMilk.enableEmission = false;
			}
		}
	}
}
