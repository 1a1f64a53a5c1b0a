/*
 * Plays the 4×4 placement game, where items 1 to 4 are dragged from a palette onto cells. It
 * checks placement and removal, the red marking of a full row or column with a repeat, hints, the
 * clock, the win score and the leaderboard, including a signed-in player and an unreachable
 * server. X, Y and Fit turn a cell number into a drop point and a solving item. ThroughProxy sends
 * the games' requests to a local port for the server tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MilkCheckersTest : LeaderboardTest
{
	static readonly string[] screens = { "gameScene", "gameMainMenu", "gameOver", "gameWin", "gameHowToPlay", "gamePause", "gameLeaderboard" };
	public MilkCheckersTest(ScoresFixture scores) : base(scores) { }

	/// <summary>
	/// Cell i is in column i % 4 and row i / 4, with cells 90 px apart, so cell 6 is dropped at
	/// (525, 345).
	/// </summary>
	static float X(int cell) { return 345 + 90 * (cell % 4); }
	static float Y(int cell) { return 435 - 90 * (cell / 4); }
	void Drop(int item, int cell) { Drag("PaletteItem" + item, X(cell), Y(cell)); }
	/// <summary>
	/// (row + column) % 4 + 1 shifts each row by one, so every item appears once per row and
	/// column; cell 5 gets item 3.
	/// </summary>
	static int Fit(int cell) { return (cell / 4 + cell % 4) % 4 + 1; }
	static MCBlockManager Cell(int i) { return Get<MCBlockManager>("MCBlockManager" + i); }

	/// <summary>
	/// Fills the grid with Fit items and waits past the delay before the win, then returns the
	/// score.
	/// </summary>
	int Win()
	{
		Run("MCButtonManager play");
		for (int i = 0; i < 16; i++) Drop(Fit(i), i);
		Run("wait 2.1");
		return MCWinScoreManager.mScore;
	}

	[Fact]
	public void MenusSwitchScreensAndThePauseStopsTheClock()
	{
		Start("MilkCheckers");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MCButtonManager howtoplay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("MCButtonManager play", "wait 1");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		PauseStopsTheClock("MCButtonManager pause", "MCButtonManager resume", "mTimeTxt", "gamePause", screens);
		Run("MCButtonManager back");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MCButtonManager howtoplay", "MCButtonManager home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("MCButtonManager exitButtonClicked", "MCButtonManager ShowLeaderBoard", "[OpenURL] http://m.gamehub.example/hall-of-fame");
		NoErrors();
	}

	[Fact]
	public void ARoundFilledWithEachItemOncePerRowAndColumnIsWon()
	{
		Start("MilkCheckers");
		Run("MCButtonManager play");
		Assert.Equal("Time : 05:00", Text("mTimeTxt"));
		Assert.Equal("HINTS LEFT : 3", Text("mHintsLeftTxt"));
		Assert.All(Enumerable.Range(0, 16), i => Assert.Equal(0, Cell(i).mElementId));
		Drop(2, 5);
		Assert.Equal(2, Cell(5).mElementId);
		Assert.Equal("item2", Cell(5).image.sprite.name);
		// A drop on a filled cell and a drop off the grid both leave the grid as it was.
		Drop(3, 5);
		Drag("PaletteItem3", 100, 100);
		Assert.Equal(2, Cell(5).mElementId);
		Assert.Equal(1, Enumerable.Range(0, 16).Count(i => Cell(i).mElementId != 0));
		Run("PlacedItem5 OnPointerDown", "mouse 100 100", "PlacedItem5 OnPointerUp");
		Assert.Equal(0, Cell(5).mElementId);
		for (int i = 0; i < 16; i++) Drop(Fit(i), i);
		// The win shows between 1.9 and 2.1 seconds after the grid is full.
		Run("wait 1.9");
		Assert.False(Shows("gameWin"));
		int left = MCGridManager.mGridInstance.mTime;
		Run("wait 0.2");
		Assert.True(Shows("gameWin"));
		// The score is 8000 / time left + 300 in integer division; for example, 298 left gives 26
		// + 300 = 326.
		Assert.Equal("Your Score : " + (8000 / left + 300), Text("mScoreText"));
		NoErrors();
	}

	[Fact]
	public void ARepeatedItemInAFullRowOrColumnTurnsItRedAndShowsTheDialogue()
	{
		Start("MilkCheckers");
		Run("MCButtonManager play");
		foreach (int i in new[] { 0, 1, 2 }) Drop(i + 1, i);
		Drop(1, 3);
		Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(Color.red, Cell(i).image.color));
		Assert.Equal(Color.white, Cell(4).image.color);
		Assert.True(Shows("MCDilogueManager"));
		// The dialogue hides after about two seconds, and removing the repeated item turns the
		// rest of the row white again.
		Run("wait 2.1");
		Assert.False(Shows("MCDilogueManager"));
		Run("PlacedItem3 OnPointerDown", "mouse 100 100", "PlacedItem3 OnPointerUp");
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Color.white, Cell(i).image.color));
		// A column: cells 0, 4, 8 and 12.
		Drop(2, 4); Drop(3, 8); Drop(1, 12);
		Assert.All(new[] { 0, 4, 8, 12 }, i => Assert.Equal(Color.red, Cell(i).image.color));
		Assert.Equal(Color.white, Cell(1).image.color);
		NoErrors();
	}

	[Fact]
	public void AHintFillsAnEmptyCellThatFitsItsRowAndColumnThreeTimes()
	{
		Start("MilkCheckers");
		Run("MCButtonManager play");
		// Cells 10 and 15 stay empty, so the hint must fill one of them with its Fit item.
		for (int i = 0; i < 16; i++) if (i != 15 && i != 10) Drop(Fit(i), i);
		Run("MCGridManager hint");
		Assert.Equal("HINTS LEFT : 2", Text("mHintsLeftTxt"));
		int filled = Cell(15).mElementId != 0 ? 15 : 10;
		Assert.Equal(Fit(filled), Cell(filled).mElementId);
		// Two more hints leave the counter at 1, so once the grid is full a hint is not spent.
		Run("MCGridManager hint", "MCGridManager hint");
		Assert.Equal("HINTS LEFT : 1", Text("mHintsLeftTxt"));
		Run("wait 2.1");
		Assert.True(Shows("gameWin"));
		// A new round resets the counter to three; a fourth hint at zero fills nothing, which
		// leaves three filled cells.
		Run("MCButtonManager play", "MCGridManager hint", "MCGridManager hint", "MCGridManager hint", "MCGridManager hint");
		Assert.Equal("HINTS LEFT : 0", Text("mHintsLeftTxt"));
		Assert.Equal(3, Enumerable.Range(0, 16).Count(i => Cell(i).mElementId != 0));
		NoErrors();
	}

	[Fact]
	public void TheClockReachingZeroShowsGameOver()
	{
		Start("MilkCheckers");
		Run("MCButtonManager play", "wait 298.5");
		// With a second and a half of the five minutes left, the clock shows 00:02.
		Assert.Equal("Time : 00:02", Text("mTimeTxt"));
		Assert.False(Shows("gameOver"));
		Run("wait 1");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("MilkCheckers", "leaderboard.example", 1, Win);
	}

	/// <summary>Runs body with the games' requests sent to that port of 127.0.0.1, then restores the setting.</summary>
	static void ThroughProxy(int port, Action body)
	{
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		try { body(); }
		finally { Environment.SetEnvironmentVariable("http_proxy", proxy); }
	}

	[Fact]
	public void SignedInAtStartTheBestShowsAndTheScoreGoesUnderThatId()
	{
		// A server of its own, so that user 42 stays off the other tests' boards.
		var server = new ScoresServer(0, new System.Collections.Generic.Dictionary<string, string>());
		server.Start();
		ThroughProxy(server.Port, () =>
		{
			// Stores a best score of 5 for user 42 in game 1 before the game starts.
			server.Handle("leaderboard.example", "/api/leaderboard/push/1/42/5/");
			Start("MilkCheckers", 1, "42", "cy");
			Assert.Equal("Your AWESOME Score is: 5", Text("finalScoreText"));
			int score = Win();
			Run("LeaderboardObject UploadScore");
			// The uploaded score comes back for that user as a string inside a JSON array.
			Assert.Equal("[{\"score\":\"" + score + "\"}]", server.Handle("leaderboard.example", "/api/games/1/42/"));
			NoErrors();
		});
		server.Stop();
	}

	[Fact]
	public void AGuestIsSentToSignInAndAStoppedServerShowsZero()
	{
		Start("MilkCheckers");
		Run("LeaderboardObject UploadScore");
		Assert.True(ManagerButton.openSignInPanel);
		Assert.True(Said("[LoadLevel] CalroriaMainApp"));
		// Takes a free loopback port and closes it, so requests through the proxy find nothing
		// listening and fail.
		var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		closed.Start();
		int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		ThroughProxy(port, () =>
		{
			Start("MilkCheckers");
			Run("LeaderboardObject OnQueryVariableReceived [{\"name\":\"guest\",\"id\":\"9\"}]", "LeaderboardObject loadLeaderBoard");
			Assert.Equal("Your AWESOME Score is: 0", Text("finalScoreText"));
			Assert.True(Said("WWW Error: "));
			// Cleared so that the next assert proves the second upload sets it again.
			ManagerButton.openSignInPanel = false;
			Run("LeaderboardObject UploadScore");
			Assert.True(ManagerButton.openSignInPanel);
			NoErrors();
		});
	}
}
