/*
 * Fetches the player's best score and the top leaderboard entries from a web scores API. It builds
 * text rows for at most ten entries and pushes a new score only if it beats the fetched best. The
 * player name and id come either from ManagerButton's login state at Start or from a JSON reply
 * passed to OnQueryVariableReceived. The best score is kept in playerHighScore, which UploadScore
 * compares against. This means the GET request should finish before an upload.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using UnityEngine.UI;

public class ASFLeaderBoardManager : MonoBehaviour {

	public static ASFLeaderBoardManager leaderBoardManager;
	public Text ThankYouText;

	/// <summary>
	/// Static, so they persist across scene loads. Start copies login data only while userName is
	/// still null.
	/// </summary>
	public static  string userName;
	public static  string userID;

	/// <summary>
	/// Numbering starts at 1, so MilkCheckers is 9. The switch in Start assigns the same numbers.
	/// </summary>
	enum Games{
		Awesomify = 1,
		MilkRuzzle,
		SelfServe,
		MilkMarathon,
		MilkPirates,
		MilkMaze,
		MilkyWay,
		CatchItllAllShapely,
		MilkCheckers
	}
	
	/// <summary>
	/// Used as a path segment in every request URL.
	/// </summary>
	public static int gameID;

	public GameObject textPrefab;
	public GameObject textPanel;
	/// <summary>
	/// Stays 0 until WaitForGetRequest parses a score. Without a reply, any positive score gets
	/// pushed.
	/// </summary>
	int playerHighScore;
	public Text finalScoreText;

	void Awake(){

		leaderBoardManager = this;
	}


	void Start () {

		//Change this when working on another game
		switch (Games.Awesomify)
		{
		case Games.MilkCheckers:
			gameID=9;
			break;
		case Games.MilkRuzzle:
			gameID = 2;
			break;
		case Games.SelfServe:
			gameID = 3;
			break;
		case Games.MilkMarathon:
			gameID= 4;
			break;
		case Games.MilkPirates:
			gameID=5;
			break;
		case Games.MilkMaze:
			gameID=6;
			break;
		case Games.MilkyWay:
			gameID=7;
			break;
		case Games.CatchItllAllShapely:
			gameID=8;
			break;
		case Games.Awesomify:
			gameID=1;
			break;
		}

		if(userName == null && ManagerButton.isLoggedIn) {

			userName = ManagerButton.mUserName;
			userID =  ManagerButton.mUserId;

			StartCoroutine("WaitForGetRequest");
		}
	}

	/// <summary>
	/// Builds browser JavaScript that runs a synchronous GET. On status 200 it sends the response
	/// text to the named method on the LeaderboardObject game object.
	/// </summary>
	string httpFunction(string url, string callback)
	{
		string httpRequestCode = @"if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(""Microsoft.XMLHTTP"");}xmlhttp.onreadystatechange=function(){if (xmlhttp.readyState==4 && xmlhttp.status==200){u.getUnity().SendMessage(""LeaderboardObject"", """+callback+@""", xmlhttp.responseText);}};xmlhttp.open(""GET"", """+url+@""", false );xmlhttp.send();";

		return httpRequestCode;
	}

	public void loadPlayerNameId(string response)
	{
		var parsedJson = JSON.Parse(response);

		// Expects a JSON array and reads name and id from its first element.
		var gameIndexChild = parsedJson[0];

        userName = gameIndexChild["name"].Value;

        userID = gameIndexChild["id"].Value;

		StartCoroutine("WaitForGetRequest");
	}

	IEnumerator WaitForGetRequest()
	{
		// The path is games/{gameID}/{userID}/, for example games/1/42/ for user 42.
		string urlUserScore = "http://www.scores.example/api/games/"+gameID+"/"+  userID  + "/";
		WWW wwwUserScore = new WWW(urlUserScore);
		yield return wwwUserScore;
		
		try{
			
			// Parse errors or missing fields are only logged. playerHighScore keeps its previous
			// value, and the score text below is still updated.
			var parsedJson = JSON.Parse(wwwUserScore.text);
			
			playerHighScore = int.Parse(parsedJson[0]["score"].Value);

		} 
		catch(Exception ex)
		{
			Debug.Log(ex.Message);
		}

		finalScoreText.text = "Your AWESOME Score is: "+playerHighScore;
   	}	
    

	public void UploadScore(){

		// Missing names and guest accounts, in any letter case, go to the sign-in panel in the
		// main app scene instead of uploading.
		if (userName != null && !userName.ToLower().Equals("guest")) {
			ThankYouText.gameObject.SetActive(true);
			// The score is read from ASFScoreManager at click time.
			StartCoroutine(WaitForPostRequest(ASFScoreManager.scoremanager.mScore));
		} else {
			ManagerButton.openSignInPanel = true;
			Application.LoadLevel("CalroriaMainApp");
		}

	}

	IEnumerator WaitForPostRequest(int score)
	{
		// Only a score above the fetched best is pushed. Equal or lower scores make no request.
		if (score > playerHighScore) {
						// Game, user and score go in the path, for example push/1/42/36/.
						string url = "http://www.scores.example/api/leaderboard/push/" + gameID + "/" + userID + "/" + score + "/";
						WWW wwwPost = new WWW (url);
						yield return wwwPost; 

						if (wwwPost.error == null) {
								Debug.Log ("WWW Ok!: " + wwwPost.text); 
						} else {
								Debug.Log ("WWW Error: " + wwwPost.error); 
						}    
				}
	}

	public void loadLeaderBoard()
	{
		// Destroy takes effect at the end of the frame, so childCount does not shrink during the
		// loop and every old row is removed.
		for(int i = 0; i<textPanel.transform.childCount; i++)
		{
			Destroy(textPanel.transform.GetChild(i).gameObject);
		}
		StartCoroutine("WaitForLeaderBoard");
		// Also refreshes the player's own score text alongside the board.
		StartCoroutine("WaitForGetRequest");

	}

	IEnumerator WaitForLeaderBoard()
	{
		string url = "http://www.scores.example/api/games/"+gameID+"/";

		WWW www = new WWW(url);
		yield return www; 
		
		if (www.error == null) {
			
			Debug.Log("WWW Ok!: " + www.text);
			
		} else {

			Debug.Log("WWW Error: "+ www.error); 

		}

		// If parsing fails, numOfEntries stays 0 and no rows are built.
		int numOfEntries = 0;
		JSONNode parsedJSON = null;
		
		try{

			parsedJSON = JSON.Parse(www.text);
			numOfEntries = parsedJSON.Count;
			// Caps the board at ten rows.
			if(numOfEntries>=10){

				numOfEntries=10;
			}

		} 
		catch(Exception ex)
		{
			Debug.Log(ex.Message);
		}

		for (var i=0; i < numOfEntries; i++) {
			// Rows step down by 1/1.7, about 0.59 units. Row 0 sits at y 2 and row 9 at about
			// -3.29.
			float yPos = 2f - i/1.7f;
			//instantiate a text
			//instantiate player name
			GameObject playerName = Instantiate (textPrefab, new Vector3(-0.6f, yPos, 0f), Quaternion.identity) as GameObject;
			//set the parent transform
			playerName.transform.SetParent(textPanel.transform);
			//update its scale factor
			playerName.transform.localScale = new Vector3(1, 1, 1);
			//update its position
			playerName.transform.localPosition = new Vector3(playerName.transform.localPosition.x, playerName.transform.localPosition.y, 0);
			// Names are upper-cased. The rank, name and score columns are placed at x -3.9, -0.6
			// and 3.5.
			playerName.GetComponent<Text> ().text = parsedJSON[i]["pname"].Value.ToUpper ();

			//instantiate score
			GameObject playerScore = Instantiate(textPrefab, new Vector3(3.5f, yPos, 0f), Quaternion.identity) as GameObject;
			//set the parent transform
			playerScore.transform.SetParent(textPanel.transform);
			//update its scale factor
			playerScore.transform.localScale = new Vector3(1, 1, 1);
			//update its position
			playerScore.transform.localPosition = new Vector3(playerScore.transform.localPosition.x, playerScore.transform.localPosition.y, 0);
			playerScore.GetComponent<Text> ().text = parsedJSON[i]["score"].Value;

			//instantiate rank
			GameObject rank = Instantiate (textPrefab, new Vector3(-3.9f, yPos, 0f), Quaternion.identity) as GameObject;
			//set the parent transform
			rank.transform.SetParent(textPanel.transform);
			//update its scale factor
			rank.transform.localScale = new Vector3(1, 1, 1);
			//update its position
			rank.transform.localPosition = new Vector3(rank.transform.localPosition.x, rank.transform.localPosition.y, 0);
			// Rank is the 1-based row position, not a value from the response.
			rank.GetComponent<Text> ().text = (i + 1).ToString ();
			rank.GetComponent<Text> ().alignment = TextAnchor.MiddleLeft;

		}

	}

	/// <summary>
	/// Receives a message carrying the player JSON and hands it to loadPlayerNameId, which then
	/// fetches that player's best score.
	/// </summary>
	public void OnQueryVariableReceived(string response)
	{
		loadPlayerNameId(response);
	}

}
