/*
 * Paints sparkles while LineManager's sparkle tool is on. Every frame that the mouse button is
 * held inside LineManager.gamePlayCenterRect, one sparkle prefab is spawned under the current
 * image's sparkle layer. Mouse-down and mouse-up toggle canDraw, and LineManager clears it when
 * switching images.
 */
using System;
using UnityEngine;

public class SparcklesPatchManager : MonoBehaviour {
	public static SparcklesPatchManager mSparcklesPatchManager;

	public GameObject sparckesPrefab,sparkleImage1,sparkleImage2;
	[HideInInspector]
	public bool canDraw = true;

	public void Awake()
	{
		mSparcklesPatchManager = this;	
	}

	void Update () {
		if (LineManager.lineManager.isSparkleOn) {
			if (Input.GetMouseButtonDown (0)) {
				canDraw = true;
			} else if (Input.GetMouseButtonUp (0)) {
				canDraw = false;
			}
			// Both the rect and Input.mousePosition are in screen pixels. One sparkle is spawned
			// per frame, so sparkle density depends on frame rate.
			if(LineManager.lineManager.gamePlayCenterRect.Contains(Input.mousePosition) && canDraw){
				drawPlacePoint();
			}
		}
	}
	
	private void drawPlacePoint() {
		GameObject placePoint;
		placePoint = Instantiate (sparckesPrefab, Input.mousePosition, Quaternion.identity) as GameObject;
		if(LineManager.lineManager.imagePanelNum == 1){
			// With worldPositionStays false the local values are kept. The scale and world
			// position are then set explicitly below. On image 3 the sparkle stays unparented.
			placePoint.transform.SetParent (sparkleImage1.transform,false);
		} else if (LineManager.lineManager.imagePanelNum == 2) {
			placePoint.transform.SetParent (sparkleImage2.transform,false);
		}
		placePoint.transform.localScale = new Vector3(1f,1f,1f);
		Vector3 wantedPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// z is forced to 0 so every sparkle lies on the same plane, whatever depth
		// ScreenToWorldPoint returns.
		wantedPos.z = 0;

		placePoint.transform.position = wantedPos;
	}
}
