/*
 * Adds a LineRenderer at Awake. While the pencil tool is on, it appends the pointer's world
 * position as a vertex on each frame the pointer is inside LineManager's play rectangle. Drawing
 * stops for good after the first mouse release, because canDraw is never set back to true.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawLine : MonoBehaviour {

	public static DrawLine drawLine;

	private LineRenderer line;
	private List<Vector3> pointsList;
	private Vector3 mousePos;
	private bool canDraw = true;
	
	struct myLine{
		
		public Vector3 StartPoint;
		public Vector3 EndPoint;
		
	};

	// Use this for initialization
	void Awake () {
		drawLine = this;

		line = gameObject.AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		line.SetVertexCount(0);
		line.SetWidth(0.1f, 0.1f); //thickness of line
		// The starting colour comes from ColorManager when Awake runs. A mouse press switches it
		// to blue.
		line.SetColors(ColorManager.mLineColor, ColorManager.mLineColor);
		
		line.useWorldSpace = true;
		pointsList = new List<Vector3>();
	}

	
	// Update is called once per frame
	void Update () {

		if (!canDraw || !LineManager.lineManager.isPencilOn)
						return;
		if (Input.GetMouseButtonDown (0)) {		
			line.SetColors(Color.blue, Color.blue);
				}else if (Input.GetMouseButtonUp (0)) {
						canDraw = false;
				}
				
			{
				// Points are added on every frame the pointer is inside the rectangle, pressed or
				// not, up to and including the frame of the first release.
				if(LineManager.lineManager.gamePlayCenterRect.Contains(Input.mousePosition))
				{
					mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					// z is set to 0 so all points lie on one plane regardless of camera distance.
					mousePos.z = 0;
					
					// Exact duplicates are skipped, so a pointer that does not move adds no
					// vertices.
					if (!pointsList.Contains (mousePos)) {
						
						pointsList.Add (mousePos);
						line.SetVertexCount (pointsList.Count);
						line.SetPosition (pointsList.Count - 1, pointsList [pointsList.Count - 1]);
					}
				}
			}
	}

}
