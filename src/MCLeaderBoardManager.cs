/*
 * Talks to a leaderboard web service for one game id. If the player is already logged in, Start
 * takes the name and id from ManagerButton and fetches the stored high score. Otherwise a browser
 * callback delivers them through OnQueryVariableReceived. UploadScore posts
 * MCWinScoreManager.mScore only when it beats that stored score. loadLeaderBoard rebuilds the
 * top-ten table and refreshes the player's score; the requests run as coroutines, so results
 * arrive frames later.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.UI;

public class MCLeaderBoardManager : MonoBehaviour {

	//**Game ids**//
	private enum Games{

		/// <summary>
		/// These numbers are the game ids sent to the service; Start copies the chosen one into
		/// gameID.
		/// </summary>
		MilkCheckers        =1,
        MilkRuzzle          =2,
        SelfServe           =3,
        MilkMarathon        =4,
        MilkPirates         =5,
        MilkMaze            =6,
        MilkyWay            =7,
        CatchItllAllShapely =8,
        Awesomify           =9

	} 

	public static MCLeaderBoardManager leaderBoardManager;
	private string userName;
	private string userID;
	private int gameID;
	public Text ThankYouText;

	public GameObject textPrefab;
	public GameObject textPanel;
	/// <summary>
	/// Last score read from the service, 0 until a fetch succeeds; WaitForPostRequest uploads only
	/// scores above it.
	/// </summary>
	private int playerHighScore;


	public Text finalScoreText;



	/// <summary>
	/// Assigned in Awake, before any Start runs, so other scripts can already use the instance.
	/// </summary>
	void Awake(){
		leaderBoardManager = this;
	}

	// Use this for initialization
	void Start () {

		//***Change the game Id here for each particular game***//

		Games selectGame = Games.MilkCheckers;

		// selectGame is fixed above, so only its case runs and gameID comes out as 1.
		switch(selectGame){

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

		if(ManagerButton.isLoggedIn){
			
			userName = ManagerButton.mUserName;
			userID = ManagerButton.mUserId;
			StartCoroutine ("WaitForGetRequest");
		}

	}


	//**Js function to process javascript callback from the api**//
	private string httpFunction(string url, string callback) 
	{ 
		// Builds a JavaScript snippet that sends a synchronous GET to url. On status 200 it passes
		// the response text to the method named by callback on the LeaderboardObject scene object
		// through SendMessage.
		return "if (window.XMLHttpRequest){" 
			+ "xmlhttp=new XMLHttpRequest();" 
				+ "}else{" 
				+ "xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");" 
				+ "}" 
				+ "xmlhttp.onreadystatechange=function(){" 
				+ "if (xmlhttp.readyState==4 && xmlhttp.status==200){" 
				+ "u.getUnity().SendMessage(\"LeaderboardObject\", \"" + callback + "\", xmlhttp.responseText);" 
				+ "}" 
				+ "};" 
				+ "xmlhttp.open(\"GET\", \"" + url + "\", false );" 
				+ "xmlhttp.send();"; 
	}


	//**Loads the player's name and id and clears the processed string**//

	public void loadPlayerNameId(string response){


		// The response must be an array whose first element carries name and id, and the score
		// fetch below needs both.
		var playerNameIdList = JSON.Parse (response);
		var playerData = playerNameIdList [0];



		userName = playerData ["name"].Value;
		userID = playerData ["id"].Value;

		StartCoroutine ("WaitForGetRequest");

	}


	/// <summary>
	/// Reads the player's stored score from the first element of the reply. A network or parse
	/// failure is only logged, and the text then shows whatever playerHighScore held before.
	/// </summary>
	IEnumerator WaitForGetRequest(){

		//**Get the Player's score using the userID**//

		string urlUserScore = "http://leaderboard.example/api/games/" + gameID + "/" + userID + "/";
		WWW wwwUserScore = new WWW (urlUserScore);
		yield return wwwUserScore;

		try{

			//**Player data is loaded in parsedJson**//

			var parsedJson = JSON.Parse (wwwUserScore.text);

			//**Player data is a single element array, broken down from the first index**//

			playerHighScore = Int32.Parse (parsedJson [0] ["score"].Value);

		}catch(Exception e){

			Debug.Log (e.Message);
		}
		finalScoreText.text = "Your AWESOME Score is: " + playerHighScore;


	}

	public void UploadScore(){

		// Any name other than guest, in any letter case, uploads; a null name or guest instead
		// flags the sign-in panel and loads the main app scene.
		if (userName != null && !userName.ToLower().Equals("guest")){

			ThankYouText.gameObject.SetActive (true);
			StartCoroutine (WaitForPostRequest (MCWinScoreManager.mScore));

		}else{
			//**If user has logged in as a guest, then send him to login page and post back his score **//
			ManagerButton.openSignInPanel = true;
			Application.LoadLevel ("CalroriaMainApp");

		}



	}

	//**Uploads only higher scores than already existing scores**//

	IEnumerator WaitForPostRequest(int score){

		// Scores not above playerHighScore send nothing, and a failed request is only logged.
		if (score>playerHighScore){

			string url = "http://leaderboard.example/api/leaderboard/push/" + gameID + "/" + userID + "/" + score + "/";
			WWW wwwPost = new WWW (url);
			yield return wwwPost;

			// check for errors
			if (wwwPost.error == null)
			{
				Debug.Log("WWW Ok!: " + wwwPost.text);
			} else {
				Debug.Log("WWW Error: "+ wwwPost.error);
			}    
		}


	}

	public void loadLeaderBoard(){

		// Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
		// runs and every old row is removed.
		for (int i=0;i<textPanel.transform.childCount;++i){

			GameObject child = textPanel.transform.GetChild (i).gameObject;
			GameObject.Destroy (child);

		}

		// Both requests run side by side, so the table and the player's own score can arrive in
		// either order.
		StartCoroutine ("WaitForLeaderBoard");

		StartCoroutine ("WaitForGetRequest");


	}

	IEnumerator WaitForLeaderBoard(){

		string url = "http://leaderboard.example/api/games/" + gameID + "/";
		WWW www = new WWW (url);
		yield return www;

		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
		// A failed parse leaves numOfEntries at 0, so no rows are drawn; at most ten entries are
		// shown.
		int numOfEntries = 0;
		JSONNode parsedJSON = null;

		try{

			parsedJSON = JSON.Parse (www.text);
			numOfEntries	= parsedJSON.Count;

			if(numOfEntries >=10){

				numOfEntries=10;

			}

		}catch(Exception e){

			Debug.Log (e.Message);
		}


		for (int i=0;i<numOfEntries;i++) {

			// Rows step down by 1/1.7 units from y 2; e.g. entry 3 sits at 2 - 3/1.7, about 0.24.
			float positionYmulti = (2f - (i/1.7f));

			// Each entry gets three copies of textPrefab, parented to textPanel, rescaled to 1 and
			// set to z 0: the name at x -0.6, the score at 3.5 and the rank at -3.9.
			GameObject leaderBoardEntryName = Instantiate(textPrefab, new Vector3(-0.6f, positionYmulti, 0), Quaternion.identity) as GameObject;
			leaderBoardEntryName.transform.SetParent (textPanel.transform);
			leaderBoardEntryName.transform.localScale = new Vector3 (1, 1, 1);
			leaderBoardEntryName.transform.localPosition = new Vector3 (leaderBoardEntryName.transform.localPosition.x, leaderBoardEntryName.transform.localPosition.y, 0);

			leaderBoardEntryName.GetComponent<Text> ().text = parsedJSON [i] ["pname"].Value.ToUpper();

			GameObject leaderBoardEntryScore = Instantiate(textPrefab, new Vector3(3.5f,positionYmulti, 0), Quaternion.identity) as GameObject;
			leaderBoardEntryScore.transform.SetParent (textPanel.transform);
			leaderBoardEntryScore.transform.localScale = new Vector3 (1, 1, 1);
			leaderBoardEntryScore.transform.localPosition = new Vector3 (leaderBoardEntryScore.transform.localPosition.x, leaderBoardEntryScore.transform.localPosition.y, 0);

			leaderBoardEntryScore.GetComponent<Text> ().text = parsedJSON [i] ["score"].Value;

			GameObject leaderBoardPos = Instantiate(textPrefab, new Vector3(-3.9f, positionYmulti, 0), Quaternion.identity) as GameObject;
			leaderBoardPos.transform.SetParent (textPanel.transform);
			leaderBoardPos.transform.localScale = new Vector3 (1, 1, 1);
			leaderBoardPos.transform.localPosition = new Vector3 (leaderBoardPos.transform.localPosition.x, leaderBoardPos.transform.localPosition.y, 0);

			leaderBoardPos.GetComponent<Text> ().text = (i+1).ToString();
			leaderBoardPos.GetComponent<Text> ().alignment = TextAnchor.MiddleRight;
		}


	}

	//**Http Js call back will call this function**//

	public void OnQueryVariableReceived(string response){

		loadPlayerNameId (response);

	}



}
