/*
 * Runs one timed round of the dragging game, and other scripts reach it through the static
 * gameScript set in Awake. Start records where each draggable figure sits and hides the stars;
 * OnstartGame puts the figures back in those places, enables only the first four and hides every
 * item and pose. Update keeps the drop rectangle in screen pixels, and timeDecrease ticks once a
 * second until zero, when scoring and game over follow. PauseGame stores the remaining time in
 * static fields that timer reads to resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MWGameScript : MonoBehaviour {
	public int time;
	static int pausedTime;
	
	public static MWGameScript gameScript = null;
	
	public Text timeText;
	
	public RectTransform mGridRect;
	
	public RectTransform mGridRect2;
	
	public static bool wasPaused;
	
	[HideInInspector]public int starIndex;

	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	public GameObject item4;
	public GameObject item5;
	public GameObject item6;
	public GameObject item7;
	public GameObject item8;

	public Image SonnyStanding;
	
	public Image sonny1;
	public Image sonny2;
	public Image sonny3;
	public Image sonny4;
	public Image sonny5;
	public Image sonny6;
	public Image sonny7;
	public Image sonny8;
	
	public List<Vector3> DraggbleImgArr;

	public GameObject TwinklingStar;

	public GameObject ElementObjectPos;
	/// <summary>
	/// Rebuilt every frame in Update from mGridRect and read by MWDragFigure.TouchEnded.
	/// </summary>
	public Rect centerRect;
	void Awake() 
	{
		gameScript = this;
		
	}
	
	// Use this for initialization
	void Start () 
	{
		
		MWDragFigure[] imgChildArr = GetComponentsInChildren<MWDragFigure>();
		foreach(MWDragFigure imgDrag in imgChildArr)
		{
			// The list follows GetComponentsInChildren order, which OnstartGame relies on to send
			// each figure back to its own slot.
			DraggbleImgArr.Add(imgDrag.gameObject.transform.position);
		}
		for(int i=0; i<TwinklingStar.transform.childCount; i++)
		{
			TwinklingStar.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	void Update()
	{
		
		// Scales the rect values by Screen.width/960 and Screen.height/600; on a 1920 by 1200
		// screen an anchoredPosition of (100, 50) becomes (200, 100).
		gameScript.centerRect = new Rect(Screen.width*gameScript.mGridRect.anchoredPosition.x/960,
		                                 Screen.height*gameScript.mGridRect.anchoredPosition.y/600,
		                                 Screen.width*gameScript.mGridRect.sizeDelta.x/960,
		                                 Screen.height*gameScript.mGridRect.sizeDelta.y/600);

	}
	public void OnstartGame()
	{
		timer();

		// Returns this object's own Transform, and iterating over it walks the direct children.
		Transform children = GetComponentInChildren<Transform>();
		foreach(Transform child in children)
		{
			child.gameObject.SetActive(true);
		}
		
		// Runs after the children are reactivated, so figures that were inactive are included and
		// the order matches Start.
		MWDragFigure[] imgChildArr = GetComponentsInChildren<MWDragFigure>();
		int i=0;
		foreach(MWDragFigure imgDrag in imgChildArr)
		{
			imgDrag.transform.position = DraggbleImgArr[i];
			i++;
			// i has already been incremented here, so the fifth figure onward is disabled and
			// greyed; glassBtnClicked unlocks them one at a time.
			if(i>4)
			{
				imgDrag.enabled = false;
				imgDrag.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
				
			}
		}
		
		gameScript.item1.SetActive(false);
		gameScript.item2.SetActive(false);
		gameScript.item3.SetActive(false);
		gameScript.item4.SetActive(false);
		
		gameScript.item5.SetActive(false);
		gameScript.item6.SetActive(false);
		gameScript.item7.SetActive(false);
		
		gameScript.item8.SetActive(false);
		
		
		sonny1.gameObject.SetActive(false);
		sonny2.gameObject.SetActive(false);
		sonny3.gameObject.SetActive(false);
		sonny4.gameObject.SetActive(false);
		
		sonny5.gameObject.SetActive(false);
		sonny6.gameObject.SetActive(false);
		sonny7.gameObject.SetActive(false);
		sonny8.gameObject.SetActive(false);
		
	}
	
	public void timer()
	{
		if(!wasPaused)
		{
			time = 60;
			// A zero delay makes the first tick run at once, so the display reads 59 straight
			// away.
			InvokeRepeating("timeDecrease", 0, 1);
		}
		if(wasPaused)
		{	
			time = pausedTime;
			wasPaused=false;
			InvokeRepeating("timeDecrease", 0.5f, 1);
			MWButtonManager.btnManager.pause();
			
		}
	}
	void timeDecrease()
	{
		time--;
		timeText.text = "TIME LEFT : " + time;
		
		if(time == 30)
		{				MWDialoguemanager.mDialogue.imageOn30();
			
		}
		else if(time==10)
			
		{
			MWDialoguemanager.mDialogue.imageOn10();
			
		}
		
		if(time == 0)
		{
			CancelInvoke("timeDecrease");
			MWScoreManager.scoreManager.CalcScore();
			MWButtonManager.btnManager.GameOver();
		}
	}
	public void PauseGame()
	{
		pausedTime = time;
		wasPaused = true;
		// With no argument this stops every Invoke on this component, not only timeDecrease.
		CancelInvoke();
		MWButtonManager.btnManager.pause();
	}
	public void glassBtnClicked()
	{
		MWDragFigure[] imgChildArr = GetComponentsInChildren<MWDragFigure>();
		foreach(MWDragFigure imgDrag in imgChildArr)
		{
			// Unlocks only the first disabled figure it finds, then stops.
			if(imgDrag.enabled == false)
			{
				imgDrag.enabled = true;
				imgDrag.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				break;
			}
		}
	}
}
