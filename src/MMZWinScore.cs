/*
 * Each time this object is enabled, it computes the final score from the seconds left (times 7 on
 * level 1, times 10 on level 2). It stores the result in the static mScore for the leaderboard
 * upload and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class MMZWinScore : MonoBehaviour
{
		public static int mScore = 0 ;
		public Text mScoreText;
		
		void OnEnable()
		{
				// If either manager is missing, the method returns early and mScore keeps its
				// previous value; otherwise the thank-you text is hidden first.
				if (!MMZLeaderBoardManager.leaderBoardManager || !MMZPlayerManager.mPlayerManager) 
				{
						return;
				} else 
				{
						MMZLeaderBoardManager.leaderBoardManager.ThankYouText.gameObject.SetActive(false);
				}
				if(MMZMazeManager.mLevel == 1)
				{
					// For example, 25 seconds left on level 1 gives a score of 175.
					mScore = MMZPlayerManager.mPlayerManager.mCounterTime * 7;
				}
				else if(MMZMazeManager.mLevel == 2)
				{
						mScore = MMZPlayerManager.mPlayerManager.mCounterTime * 10;
				}
				mScoreText.text = "Your AWESOME Score : "+ mScore;
		}
}
