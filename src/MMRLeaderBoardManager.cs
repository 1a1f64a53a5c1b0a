/*
 * Loads and posts leaderboard data for a single fixed game id through GET requests to the game
 * portal. Start picks the game id and, for a logged-in user, reads the name and id and fetches
 * that user's stored high score. Those values can also arrive later as a JSON reply through
 * OnQueryVariableReceived. UploadScore compares the run's score with the fetched high score before
 * pushing it. loadLeaderBoard rebuilds the top-ten rows and fetches the high score again. All of
 * these share the gameID, userID and playerHighScore fields.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Xml.Serialization;
using SimpleJSON;

	public class MMRLeaderBoardManager: MonoBehaviour {
	
	public static MMRLeaderBoardManager leaderBoardManager;

	/// <summary>
	/// The values start at 1 and count up, so each member lines up with the gameID that Start
	/// assigns to it.
	/// </summary>
	private enum Games
	{
		MilkCheckers = 1,
		MilkRuzzle,
		SelfServe,
		MilkMarathon,
		MilkPirates,
		MilkMaze,
		MilkyWay,
		CatchItllAllShapely,
		Awesomify
	}

	public Text ThankYouText;

	private string userName;
	private string userID;
	
	private int gameID;

	
	public GameObject textPrefab;

	
	public GameObject textPanel;

	private int playerHighScore;
	
	public Text finalScoreText;
	
	void Awake () {
		leaderBoardManager = this;
		
	}
	
	// Use this for initialization
	void Start () 
		{
		// The game is fixed here, so the switch always gives gameID 4.
		Games currentGame = Games.MilkMarathon;

		switch (currentGame)
		{
		case Games.MilkCheckers:
			gameID = 1;
			break;
		case Games.MilkRuzzle:
			gameID = 2;
			break;
		case Games.SelfServe:
			gameID = 3;
			break;
		case Games.MilkMarathon:
			gameID = 4;
			break;
		case Games.MilkPirates:
			gameID = 5;
			break;
		case Games.MilkMaze:
			gameID = 6;
			break;
		case Games.MilkyWay:
			gameID = 7;
			break;
		case Games.CatchItllAllShapely:
			gameID = 8;
			break;
		case Games.Awesomify:
			gameID = 9;
			break;
		}

		// If the user is not logged in, no fetch starts here and userName stays null until
		// loadPlayerNameId runs.
		if (ManagerButton.isLoggedIn)
		{
			userName = ManagerButton.mUserName;
			userID = ManagerButton.mUserId;
			
			StartCoroutine("WaitForGetRequest");
		}
		
	}

	string httpFunction(string url, string callback)
	{
		return "if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");}xmlhttp.onreadystatechange=function(){if (xmlhttp.readyState==4 && xmlhttp.status==200){u.getUnity().SendMessage(\"LeaderboardObject\", \"" + callback + "\", xmlhttp.responseText);}};xmlhttp.open(\"GET\", \"" + url + "\", false );xmlhttp.send();";
	}
	
	/// <summary>
	/// Expects a JSON array and reads name and id from its first element, then fetches that user's
	/// high score.
	/// </summary>
	public void loadPlayerNameId(string response){
			JSONNode playerInfoNode = SimpleJSON.JSON.Parse(response);
			JSONNode firstNode = playerInfoNode[0];
			userName = firstNode["name"].Value;
			userID = firstNode["id"].Value;
		StartCoroutine("WaitForGetRequest");

	}

	IEnumerator WaitForGetRequest()
	{
		// With gameID 4 and user id "7", this gives .../api/games/4/7/; a null userID leaves that
		// path segment empty.
		string urlUserScore = @"http://www.game-portal.example/api/games/" + gameID + "/" + userID + "/";

	
		//Fetching user current high score for the game
		WWW wwwUserScore = new WWW(urlUserScore);
		yield return wwwUserScore; 
	
		// If the reply can't be parsed or has no score, the exception is only logged and
		// playerHighScore keeps its previous value, which is 0 on first use.
		try{
			JSONNode parsedJson = SimpleJSON.JSON.Parse(wwwUserScore.text);
			playerHighScore = int.Parse(parsedJson[0]["score"].Value);
		}catch (System.Exception e) 
		{
			Debug.Log(e.Message);
		}
		
		finalScoreText.text = "Your AWESOME Score is: "+playerHighScore;

	}

	public void UploadScore()
	{

		// A null name or "guest" in any letter case sends the player to the sign-in scene instead
		// of uploading.
		if(userName!=null && !userName.ToLower().Equals("guest"))
		{
			ThankYouText.gameObject.SetActive (true);
			//Uploading high score data to server
				StartCoroutine(WaitForPostRequest(MMRPlayerManager.mPlayerManager.mScore));
		}else{
				ManagerButton.openSignInPanel = true;
				Application.LoadLevel("CalroriaMainApp");
		}

	}

	//Push User Score if it beats the high score
	IEnumerator WaitForPostRequest(int score)
	{
		string url;
		// Nothing is sent unless the run beats the cached high score; for example, a high score of
		// 120 and a run of 150 push .../push/4/<id>/150/.
		if (score > playerHighScore)
		{
			url = @"http://www.game-portal.example/api/leaderboard/push/" + gameID + "/" + userID + "/" +  score + "/" ;

			WWW wwwPost = new WWW(url);
			yield return wwwPost; 
			
			if (wwwPost.error == null)
				Debug.Log("WWW Ok!: " + wwwPost.text);
			else
				Debug.Log("WWW Error: "+ wwwPost.error);   
		}
	}


	public void loadLeaderBoard()
	{
		// Destroy only takes effect at the end of the frame, so childCount stays the same during
		// this loop and every old row is removed.
		for (int i = 0; i < textPanel.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(textPanel.transform.GetChild(i).gameObject);
		}
		StartCoroutine ("WaitForLeaderBoard");
		StartCoroutine("WaitForGetRequest");
	}

	
	//Fetch Top 10 LeaderBoard Data
	IEnumerator WaitForLeaderBoard()
	{
		string url = @"http://www.game-portal.example/api/games/" + gameID + "/";
		WWW www = new WWW(url); 
		yield return www; 
		
		if (www.error == null)
			Debug.Log("WWW Ok!: " + www.text);
		else
			Debug.Log("WWW Error: "+ www.error);    
		
		int numOfEntries = 0;
		JSONNode parsedJSON = null;
		
		try
		{
			parsedJSON = SimpleJSON.JSON.Parse(www.text);
			// If parsing throws, numOfEntries stays 0 and no rows are built; a longer list is cut
			// to ten.
			numOfEntries = parsedJSON.Count;
			
			if (numOfEntries >= 10)
				numOfEntries = 10;
		}
		catch (System.Exception e) 
		{
			Debug.Log(e.Message);
		}
		for (int i = 0; i < numOfEntries; i++)
		{
			//Instantiate text for Player Name
			float posY = 2f - (i/1.7f);
			GameObject Name = Instantiate(textPrefab, new Vector3(-0.6f, posY, 0f), Quaternion.identity) as GameObject;
			Name.transform.SetParent(textPanel.transform);
			Name.transform.localScale = new Vector3(1f, 1f, 1f);
			// After parenting, local z is set to 0 so the row lies in the panel's plane; the same
			// is done for the score and rank texts.
			Name.transform.localPosition = new Vector3(Name.transform.localPosition.x , Name.transform.localPosition.y, 0.0f);
			
			Name.GetComponent<Text>().text = parsedJSON[i]["pname"].Value.ToUpper();
			
			//Instantiate text for player score
			GameObject Score = Instantiate(textPrefab, new Vector3(3.5f, posY, 0f), Quaternion.identity) as GameObject;
			Score.transform.SetParent(textPanel.transform);
			Score.transform.localScale = new Vector3(1f, 1f, 1f);
			Score.transform.localPosition = new Vector3(Score.transform.localPosition.x , Score.transform.localPosition.y, 0.0f);
			
			Score.GetComponent<Text>().text = parsedJSON[i]["score"].Value;
			
			
			//Instantiate text for player rank in leaderboard
			GameObject rank = Instantiate(textPrefab, new Vector3(-3.9f, posY, 0f), Quaternion.identity) as GameObject;
			rank.transform.SetParent(textPanel.transform);
			rank.transform.localScale = new Vector3(1f, 1f, 1f);
			rank.transform.localPosition = new Vector3(rank.transform.localPosition.x , rank.transform.localPosition.y, 0.0f);
			
			// The rank comes from the row's position in the reply, so the list must arrive already
			// sorted.
			rank.GetComponent<Text>().text = (i+1).ToString();
			rank.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
		}
	}


	/// <summary>
	/// Entry point for a message carrying the user JSON; it hands the reply to loadPlayerNameId.
	/// </summary>
	public void OnQueryVariableReceived(string response) {
		// Parse response and extract user info

		loadPlayerNameId(response);
	}

}
