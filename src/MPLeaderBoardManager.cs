/*
 * Fetches scores from and posts scores to a remote leaderboard over HTTP using WWW coroutines, and
 * fills a panel with the top ten entries. The player's name and id come either from ManagerButton
 * when already logged in, or from a JSON message passed to OnQueryVariableReceived.
 * WaitForGetRequest should finish first, because the playerHighScore it sets is the bar that
 * WaitForPostRequest compares against before pushing a new score. Responses are parsed with
 * SimpleJSON as arrays of objects.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;


public class MPLeaderBoardManager : MonoBehaviour {

	/// <summary>
	/// These values are the numeric game ids sent in the request paths.
	/// </summary>
	private enum Games : int {
		MilkPirates = 1,
		MilkRuzzle = 2,
		SelfServe = 3,
		MilkMarathon = 4,
		MilkCheckers = 5,
		MilkMaze = 6,
		MilkyWay = 7,
		CatchItllAllShapely = 8,
		Awesomify = 9,
	}

    public static MPLeaderBoardManager mpleaderBoardManager;
    private string userName, userID;
    private int gameID;
    public Text ThankYouText;
    public GameObject textPrefab, textPanel;
    private int playerHighScore;

    public Text finalScoreText;

    void Awake(){
        mpleaderBoardManager = this;
    }

    void Start(){
       
		// gameType is fixed here, so the switch always sets gameID to 5.
		Games gameType = Games.MilkCheckers;

        switch (gameType) {
        case Games.MilkCheckers:
            gameID = (int)Games.MilkCheckers;
            break;
        case Games.MilkRuzzle:
            gameID = (int)Games.MilkRuzzle;
            break;
        case Games.SelfServe:
            gameID = (int)Games.SelfServe;
            break;
        case Games.MilkMarathon:
            gameID = (int)Games.MilkMarathon;
            break;
        case Games.MilkPirates:
            gameID = (int)Games.MilkPirates;
            break;
        case Games.MilkMaze:
            gameID = (int)Games.MilkMaze;
            break;
        case Games.MilkyWay:
            gameID = (int)Games.MilkyWay;
            break;
        case Games.CatchItllAllShapely:
            gameID = (int)Games.CatchItllAllShapely;
            break;
        case Games.Awesomify:
            gameID = (int)Games.Awesomify;
            break;
        }

        // When not logged in, nothing is fetched until loadPlayerNameId supplies a user.
        if (ManagerButton.isLoggedIn) {
            userName = ManagerButton.mUserName;
            userID = ManagerButton.mUserId;
            StartCoroutine ("WaitForGetRequest");
        }
    }

    /// <summary>
    /// Builds a JavaScript snippet that performs a synchronous GET of url. On a 200 response it
    /// sends the response text to the callback method on the LeaderboardObject game object.
    /// </summary>
    string httpFunction(string url , string callback){
		return "if (window.XMLHttpRequest){" +
			"xmlhttp=new XMLHttpRequest();" +
			"}else{" +
			"xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");" +
			"}" +
			"xmlhttp.onreadystatechange=function(){" +
			"if (xmlhttp.readyState==4 && xmlhttp.status==200){" +
			"u." + "getUnity()." + "SendMessage(\"LeaderboardObject\", " + "\"" + callback + "\"" +", xmlhttp.responseText);" +
			"}" +
			"};" +
			"xmlhttp.open(\"GET\", " + "\"" + url + "\"" + ", false );" +
			"xmlhttp.send();";
    }

    public void loadPlayerNameId(string response){
        
		JSONNode parsedJSON = JSON.Parse (response);
		// Reads the first element of the JSON array, then fetches that user's stored score.
		JSONNode playerData = parsedJSON [0];
		userName = playerData ["name"].Value;
		userID = playerData ["id"].Value;
		StartCoroutine ("WaitForGetRequest");
    }

    IEnumerator WaitForGetRequest(){
        // Player Score
		string urlUserScore = "http://www.leaderboard.example/api/games/" + gameID + "/" + userID + "/" ;
        WWW wwwUserScore = new WWW(urlUserScore);
        yield return wwwUserScore;
        // On a failed request or an unparsable body, the error is only logged. playerHighScore
        // keeps its previous value (0 before any fetch), and the text below still shows it.
        try{
            JSONNode parsedJson = JSON.Parse(wwwUserScore.text);
            playerHighScore = int.Parse(parsedJson[0]["score"].Value);
        }catch(System.Exception e){
            Debug.Log(e.Message);
        }

        finalScoreText.text = "Your AWESOME Score is: " + playerHighScore;
    }

    public void UploadScore(){

        // A null or "guest" name, in any case, counts as not signed in. Only signed-in players see
        // the thank-you text and upload a score.
        if(userName != null && !userName.ToLower().Equals("guest"))
            ThankYouText.gameObject.SetActive(true);

        if (userName != null && !userName.ToLower().Equals("guest")) {
            // Uses the same formula as the score screen: (active Calroria + bonus) × 100. For
            // example, (8 + 20) × 100 = 2800.
            StartCoroutine (WaitForPostRequest((MPScoreManager.mScore + MPGameScript.mGameScript.getmAddScore()) * 100));
        } 
        else {
            // Guests are sent back to the main app scene with its sign-in panel flagged to open.
            ManagerButton.openSignInPanel = true;
            Application.LoadLevel("CalroriaMainApp");
        }

    }

    IEnumerator WaitForPostRequest(int score){
        

		// Only a score above the fetched high score is pushed. The push is a plain GET with the
		// score in the path, and its result is only logged.
		if (score > playerHighScore) {

			string url = "http://www.leaderboard.example/api/leaderboard/push/" + gameID + "/" + userID + "/" + score + "/";

			WWW wwwPost = new WWW (url); 
			yield return wwwPost;
			if (wwwPost.error == null) {
				Debug.Log ("WWW Ok!: " + wwwPost.text);
			} else {
				Debug.Log ("WWW Error: " + wwwPost.error);
			} 
		} 
    }

    public void loadLeaderBoard(){
        

		// Destroy is deferred to the end of the frame, so childCount stays constant while the loop
		// runs.
		for (int i = 0; i < textPanel.transform.childCount; i++) {
			Destroy (textPanel.transform.GetChild (i).gameObject);
		}

		// Both coroutines run at the same time: one loads the table and the other the player's own
		// score.
		StartCoroutine ("WaitForLeaderBoard");
		StartCoroutine ("WaitForGetRequest");
    }

    IEnumerator WaitForLeaderBoard(){
		string url = "http://www.leaderboard.example/api/games/" + gameID + "/" ;

		WWW www = new WWW (url);
		yield return www;
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.text);
		} else {
			Debug.Log ("WWW Error: " + www.error);
		} 
		// numOfEntries stays 0 if parsing throws, so a failed request draws an empty table. At
		// most ten rows are drawn.
		int numOfEntries =0;
        JSONNode parsedJSON = null;
		try{
			parsedJSON = JSON.Parse (www.text);
			numOfEntries = parsedJSON.Count;
			if (numOfEntries >= 10) {
				numOfEntries = 10;
			}
		}catch(System.Exception e){
			Debug.Log(e.Message);
		}


		for (int i = 0; i < numOfEntries; i++) {

			// Rows step down by 1/1.7 world units from y 2; for example, row 3 sits near 0.24.
			float posY = 2f - (i / 1.7f);
			// Each text is created at a world position. SetParent keeps the world position by
			// default, so only local z is reset to 0 afterwards.
			GameObject nameText = Instantiate(textPrefab , new Vector3(-0.6f, posY, 0), Quaternion.identity) as GameObject;
			nameText.transform.SetParent (textPanel.transform);

			nameText.transform.localScale = new Vector3(1f,1f,1f);

			nameText.transform.localPosition = new Vector3(nameText.transform.localPosition.x, nameText.transform.localPosition.y, 0);
			nameText.GetComponent<Text>().text = parsedJSON[i]["pname"].Value.ToUpper(); // user name

			GameObject scoreText = Instantiate(textPrefab , new Vector3(3.5f, posY, 0), Quaternion.identity) as GameObject;
			scoreText.transform.SetParent (textPanel.transform);

			scoreText.transform.localScale = new Vector3(1f,1f,1f);

			scoreText.transform.localPosition = new Vector3(scoreText.transform.localPosition.x, scoreText.transform.localPosition.y, 0);
			scoreText.GetComponent<Text>().text = parsedJSON[i]["score"].Value; // score

			GameObject rankText = Instantiate(textPrefab , new Vector3(-3.9f, posY, 0), Quaternion.identity) as GameObject;
			rankText.transform.SetParent (textPanel.transform);

			rankText.transform.localScale = new Vector3(1f,1f,1f);

			rankText.transform.localPosition = new Vector3(rankText.transform.localPosition.x, rankText.transform.localPosition.y, 0);
			// The rank is the row index plus one, so it depends on the order the server returns.
			rankText.GetComponent<Text>().text = (i+1).ToString(); // rank
			rankText.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
		}


    }


    // 	LeaderBoard
    public void OnQueryVariableReceived(string response) {
		loadPlayerNameId(response);
	}
}
