/*
 * Fetches and shows the online leaderboard for a fixed game ID, plus the signed-in player's stored
 * score. It uploads the round's score only when that score beats the stored one. The user's name
 * and ID come from ManagerButton in Start, or from a JSON response passed to
 * OnQueryVariableReceived. Every request is a GET in a coroutine, with the IDs and score placed in
 * the URL path.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using SimpleJSON;

public class SSLeaderBoardManager : MonoBehaviour {

	public static SSLeaderBoardManager leaderBoardManager;
    private string userName;
    private string userID;
    private int gameID;
    public Text ThankYouText;

    public GameObject textPrefab;
    public GameObject textPanel;
    int playerHighScore;
    public Text finalScoreText;

    /// <summary>
    /// Each value equals the numeric ID the score service uses for that game.
    /// </summary>
    enum Games { SelfServe = 1, MilkRuzzle = 2, MilkCheckers = 3, MilkMarathon = 4, MilkPirates = 5, MilkMaze = 6, 
        MilkyWay = 7, CatchItllAllShapely = 8, Awesomify = 9};
	
	void Awake()
	{
        leaderBoardManager = this;
	}
	
	// Use this for initialization
	void Start () {
		// The game is fixed, so gameID is always 1 here; the switch maps each enum member to its
		// own number.
		Games whichGame = Games.SelfServe;// as per game type
		switch(whichGame)
		{
		case Games.MilkCheckers :						// as per int game id
			gameID = 3;
			break;
		case Games.MilkRuzzle :
			gameID = 2;
			break;
		case Games.SelfServe :
			gameID = 1;
			break;
		case Games.MilkMarathon :
			gameID = 4;
			break;
		case Games.MilkPirates :
			gameID = 5;
			break;
		case Games.MilkMaze :
			gameID = 6;
			break;
		case Games.MilkyWay :
			gameID = 7;
			break;
		case Games.CatchItllAllShapely:
			gameID = 8;
			break;
		case Games.Awesomify:
			gameID = 9;
			break;
		default :
			break;
		}
        if (ManagerButton.isLoggedIn) {
            userName = ManagerButton.mUserName;
            userID = ManagerButton.mUserId;
            StartCoroutine("WaitForGetRequest");
        }
	}

    /// <summary>
    /// Builds a JavaScript snippet that makes a synchronous GET and, on status 200, sends the
    /// response text to the scene object "LeaderboardObject" through the named callback method.
    /// </summary>
    string httpFunction(string url, string callback)
    {
        return "if (window.XMLHttpRequest){xmlhttp=new XMLHttpRequest();}else{xmlhttp=new ActiveXObject(\"Microsoft.XMLHTTP\");}xmlhttp.onreadystatechange=function(){" +
"if (xmlhttp.readyState==4 && xmlhttp.status==200){" +
"u.getUnity().SendMessage(\"LeaderboardObject\", \"" + callback + "\", xmlhttp.responseText);}" +
"};xmlhttp.open(\"GET\", \"" + url + "\", false );xmlhttp.send();";
    }

    /// <summary>
    /// Expects a JSON array and takes the name and ID from its first element.
    /// </summary>
    public void OnQueryVariableReceived(string response)
    {

        JSONNode Jsondata = JSON.Parse(response);
        JSONNode jMember = Jsondata[0];
        userName = jMember["name"].Value;
        userID = jMember["id"].Value;
        StartCoroutine("WaitForGetRequest");

    }

    IEnumerator WaitForGetRequest()
    {
        string urlUserScore = "http://www.game-scores.example/api/games/" + gameID + "/" + userID + "/";
        WWW wwwUserScore = new WWW(urlUserScore);
        yield return wwwUserScore;

        try
        {
            var parsedJson = JSON.Parse(wwwUserScore.text);
            // If the response is missing or malformed, the exception is only logged and
            // playerHighScore keeps its previous value, 0 at first.
            playerHighScore = int.Parse(parsedJson[0]["score"].Value);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }

        finalScoreText.text = "Your AWESOME Score is: " + playerHighScore;
    }

    public void UploadScore()
    {
        // Guest and unnamed users are sent to the sign-in panel in another scene instead of
        // uploading.
        if (userName != null && !userName.ToLower().Equals("guest"))
        {
            ThankYouText.gameObject.SetActive(true);
            StartCoroutine(WaitForPostRequest(SSGameScript.mGameScript.mScore));
        }
        else
        {
            ManagerButton.openSignInPanel = true;
            Application.LoadLevel("CalroriaMainApp");
        }
    }

    IEnumerator WaitForPostRequest(int score)
    {
        // Only a new personal best is pushed, which depends on WaitForGetRequest having set
        // playerHighScore first.
        if (score > playerHighScore)
        {
            string url = "http://www.game-scores.example/api/leaderboard/push/" + gameID + "/" + userID + "/" + score + "/";
            WWW wwwPost = new WWW(url);
            yield return wwwPost;

            if (wwwPost.error == null)
            {
                UnityEngine.Debug.Log("WWW Ok!: " + wwwPost.text);
            }
            else
            {
                UnityEngine.Debug.Log("WWW Error: " + wwwPost.error);
            }
        }
    }

    public void loadLeaderBoard()
    {
        // Destroy takes effect at the end of the frame, so childCount does not change during this
        // loop and every old row is removed.
        for (int i = 0; i < textPanel.transform.childCount; i++)
        {
            Destroy(textPanel.transform.GetChild(i).gameObject);
        }
        StartCoroutine("WaitForLeaderBoard");
        StartCoroutine("WaitForGetRequest");
    }

    IEnumerator WaitForLeaderBoard()
    {
        string url = "http://www.game-scores.example/api/games/" + gameID + "/";
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            UnityEngine.Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Error: " + www.error);
        }

        int numOfEntries = 0;
        JSONNode parsedJSON = null;
        try
        {
            parsedJSON = JSON.Parse(www.text);
            numOfEntries = parsedJSON.Count;
            // At most the first ten entries are shown; if parsing fails, the count stays 0 and no
            // rows are built.
            if (numOfEntries >= 10)
            {
                numOfEntries = 10;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }

        for (int i = 0; i < numOfEntries; i++)
        {
            // Rows go down by 1/1.7 units each: row 0 is at y 2.0, row 1 at about 1.41, and row 9
            // at about -3.29.
            float ypos = 2.0f - i / 1.7f;
            //instantiate prefab for one row
            GameObject name = Instantiate(textPrefab, new Vector3(-0.6f, ypos, 0.0f), Quaternion.identity) as GameObject;
            name.transform.SetParent(textPanel.transform);
            name.transform.localScale = new Vector3(1, 1, 1);
            // SetParent keeps the world position, so scale and local z are reset to fit the panel.
            name.transform.localPosition = new Vector3(name.transform.localPosition.x, name.transform.localPosition.y, 0);
            name.GetComponent<Text>().text = parsedJSON[i]["pname"].Value.ToUpper();

            GameObject score = Instantiate(textPrefab, new Vector3(3.5f, ypos, 0.0f), Quaternion.identity) as GameObject;
            score.transform.SetParent(textPanel.transform);
            score.transform.localScale = new Vector3(1, 1, 1);
            score.transform.localPosition = new Vector3(score.transform.localPosition.x, score.transform.localPosition.y, 0);
            score.GetComponent<Text>().text = parsedJSON[i]["score"].Value;

            GameObject rank = Instantiate(textPrefab, new Vector3(-3.9f, ypos, 0.0f), Quaternion.identity) as GameObject;
            rank.transform.SetParent(textPanel.transform);
            rank.transform.localScale = new Vector3(1, 1, 1);
            rank.transform.localPosition = new Vector3(rank.transform.localPosition.x, rank.transform.localPosition.y, 0);
            rank.GetComponent<Text>().text = (i + 1).ToString();
            // Each row places rank, name and score prefabs at x -3.9, -0.6 and 3.5 respectively.
            rank.GetComponent<Text>().alignment = TextAnchor.MiddleRight;

        }
    }
}
