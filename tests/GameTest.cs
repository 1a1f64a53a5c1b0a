// Shared by the tests: starts a game in the player, as a user would, and reads what its scene shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected StringWriter output = new StringWriter();
	protected Player player;

	/// <summary>Starts the game, with the user (id, name) signed in when one is given, as the player's Main does.</summary>
	protected void Start(string game, int seed = 1, params string[] user)
	{
		Engine.Seed(seed);
		Engine.Errors.Clear();
		ManagerButton.isLoggedIn = false;
		ManagerButton.mUserName = ManagerButton.mUserId = null;
		ManagerButton.openSignInPanel = false;
		player = new Player(game, output, user);
	}

	protected void Run(params string[] lines) { foreach (string line in lines) player.Run(line); }
	protected static GameObject Find(string name) { return Engine.Find(name); }
	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<Text>(name).text; }
	protected static bool Shows(string name) { GameObject go = Find(name); return go != null && go.activeInHierarchy; }
	/// <summary>Those of the named objects that show.</summary>
	protected static string[] Showing(params string[] names) { return names.Where(Shows).ToArray(); }
	protected void NoErrors() { Assert.Empty(Engine.Errors); }
	/// <summary>The pause shows its screen and stops the clock's text; the resume starts it again.</summary>
	protected void PauseStopsTheClock(string pause, string resume, string clock, string paused, string[] screens)
	{
		Run(pause);
		string time = Text(clock);
		Run("wait 3");
		Assert.Equal(new[] { paused }, Showing(screens));
		Assert.Equal(time, Text(clock));
		Run(resume, "wait 2");
		Assert.False(Shows(paused));
		Assert.NotEqual(time, Text(clock));
	}

	/// <summary>The exit asks for the main app's scene and the leaderboard button opens the page.</summary>
	protected void ExitAndBoardPage(string exit, string board, string page)
	{
		Run(exit, board);
		Assert.True(Said("[LoadLevel] CalroriaMainApp"));
		Assert.True(Said(page));
	}

	/// <summary>Runs frames until the condition holds (a minute at most).</summary>
	protected void Until(Func<bool> condition) { for (int i = 0; i < 1800 && !condition(); i++) Engine.Frame(); Assert.True(condition()); }
	protected bool Said(string line) { return output.ToString().Contains(line); }

	/// <summary>A drag as the user makes it: pointer down on the object, pointer moved to (x, y), pointer up.</summary>
	protected void Drag(string obj, float x, float y, string down = "OnPointerDown", string up = "OnPointerUp")
	{
		Run(obj + " " + down, "mouse " + x + " " + y, obj + " " + up);
	}
}

/// <summary>The scores server's stand-in on a free port of 127.0.0.1, reached through the http_proxy setting.</summary>
public class ScoresFixture : IDisposable
{
	public readonly ScoresServer Server = new ScoresServer(0, new System.Collections.Generic.Dictionary<string, string> { { "7", "ann" }, { "8", "bob" } });
	public ScoresFixture()
	{
		Server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Port);
	}
	public void Dispose() { Server.Stop(); }
}

[CollectionDefinition("scores")]
public class ScoresCollection : ICollectionFixture<ScoresFixture> { }

/// <summary>The leaderboard job as every game has it, on the game's own host and game id.</summary>
[Collection("scores")]
public abstract class LeaderboardTest : GameTest
{
	protected readonly ScoresFixture scores;
	protected LeaderboardTest(ScoresFixture scores) { this.scores = scores; }

	int Pushes() { return output.ToString().Split("{\"kept\":").Length; }
	string Best(string host, int game, string user) { return scores.Server.Handle(host, "/api/games/" + game + "/" + user + "/"); }

	/// <summary>Logs user 7 in through the page's message, reaches the end with endScore, and checks the board.</summary>
	protected void Leaderboard(string game, string host, int gameId, Func<int> end, string finalScoreText = "finalScoreText")
	{
		scores.Server.Handle(host, "/api/leaderboard/push/" + gameId + "/8/5/");
		Start(game);
		Run("LeaderboardObject OnQueryVariableReceived [{\"name\":\"ann\",\"id\":\"7\"}]");
		Assert.Equal("Your AWESOME Score is: 0", Text(finalScoreText));
		int score = end();
		Assert.True(score > 5, "score " + score);
		Run("LeaderboardObject UploadScore");
		Assert.True(Shows("ThankYouText"));
		Assert.Equal("[{\"score\":\"" + score + "\"}]", Best(host, gameId, "7"));
		Run("LeaderboardObject loadLeaderBoard", "LeaderboardObject loadLeaderBoard");
		string[] rows = Find("textPanel").GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
		Assert.Equal(new[] { "ANN", score.ToString(), "1", "BOB", "5", "2" }, rows);
		Assert.Equal("Your AWESOME Score is: " + score, Text(finalScoreText));
		// Once the best on the server is higher, the score is not sent again.
		scores.Server.Handle(host, "/api/leaderboard/push/" + gameId + "/7/" + (score + 1000) + "/");
		int pushes = Pushes();
		Run("LeaderboardObject loadLeaderBoard", "LeaderboardObject UploadScore");
		Assert.Equal(pushes, Pushes());
		NoErrors();
	}
}
