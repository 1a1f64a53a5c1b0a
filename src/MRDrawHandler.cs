/*
 * Turns mouse drags across the letter grid into words. While the left button is held inside the
 * grid area, each new cursor position extends a drawn line and is snapped to the nearest block,
 * which is highlighted and has its letter appended to the shown word. On release the selected
 * letters are joined, the line and highlights are cleared, and the word is checked first against
 * the grid manager's fixed words and then against a word list loaded once from a text resource. A
 * word that scores makes the grid manager reshuffle. The grid manager's static instance must exist
 * before Update runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MRDrawHandler : MonoBehaviour {

	public static MRDrawHandler drawHandler;
	private LineRenderer line;
	public bool isMousePressed;
	private Color lineColor = new Color(0f,240f/255f,0f);
	private List<Vector2> pointsList;
	private List<MRBlockManager> SelectedBox;
	private List<string> finalWords;
	public Vector3 lastPosition;
	private bool isDrawing;
	/// <summary>
	/// Shared by all instances and loaded only in the first Awake; each entry is one line of the
	/// WordList resource.
	/// </summary>
	private static string[] mWords;

	private Rect centerRect;
	public RectTransform mGridRect;
	public UnityEngine.UI.Image mAwesomePopUp;

	private void Awake(){
		if (mWords ==null) {
			TextAsset txtFile = Resources.Load ("WordList") as TextAsset;

			mWords = txtFile.text.Split ('\n');
		}

		lastPosition = new Vector3 (0, 0, 0);
		drawHandler = this;
		line = gameObject.AddComponent<LineRenderer>();
		line.material = new Material(Shader.Find("Mobile/Particles/Alpha Blended"));
		line.SetVertexCount(0);
		line.SetWidth(0.1f, 0.1f);
		line.SetColors(lineColor, lineColor);

		isMousePressed = false;

		pointsList = new List<Vector2>();
		SelectedBox = new List<MRBlockManager>();

		mAwesomePopUp.gameObject.SetActive (false);
	}



	private void Update(){

		if (Input.GetMouseButtonDown (0)) {
			isMousePressed = true;
			MRGridManager.mGridInstance.HideHint();
			MRGridManager.mGridInstance.mFixedWordDisplay.text = string.Empty;
			MRGridManager.mGridInstance.Bubble.gameObject.SetActive(false);
		}
		else if(Input.GetMouseButtonUp(0)){

			lastPosition = new Vector3(0,0,0);
			isMousePressed = false;

			string word = string.Empty;
			for(int i=0;i<SelectedBox.Count;i++){
				word+= SelectedBox[i].character.text;
			}
			isDrawing = false;
			line.SetVertexCount(0);
			pointsList.Clear();
			line.SetColors(lineColor,lineColor);

			for(int j=0;j<SelectedBox.Count;j++){
				SelectedBox[j].image.color = Color.white;
			}
			SelectedBox.Clear();

			MRGridManager.mGridInstance.mWordDisplay.text = string.Empty;
			if(IsWordCorrect(word)){
				MRGridManager.mGridInstance.shuffleGrid();
			}
		}

		// The grid's anchored position and size are given for a 960 by 600 layout and scaled to
		// the current screen; for example, x = 480 on a 1920 pixel wide screen gives 960 pixels.
		centerRect = new Rect (Screen.width * mGridRect.anchoredPosition.x/960,Screen.height*mGridRect.anchoredPosition.y/600,Screen.width*mGridRect.sizeDelta.x/960,Screen.height*mGridRect.sizeDelta.y/600);
		// Leaving the grid area ends the press, so no more points are collected until the button
		// is pressed again.
		if (!centerRect.Contains (Input.mousePosition)) {
			isMousePressed = false;
		}

		if(isMousePressed){

			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mousePos.z = 0;

			// Skipping a repeated position stops a cursor that is held still from adding duplicate
			// vertices.
			if (!pointsList.Contains(mousePos) && centerRect.Contains(Input.mousePosition)) {
				pointsList.Add (mousePos);
				OnBoxCollide(mousePos);
				// The line only grows once at least one block has been selected in this drag.
				if(isDrawing){
					line.SetVertexCount(pointsList.Count);
					line.SetPosition(pointsList.Count-1, pointsList[pointsList.Count-1]);
					lastPosition = mousePos;
				}
			}

		} 
	}

	/// <summary>
	/// Scans every block for the one nearest to pos, starting from block 0, and replaces the best
	/// only on a strictly shorter distance, so a tie keeps the lower index.
	/// </summary>
	public void OnBoxCollide(Vector2 pos){


		int closestBoxIndex = 0;
		float shortestDist =Vector2.Distance (pos, MRGridManager.mGridInstance.mBlockArr [0].transform.position);
		for(int i=0;i<MRGridManager.mGridInstance.mBlockArr.Length;i++){
			float nextDist = Vector2.Distance (pos, MRGridManager.mGridInstance.mBlockArr[i].transform.position);

			if(shortestDist>nextDist){
				shortestDist =Vector2.Distance (pos, MRGridManager.mGridInstance.mBlockArr [i].transform.position);
				closestBoxIndex = i;
			}
		}

			// A block counts only within 0.75 world units and only once per drag, so a word can't
			// reuse a letter.
			if(shortestDist<0.75f && !SelectedBox.Contains(MRGridManager.mGridInstance.mBlockArr[closestBoxIndex])){
				SelectedBox.Add(MRGridManager.mGridInstance.mBlockArr[closestBoxIndex]);
				isDrawing = true;
				MRGridManager.mGridInstance.mBlockArr [closestBoxIndex].image.color = new Color (240f/255f, 205f/255f, 100f/255f);

				MRGridManager.mGridInstance.mWordDisplay.text+= MRGridManager.mGridInstance.mBlockArr[closestBoxIndex].character.text;

			}
	}

	/// <summary>
	/// A fixed word scores 2 per letter plus 20, so MILK gives 28; a word-list word scores 5 per
	/// letter, so a 4-letter word gives 20. The fixed-word check is an exact, case-sensitive match.
	/// </summary>
	private bool IsWordCorrect(string word){

		if (MRGridManager.mGridInstance.FixedWords.Contains(word)) {
			MRGridManager.mGridInstance.Score += 2*word.Length;
			MRGridManager.mGridInstance.Score+=20;
			MRGridManager.mGridInstance.Bubble.gameObject.SetActive(true);
			MRGridManager.mGridInstance.mFixedWordDisplay.text = "YOU FOUND "+word+"! AWESOME!!";
			MRGridManager.mGridInstance.mScoreTxt.text = "AWESOME SCORE : "+MRGridManager.mGridInstance.Score.ToString();
			MRGridManager.mGridInstance.mPopup.SetTrigger("trig");
			return true;
		}else if(stringContains(mWords,word)){
			int scoreIncrement = word.Length;
			MRGridManager.mGridInstance.Score+=5*scoreIncrement;
			MRGridManager.mGridInstance.mScoreTxt.text = "AWESOME SCORE : "+MRGridManager.mGridInstance.Score.ToString();
			mAwesomePopUp.gameObject.SetActive(true);
			Invoke("AwesomePopUpOff",1.5f);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Linear search in which text is lowercased before each comparison, so only lowercase list
	/// entries can match.
	/// </summary>
	private bool stringContains(string[] array,string text){
		foreach (string s in array) {
			if(s.Equals(text.ToLower())){
				return true;
			}		
		}
		return false;
	}

	public void AwesomePopUpOff(){
		mAwesomePopUp.gameObject.SetActive (false);
	}

}
