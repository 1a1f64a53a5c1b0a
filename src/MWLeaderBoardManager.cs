/*
 * Reads and writes leaderboard scores for one game over HTTP and fills a panel with the top
 * entries. Start fixes the game number and, when ManagerButton reports a logged-in user, takes
 * that user's name and id from it and fetches their stored score. loadPlayerNameId does the same
 * from a JSON reply. UploadScore sends the finished round's score only when it beats the stored
 * score, so that fetch needs to finish first. loadLeaderBoard clears the panel and rebuilds up to
 * ten rows of rank, name and score.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using UnityEngine.UI;


public class MWLeaderBoardManager : MonoBehaviour 
{	
	

	
	public static MWLeaderBoardManager leaderBoardManager;
	public Text ThankYouText;
	
	string userName;
	string userID;
	int gameID;
	
	public GameObject textPrefab;
	public GameObject textPanel;
	
	int playerHighScore;
	public Text finalScoreText;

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
	};
	
	
	
	void Awake()
	{
		leaderBoardManager = this;
		
	}
	// Use this for initialization
	void Start ()
	{
		// The value is fixed to MilkyWay, so gameID is always 7 here.
		Games gameName = Games.MilkyWay;
		switch(gameName)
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
		if(ManagerButton.isLoggedIn)
		{
			userName = ManagerButton.mUserName;
			userID = ManagerButton.mUserId;
			StartCoroutine("WaitForGetRequest");
		}

	}

	/// <summary>
	/// Builds browser JavaScript that makes a synchronous GET to url and, on status 200, passes the
	/// reply text to the callback method on the object named LeaderboardObject through SendMessage.
	/// </summary>
	private string httpFunction(string url, string callback) 
	{
		return "if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");}xmlhttp.onreadystatechange=function(){if (xmlhttp.readyState==4 && xmlhttp.status==200){u.getUnity().SendMessage(\"LeaderboardObject\", \"" + callback + "\", xmlhttp.responseText);}};xmlhttp.open(\"GET\", \"" + url + "\", false );xmlhttp.send();";
	}
		public void loadPlayerNameId(string response)
	{
		JSONNode parsed = JSON.Parse (response);
		
		// Only the first element of the reply is used.
		JSONNode data = parsed[0];
		
		userName = data["name"].Value;
		userID = data["id"].Value;
		
		StartCoroutine("WaitForGetRequest");
	}
	IEnumerator WaitForGetRequest()
	{
		string urlUserScore = "http://www.gamesite.example/api/games/" + gameID + "/" +userID + "/";
		
		WWW wwwUserScore = new WWW(urlUserScore);
		yield return wwwUserScore;

		try
		{
			// On any parse failure the old playerHighScore, 0 at first, is kept and is still shown
			// below.
			JSONNode parsedJson = JSON.Parse(wwwUserScore.text);
			playerHighScore = int.Parse(parsedJson[0]["score"].Value);
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}
		finalScoreText.text = "Your AWESOME Score is: "+playerHighScore;

	}
	
	public void UploadScore() 
	{
		// ToLower makes Guest, GUEST and guest all count as a guest.
		if(userName!=null && !userName.ToLower().Equals("guest"))
		{
			ThankYouText.gameObject.SetActive(true);
			StartCoroutine(WaitForPostRequest( (int) MWScoreManager.scoreManager.awesomeScore));
		}
		else
		{
			ManagerButton.openSignInPanel = true;
			Application.LoadLevel("CalroriaMainApp");
		}
	}
	
	IEnumerator WaitForPostRequest(int score) 
	{
		// A score not above playerHighScore sends nothing; if the fetch has not finished,
		// playerHighScore is still 0 and any positive score is sent. The server's reply is only
		// logged.
		if(score>playerHighScore)
		{
			string url = "http://www.gamesite.example/api/leaderboard/push/"+gameID+"/"+userID+"/"+score+"/";
			WWW wwwPost = new WWW(url);
			
			yield return wwwPost;
			
			if (wwwPost.error == null) 
			{
				Debug.Log("WWW Ok!: " + wwwPost.text);
			} 
			else 
			{
				Debug.Log("WWW Error: "+ wwwPost.error);
			} 
			
		}
	}
	
	public void loadLeaderBoard()
	{
		// Destroy is deferred to the end of the frame, so childCount stays the same while this
		// loop runs.
		for(int i=0; i<textPanel.transform.childCount; i++)
		{
			Destroy(textPanel.transform.GetChild(i).gameObject);
		}
		StartCoroutine("WaitForLeaderBoard");
		// Refreshes playerHighScore alongside the table.
		StartCoroutine("WaitForGetRequest");
		

	}
	IEnumerator WaitForLeaderBoard() 
	{
		string url = "http://www.gamesite.example/api/games/"+gameID+"/";
		WWW www = new WWW(url);
		
		yield return www;
		
		if (www.error == null) 
		{

			Debug.Log("WWW Ok!: " + www.text);
		} 
		else 
		{
			Debug.Log("WWW Error: "+ www.error);
		} 
		int numOfEntries = 0;
		JSONNode parsedJSON = null;
		// Any exception here leaves numOfEntries at 0, so no rows are built.
		try
		{
			parsedJSON = JSON.Parse(www.text);
			numOfEntries = parsedJSON.Count;
			if(numOfEntries>=10)
				numOfEntries = 10;
			
		}
		catch(Exception e)
		{
			Debug.Log(e.Message);
		}

				
		for(int i=0; i<numOfEntries; i++)
		{
			// Rows step down by 1/1.7 units each: row 0 sits at 2.0 and row 3 at about 0.24.
			float height = 2.0f - (i/1.7f);
			
			GameObject userText = Instantiate(textPrefab, new Vector3(-0.6f, height, 0), Quaternion.identity) as GameObject;
			
			// Keeps the world position given to Instantiate; the next two lines reset the scale to
			// 1 and the local z to 0.
			userText.transform.SetParent(textPanel.transform);
			userText.transform.localScale = new Vector3(1, 1, 1);
			userText.transform.localPosition = new Vector3(userText.transform.localPosition.x, userText.transform.localPosition.y, 0);
			
			userText.GetComponent<Text>().text = parsedJSON[i]["pname"].Value.ToUpper();
			
			GameObject scoreText = Instantiate(textPrefab, new Vector3(3.5f, height , 0), Quaternion.identity) as GameObject;
			
			scoreText.transform.SetParent(textPanel.transform);
			scoreText.transform.localScale = new Vector3(1, 1, 1);
			scoreText.transform.localPosition = new Vector3(scoreText.transform.localPosition.x, scoreText.transform.localPosition.y, 0);
			
			scoreText.GetComponent<Text>().text = parsedJSON[i]["score"].Value;
			
			GameObject rankText = Instantiate(textPrefab, new Vector3(-3.9f, height , 0), Quaternion.identity) as GameObject;
			
			rankText.transform.SetParent(textPanel.transform);
			rankText.transform.localScale = new Vector3(1, 1, 1);
			rankText.transform.localPosition = new Vector3(rankText.transform.localPosition.x, rankText.transform.localPosition.y, 0);
			
			// The rank is the list position plus one, so the server's order sets the ranking.
			rankText.GetComponent<Text>().text = (i+1).ToString();
			rankText.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		}
		
	}
	
	public void OnQueryVariableReceived(string response)
	{
		loadPlayerNameId(response);
	}
}
