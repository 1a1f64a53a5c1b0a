/*
 * Scores a traced figure by adding up the values CIADrawImage holds for each outline point of the
 * active centre image. If the trace covered at least the outline's length while the scene accepted
 * input, a score is added and the timer is reset. Any other trace made while the scene was
 * interactable puts the milk fill back and locks the figures.
 */
using UnityEngine;
using UnityEngine.UI;

public class CIACalculateScore : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this component without a lookup; only the last
	/// instance to wake is kept.
	/// </summary>
	public static CIACalculateScore				calculateScore;
	public Text									mAwesomeScore;
	public int									score					= 0;
	public int									scr						= 0;
	public Text									infoText;
	public float								diffrnce				= 0.0f;

	void Awake()
	{
		//get instance
		calculateScore  = this;
	}

	public void calcScore(){						
			if (!CIACreateCentreImage.createCentreImage.mActiveElement || CIADrawImage.drawImage.pointsDistTable.Count == 0) {
				return;
			}
			float	childDist  = 0.0f;
			CIAGetObjectChildren childObj		= 	CIACreateCentreImage.createCentreImage.mActiveElement.GetComponent<CIAGetObjectChildren>();
			// Each child's world position is the key into pointsDistTable, so the drawing code
			// must have stored a value under each child's exact position.
			for(int i = 0; i < childObj.childArray.Length; ++i){
				childDist					+= (float)CIADrawImage.drawImage.pointsDistTable[childObj.childArray[i].transform.position];
			}
			if (CIADrawImage.drawImage.travelledDistance >= CIACreateCentreImage.createCentreImage.objectDistance
			    && CIADrawImage.drawImage.isSceneInteractable) {
				Debug.Log("Total distance: " + childDist);
				// With childDist 10, mActiveImage 2 and time 15 this gives (50 / 10) * (7 - 2) +
				// 15 * 2 = 25 + 30 = 55; lower image numbers and shorter totals score more, and
				// the int cast drops any fraction.
				int	scr					= (int)((50 / childDist) * (7 - CIACreateCentreImage.createCentreImage.mActiveImage) + (CIATimerScript.timerScript.time * 2));
				score					= score + scr;
				mAwesomeScore.text		= "AWESOME SCORE: " + score;
				CIATimerScript.timerScript.time = 40;
				CIATimerScript.timerScript.mSonnyPopUpImage.SetActive(false);
				CIADrawImage.drawImage.isSceneInteractable = false;
				infoText.text 				= "GREAT !...SELECT ANOTHER SHAPE NOW";
				infoText.enabled			= true;
				// Saving the fill here makes this the level that a later invalid trace goes back
				// to.
				CIADrawImage.drawImage.lastFillAmount 	= CIADrawImage.drawImage.calroriaMilk.fillAmount;
			} else {
			if(CIADrawImage.drawImage.isSceneInteractable)
				{
				infoText.text 				= "INVALID FIGURE !...TRY AGAIN";
				infoText.enabled			= true;
				CIADrawImage.drawImage.imageLock	= true;
				CIADrawImage.drawImage.calroriaMilk.fillAmount 	= CIADrawImage.drawImage.lastFillAmount;
				CIACreateCentreImage.createCentreImage.sparkleEffect.gameObject.SetActive(false);
				}
			}
		}	
}
