/*
 * Runs the web leaderboard for this game. Start fixes the game id and, for a logged-in user,
 * fetches that user's best score. UploadScore pushes MMZWinScore.mScore only when it beats that
 * best, and loadLeaderBoard rebuilds a top-ten table of rank, name and score. Every request is a
 * GET made in a WWW coroutine, and every response is parsed with SimpleJSON. gameID, userID and
 * playerHighScore are shared between the coroutines, so the best-score fetch has to finish before
 * an upload for the comparison to mean anything.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using UnityEngine.UI;

public class MMZLeaderBoardManager : MonoBehaviour 
{
		public static MMZLeaderBoardManager leaderBoardManager;
		public Text ThankYouText;
		private string userName;
		private string userID;
		/// <summary>
		/// Game id placed in every request path; set in Start.
		/// </summary>
		private int gameID;
		public GameObject textPrefab;
		public GameObject textPanel;
		private int playerHighScore; 
		public Text finalScoreText;

		/// <summary>
		/// Members count up from 1, so each member's value equals the gameID that Start assigns for
		/// it.
		/// </summary>
		enum Games 
		{
				MilkCheckers=1,
				MilkRuzzle,
				SelfServe,
				MilkMarathon,
				MilkPirates,
				MilkMaze,
				MilkyWay,
				CatchItllAllShapely,
				Awesomify
		}

		private void Awake()
		{
				leaderBoardManager = this;
		}

		void Start ()
		{
			// The game is fixed here, so only the MilkMaze case runs and gameID becomes 6.
			Games mGames = Games.MilkMaze;
			switch (mGames) 
			{
			case Games.MilkCheckers :
				{
						gameID = 1;
						break;
				}
			case Games.MilkRuzzle:
				{
						gameID = 2;
						break;
				}
			case Games.SelfServe:
				{
						gameID = 3;
						break;
				}
			case Games.MilkMarathon :
				{
						gameID = 4;
						break;
				}
			case Games.MilkPirates:
				{
						gameID = 5;
						break;
				}
			case Games.MilkMaze:
				{
						gameID = 6;
						break;
				}
			case Games.MilkyWay:
				{
						gameID = 7;
						break;
				}
			case Games.CatchItllAllShapely:
				{
						gameID = 8;
						break;
				}
			case Games.Awesomify:
				{
						gameID = 9;
						break;
				}

			}
		// Without a login, userName and userID stay null until loadPlayerNameId fills them.
		if(ManagerButton.isLoggedIn)
		{
		userName = ManagerButton.mUserName;
		userID = ManagerButton.mUserId;
		StartCoroutine("WaitForGetRequest");
		}
		
	}
		
		/// <summary>
		/// Builds a browser JavaScript string that makes a synchronous GET and passes the response
		/// text to the named callback method on the object called LeaderboardObject.
		/// </summary>
		string httpFunction(string url, string callback) {
			return @"if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(""Microsoft.XMLHTTP"");}xmlhttp.onreadystatechange=function(){if (xmlhttp.readyState==4 && xmlhttp.status==200){u.getUnity().SendMessage(""LeaderboardObject"", """ + callback + @""", xmlhttp.responseText);}};xmlhttp.open(""GET"", """ + url + @""", false );xmlhttp.send();";
}
	 /// <summary>
	 /// Expects a JSON array whose first element has name and id fields, then fetches that user's
	 /// best score with those values.
	 /// </summary>
	 public void loadPlayerNameId(string response)
		{
				var json = JSON.Parse(response);
				var playerData = json [0];
				userName = playerData ["name"].Value;
				userID = playerData ["id"].Value;
				StartCoroutine("WaitForGetRequest");
			
		}
	IEnumerator WaitForGetRequest ()
		{
				
				// The path holds the game id and then the user id; for example, gameID 6 and user
				// 42 give the segments 6/42/.
				string urlUserScore = "http://www.scores.example/api/games/" + gameID + "/" + userID + "/";
				WWW wwwUserScore = new WWW (urlUserScore);
				yield return wwwUserScore;
				// Any exception while parsing is logged and leaves playerHighScore unchanged (zero
				// if it was never set), so the line below still shows a number.
				try 
				{
				var parsedJson = JSON.Parse (wwwUserScore.text);
				playerHighScore = int.Parse (parsedJson [0] ["score"].Value);
				} 	catch(Exception ex) 
				{
						Debug.Log(ex.Message);
				}
			
			finalScoreText.text = "Your AWESOME Score is: " +playerHighScore;
			
				
		}
		
	 public void UploadScore()
		{

				// A null name, or the name guest in any letter case, sends the player to the
				// sign-in panel in the main app scene instead of uploading.
				if (userName != null && !userName.ToLower ().Equals ("guest")) 
				{
						ThankYouText.gameObject.SetActive(true);
						StartCoroutine(WaitForPostRequest(MMZWinScore.mScore));
				}
				else
				{
				ManagerButton.openSignInPanel = true;
				Application.LoadLevel("CalroriaMainApp");
				}
			
				
				
		}
	
		IEnumerator WaitForPostRequest(int score)
		{
			// Only scores strictly above the last fetched best are pushed. For example, with a
			// best of 280, a score of 280 sends nothing and a score of 350 is pushed.
			if(score > playerHighScore)
			{
					// The score travels as a path segment of a GET request; the response is only
					// logged.
					string url = "http://www.scores.example/api/leaderboard/push/" + gameID + "/" + userID + "/" + score + "/";	
					
					WWW wwwPost = new WWW (url);
					yield return wwwPost;
					
					if (wwwPost.error == null) 
					{
							Debug.Log ("WWW Ok!: " + wwwPost.text);
					} 
					else 
					{
							Debug.Log ("WWW Error: " + wwwPost.error);
					}
			}
			
			
		}
		public void loadLeaderBoard(){
				// Destroy takes effect at the end of the frame, so childCount does not shrink
				// during this loop and every old row is removed.
				for (int i=0; i< textPanel.transform.childCount; i++) {
						Destroy (textPanel.transform.GetChild (i).gameObject);
				}

				// Both coroutines run side by side; the second one also refreshes finalScoreText
				// with the player's best score.
				StartCoroutine ("WaitForLeaderBoard");
				StartCoroutine ("WaitForGetRequest");
		}
		IEnumerator WaitForLeaderBoard (){

				string url = "http://www.scores.example/api/games/" + gameID + "/";

				WWW www = new WWW (url);
				yield return www;
		
				if (www.error == null) {
						Debug.Log ("WWW Ok!: " + www.text);
				} else {
					Debug.Log ("WWW Error: " + www.error);
				}  
				int numOfEntries=0;
				SimpleJSON.JSONNode parsedJSON = null;
				try {
						parsedJSON = SimpleJSON.JSON.Parse (www.text);
						// If parsing throws, numOfEntries stays 0 and no rows are drawn. Otherwise
						// the count is capped at ten rows.
						numOfEntries = parsedJSON.Count;
						if (numOfEntries >= 10) {
								numOfEntries = 10;
						}
				} catch (Exception ex) {
						Debug.Log (ex.Message);
			
				}

				for (int i=0; i< numOfEntries; i++) {
						GameObject name;
						GameObject score;
						GameObject rank;
						// Each row sits 1/1.7 units below the previous one: row 0 is at y 2, row 1
						// at about 1.41 and row 9 at about -3.29.
						float pos = 2f - (i / 1.7f);
						// Each row is three textPrefab instances in fixed x columns (rank at -3.9,
						// name at -0.6, score at 3.5). After parenting, scale is reset to 1 and
						// local z to 0.
						name = Instantiate (textPrefab, new Vector3 (-0.6f, pos, 0f), Quaternion.identity)as GameObject;
						name.transform.SetParent (textPanel.transform);
						name.transform.localScale = new Vector3 (1, 1, 1);
						name.transform.localPosition = new Vector3 (name.transform.localPosition.x, name.transform.localPosition.y, 0f);
						name.GetComponent<Text> ().text = parsedJSON [i] ["pname"].Value.ToUpper ();
						
						score = Instantiate (textPrefab, new Vector3 (3.5f, pos, 0f), Quaternion.identity)as GameObject;	
						score.transform.SetParent (textPanel.transform);
						score.transform.localScale = new Vector3 (1, 1, 1);
						score.transform.localPosition = new Vector3 (score.transform.localPosition.x, score.transform.localPosition.y, 0f);
						score.GetComponent<Text> ().text = parsedJSON [i] ["score"].Value;
						
						rank = Instantiate (textPrefab, new Vector3 (-3.9f, pos, 0f), Quaternion.identity)as GameObject;	
						rank.transform.SetParent (textPanel.transform);
						rank.transform.localScale = new Vector3 (1, 1, 1);
						rank.transform.localPosition = new Vector3 (rank.transform.localPosition.x, rank.transform.localPosition.y, 0f);
						rank.GetComponent<Text> ().text = (i + 1).ToString ();
						rank.GetComponent<Text> ().alignment = TextAnchor.MiddleRight;
						

				}
		} 	
		/// <summary>
		/// Receives an external message carrying player JSON and hands it to loadPlayerNameId.
		/// </summary>
		public void OnQueryVariableReceived(string response)
	{
		loadPlayerNameId (response);
	}
		
}
