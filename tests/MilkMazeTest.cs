/*
 * Drives the MilkMaze game with commands passed to Run. After each step it checks which screen is
 * visible by giving the screens list to Showing. One test walks the menus, pause, home and exit.
 * One checks dragging along the path, a wall hit, the timed dialogs and the win score. One plays a
 * solved round through the shared Leaderboard check. Every test opens the game with Start and
 * closes with NoErrors, and Solve needs maze one to be open already.
 */
using Xunit;

public class MilkMazeTest : LeaderboardTest
{
	/// <summary>
	/// Every screen the assertions can name; each Showing call is expected to find exactly one of
	/// them visible.
	/// </summary>
	static readonly string[] screens = { "gameScene", "gameMainMenu", "gameOver", "gameWin", "gameHowToPlay", "gamePause", "gameMazeSelection", "gameLeaderboard" };
	public MilkMazeTest(ScoresFixture scores) : base(scores) { }

	/// <summary>Maze 1 from its start, down its path and along the bottom to the end.</summary>
	void Solve() { Run("mouse 274 530", "press", "mouse 274 400", "mouse 274 200", "mouse 274 60", "mouse 400 60", "mouse 690 40"); }

	[Fact]
	public void MenusMazeSelectionPauseAndExit()
	{
		Start("MilkMaze");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MMZButtonManager howtoplay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("MMZButtonManager StartGameClicked");
		Assert.Equal(new[] { "gameMazeSelection" }, Showing(screens));
		Run("MMZButtonManager mazeOne", "wait 2");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		// The pause and resume commands go to PauseStopsTheClock together with the clock's text
		// object and the pause screen it should show.
		PauseStopsTheClock("MMZButtonManager pause", "MMZButtonManager resume", "mTimeLeft", "gamePause", screens);
		Run("MMZButtonManager backtohome");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MMZButtonManager resetGame");
		Assert.Equal(new[] { "gameMazeSelection" }, Showing(screens));
		Run("MMZButtonManager home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("MMZButtonManager exitBtm", "MMZButtonManager ShowLeaderBoard", "[OpenURL] http://m.game-portal.example/hall-of-awesomeness");
		Run("MMZButtonManager mazeOne");
		Solve();
		// After a solved round, pausing and then going back home is asserted to leave the game
		// screen showing.
		Run("wait 0.1", "MMZButtonManager pause", "MMZButtonManager backtohome");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		NoErrors();
	}

	[Fact]
	public void DragsAlongThePathWallsReleaseAndScores()
	{
		Start("MilkMaze");
		Run("MMZButtonManager mazeOne");
		Assert.Equal("Time left: 60", Text("mTimeLeft"));
		// A release partway down the path ends the drag. A later press at 274 300, away from the
		// start point, does not begin a new one. Only a press back at 274 530 sets mDragging.
		Run("mouse 274 530", "press", "mouse 274 400", "mouse 274 300", "release");
		Assert.False(MMZPlayerManager.mPlayerManager.mDragging);
		Run("mouse 274 300", "press");
		Assert.False(MMZPlayerManager.mPlayerManager.mDragging);
		Run("release", "mouse 274 530", "press");
		Assert.True(MMZPlayerManager.mPlayerManager.mDragging);
		// Right of the maze is outside it, as left of it is: no wall is read there.
		Run("mouse 800 430");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		// Moving sideways off the path to 400 400 is expected to hit a wall and end the round on
		// the game-over screen.
		Run("mouse 274 400", "mouse 400 400");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		// The clock stopped at the wall; the old drag does not carry into the next round.
		Run("release", "MMZButtonManager home", "wait 61");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		// Releasing on the end point after holding the press for 2.1 s does not win, so the round
		// goes on and its clock keeps falling.
		Run("MMZButtonManager mazeOne", "mouse 690 40", "press", "mouse 691 40", "wait 2.1", "release");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		// Until polls for 31 s left; one more second reaches 30 and shows the dialog, which has
		// gone again 2 s later.
		Until(() => Text("mTimeLeft") == "Time left: 31");
		Assert.False(Shows("mDialogueImage"));
		Run("wait 1");
		Assert.Equal("Time Left 30 Secs", Text("mDialogText"));
		Run("wait 2");
		Assert.False(Shows("mDialogueImage"));
		Solve();
		// mCounterTime is read straight after Solve. The win screen is absent at 1.9 s and shown
		// by 2.1 s, scoring that value times 7; for example, 45 s left gives 315.
		int left = MMZPlayerManager.mPlayerManager.mCounterTime;
		Run("wait 1.9");
		Assert.False(Shows("gameWin"));
		Run("wait 0.2");
		Assert.Equal(new[] { "gameWin" }, Showing(screens));
		Assert.Equal("Your AWESOME Score : " + left * 7, Text("mScoreText"));
		Run("MMZButtonManager mazeMilk", "wait 2.1");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		Start("MilkMaze");
		// In mazeMilk a press at 515 465 after 5 s wins with a fixed score of 550.
		Run("MMZButtonManager mazeMilk", "wait 5", "mouse 515 465", "press", "wait 2.1");
		Assert.Equal("Your AWESOME Score : 550", Text("mScoreText"));
		Start("MilkMaze");
		// At 50.1 s into the 60 s round the ten-second warning shows, and ten more seconds end the
		// round.
		Run("MMZButtonManager mazeOne", "wait 50.1");
		Assert.Equal("Hurry up!\nTime Left 10 Secs", Text("mDialogText"));
		Run("wait 10");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		// The round below returns the score it produced; here it reads MMZWinScore.mScore after
		// the 2.1 s delay before the win screen.
		Leaderboard("MilkMaze", "www.scores.example", 6, () =>
		{
			Run("MMZButtonManager mazeOne", "wait 3");
			Solve();
			Run("wait 2.1", "release");
			return MMZWinScore.mScore;
		});
	}
}
