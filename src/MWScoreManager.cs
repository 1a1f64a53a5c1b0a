/*
 * Turns the end-of-round layout into a score and hands it to the win screen. CalcScore adds up how
 * far each numbered item is from its matching target child of ElementObjectPos, then divides that
 * total into MWDragFigure's base score.
 */
using UnityEngine;
public class MWScoreManager : MonoBehaviour 
{
	public static MWScoreManager scoreManager;
	
	float distance;
	public float awesomeScore;

	void Awake()
	{
		scoreManager = this;
	}

	public void CalcScore()
	{
		distance = 0;
		GameObject FinalPositions = MWGameScript.gameScript.ElementObjectPos;
	
		// Child i is paired with item i+1; children past the eighth add nothing.
		for (int i=0; i<FinalPositions.transform.childCount; i++)
		{
			switch(i)
			{
			case 0:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item1.transform.position);
				break;
			case 1:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item2.transform.position);
				break;
			case 2:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item3.transform.position);
				break;
			case 3:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item4.transform.position);
				break;
				
			case 4:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item5.transform.position);
				break;
			case 5:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item6.transform.position);
				break;
			case 6:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item7.transform.position);
				break;
			case 7:
				distance += Vector3.Distance(FinalPositions.transform.GetChild(i).transform.position,MWGameScript.gameScript.item8.transform.position);
				break;
			}

		}
		print (distance);
		// Closer items give a higher score: a base of 240 with a total distance of 4 gives 240 *
		// 1.25 = 300. Items that were never dropped still count from wherever they sit.
		awesomeScore = MWDragFigure.baseScore * (5/distance);
		MWWinScreenScript.winObject.winScore();
	}


}
