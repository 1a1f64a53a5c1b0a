/*
 * Fetches and posts scores for a single game ID against a remote leaderboard web API and builds
 * the top-ten table in the UI. Start fixes the game ID and, for a logged-in user, loads that
 * user's best score; OnQueryVariableReceived can supply the user instead. UploadScore posts only
 * scores above that best, and loadLeaderBoard rebuilds the rows from the game's list.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SimpleJSON;
using UnityEngine.UI;

public class CIALeaderBoardManager : MonoBehaviour {

	public static CIALeaderBoardManager leaderBoardManager;

	string userName;
	string userID;
	int gameID;

	public Text ThankYouText;
	
	public GameObject textPrefab;
	public GameObject textPanel;
	int playerHighScore = 0;
	public Text finalScoreText;

	void Awake(){
		leaderBoardManager = this;
	}

	enum Games:int{MilkCheckers=1,MilkRuzzle,SelfServe,MilkMarathon,MilkPirates,MilkMaze,MilkyWay,CatchItllAllShapely,Awesomify};
	void Start () {
		// The chosen enum entry fixes gameID. The enum's values equal the IDs assigned below, so
		// this entry gives 8.
		Games gameName = Games.CatchItllAllShapely;
		switch(gameName){
			
		// Leaderboard JSON File structure - [{"pname":"<player name>","gname":"MilkCheckers","score":"9926","hscore":"true"}]
		// Use only to store the best score of a player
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
			StartCoroutine("WaitForGetRequest");
		}
	}
	
	string httpFunction(string url, string callback)
	{
		return "if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");}xmlhttp.onreadystatechange=function(){if (xmlhttp.readyState==4 && xmlhttp.status==200){u.getUnity().SendMessage(\"LeaderboardObject\", \"" + callback + "\", xmlhttp.responseText);}};xmlhttp.open(\"GET\", \"" + url + "\", false );xmlhttp.send();";
		
	}

	public void OnQueryVariableReceived(string response){
		// Expects a JSON array and reads name and id from its first element before loading that
		// user's best score.
		JSONNode JSONObject = SimpleJSON.JSON.Parse(response);
		var obj  = JSONObject [0];
		userName = obj ["name"].Value;
		userID = obj ["id"].Value;
		StartCoroutine("WaitForGetRequest");
	}
	
	IEnumerator WaitForGetRequest()
	{
		string urlUserScore = "http://www.leaderboard.example/api/games/"+gameID+"/"+userID+"/";
		WWW wwwUserScore = new WWW(urlUserScore);
		yield return wwwUserScore;
		// Any download or parse failure is only logged, leaving playerHighScore at its previous
		// value (0 at first). The score text is written either way.
		try{
			JSONNode parsedJson  = SimpleJSON.JSON.Parse(wwwUserScore.text);
			playerHighScore = int.Parse(parsedJson[0]["score"].Value);
		}
		catch (System.Exception e) {
			Debug.Log (e.Message);
		}
		finalScoreText.text = "Your AWESOME Score is: "+playerHighScore; 
	}

	public void UploadScore(){
		// A null name, or one equal to guest in any letter case, counts as not signed in: the flag
		// is set and the main scene is reloaded to show sign-in.
		if(userName!=null && !userName.ToLower().Equals ("guest")){
			ThankYouText.gameObject.SetActive(true);
			StartCoroutine (WaitForPostRequest (CIACalculateScore.calculateScore.score));
		}
		else
		{
			ManagerButton.openSignInPanel = true;
			Application.LoadLevel("CalroriaMainApp");
		}
	}

	IEnumerator WaitForPostRequest(int score){
		// Only a new personal best is sent, compared with the value fetched by WaitForGetRequest.
		// The score travels in the URL path of a plain request.
		if(score > playerHighScore){
			string url = "http://www.leaderboard.example/api/leaderboard/push/"+gameID+"/"+userID+"/"+score+"/";
			WWW wwwPost = new WWW(url);
			yield return wwwPost;
			
			if (wwwPost.error == null)
			{
				Debug.Log("WWW Ok!: " + wwwPost.text);
			}else{
				Debug.Log("WWW Error: "+ wwwPost.error);
			}
		}
	}

	public void loadLeaderBoard(){
		// Destroy takes effect at frame end, so indexing children by i stays valid while the old
		// rows are removed.
		for (int i = 0; i < textPanel.transform.childCount; i++)
			Destroy(textPanel.transform.GetChild(i).gameObject);
		StartCoroutine("WaitForLeaderBoard");
		StartCoroutine("WaitForGetRequest");
	}

	IEnumerator WaitForLeaderBoard()
	{
		string url = "http://www.leaderboard.example/api/games/"+gameID+"/";
		
		WWW www = new WWW(url);
		yield return www;
		
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.text);
		}else{
			Debug.Log("WWW Error: "+ www.error);
		}		
		int numOfEntries=0;
		JSONNode parsedJSON = null;
		try {
			parsedJSON = SimpleJSON.JSON.Parse(www.text);
			numOfEntries = parsedJSON.Count;
			// At most ten rows are shown. A failed parse leaves the count at 0, so nothing is
			// built.
			if(numOfEntries>=10)
				numOfEntries=10;
		}
		catch(System.Exception e) {
			Debug.Log(e.Message);
		}
		for (int i = 0; i < numOfEntries; i++) {
			// Rows step down by 1/1.7 world units: row 0 at y 2, row 1 at about 1.41, row 9 at
			// about -3.29. The rank, name and score columns sit at x -3.9, -0.6 and 3.5.
			Vector3 PositionWhereYouWantToInstantiate = new Vector3 (-0.6f, 2 - (i)/1.7f, 0);
			GameObject nameText = Instantiate (textPrefab, PositionWhereYouWantToInstantiate, Quaternion.identity) as GameObject;
			nameText.transform.SetParent (textPanel.transform);
			nameText.transform.localScale = new Vector3 (1, 1, 1);
			// After parenting, local z is zeroed and scale reset so the row stays flat in the
			// panel.
			nameText.transform.localPosition = new Vector3 (nameText.transform.localPosition.x, nameText.transform.localPosition.y, 0);
			
			nameText.GetComponent<Text>().text = parsedJSON[i]["pname"].Value.ToUpper();
			
			GameObject scoreText = Instantiate (textPrefab, new Vector3 (3.5f, 2 - (i)/1.7f, 0), Quaternion.identity) as GameObject;
			scoreText.transform.SetParent (textPanel.transform);
			scoreText.transform.localScale = new Vector3 (1, 1, 1);
			scoreText.transform.localPosition = new Vector3 (scoreText.transform.localPosition.x, scoreText.transform.localPosition.y, 0);
			
			scoreText.GetComponent<Text>().text = parsedJSON[i]["score"].Value;
			
			GameObject rankText = Instantiate (textPrefab, new Vector3 (-3.9f, 2 - (i)/1.7f, 0), Quaternion.identity) as GameObject;
			rankText.transform.SetParent (textPanel.transform);
			rankText.transform.localScale = new Vector3 (1, 1, 1);
			rankText.transform.localPosition = new Vector3 (rankText.transform.localPosition.x, rankText.transform.localPosition.y, 0);
			
			rankText.GetComponent<Text>().text = (i+1).ToString();
			rankText.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
		}
	}
}
