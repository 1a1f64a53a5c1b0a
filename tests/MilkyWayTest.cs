/*
 * Tests MilkyWay, where numbered drag figures are dropped into a play area and turn into placed
 * items. The score comes from the summed distance between each item and its target. Place drags
 * figure k to a screen point using that figure's own touch-moved and touch-ended events, and At
 * reads world positions. The tests cover menus, slides and pause, which figures can be dragged,
 * drops inside and outside the area, the timed dialogs and the score formula.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MilkyWayTest : LeaderboardTest
{
	static readonly string[] screens = { "gameScreen", "pauseScreen", "gameMainMenu", "gameOver", "gameHowToPlay", "contextSetter", "gameLeaderboard" };
	static readonly string[] slides = { "slide1Text", "slide2Text", "slide3Text", "nextButton", "playButton", "milkyWayImage", "milkyWayStar1" };
	public MilkyWayTest(ScoresFixture scores) : base(scores) { }

	void Place(int k, float x, float y) { Drag("MWDragFigure" + k, x, y, "TouchMoved " + k, "TouchEnded " + k); }
	static Vector3 At(string name) { return Find(name).transform.position; }

	[Fact]
	public void MenusSlidesPauseAndExit()
	{
		Start("MilkyWay");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MWButtonManager HowToPlay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("MWButtonManager SlideShow");
		Assert.Equal(new[] { "slide1Text", "nextButton", "milkyWayImage", "milkyWayStar1" }, Showing(slides));
		Run("MWButtonManager NextSlide");
		Assert.Equal(new[] { "slide2Text", "nextButton", "milkyWayImage" }, Showing(slides));
		Run("MWButtonManager NextSlide");
		Assert.Equal(new[] { "slide3Text", "playButton" }, Showing(slides));
		Run("MWButtonManager OnGameStart", "wait 2");
		Assert.Equal(new[] { "gameScreen" }, Showing(screens));
		PauseStopsTheClock("MWGameScript PauseGame", "MWButtonManager resume", "timeText", "pauseScreen", screens);
		// After a resumed pause the next round opens on the game screen with a full clock.
		Run("wait 60", "MWButtonManager OnGameStart");
		Assert.Equal(new[] { "gameScreen" }, Showing(screens));
		// A round started after the clock has run out shows 59 straight away.
		Assert.Equal("TIME LEFT : 59", Text("timeText"));
		Run("MWButtonManager Home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("MWButtonManager exitBtm", "MWButtonManager ShowLeaderBoard", "[OpenURL] http://m.scores-portal.example/hall-of-awesomeness");
		NoErrors();
	}

	[Fact]
	public void ItemsDroppedInThePlayAreaAreScoredByTheirDistances()
	{
		Start("MilkyWay");
		Run("MWButtonManager OnGameStart");
		Assert.Equal("TIME LEFT : 59", Text("timeText"));
		// At the start only figures 1 to 4 can be dragged; 5 to 8 are disabled.
		Assert.All(new[] { 1, 2, 3, 4 }, k => Assert.True(Get<MWDragFigure>("MWDragFigure" + k).enabled));
		Assert.All(new[] { 5, 6, 7, 8 }, k => Assert.False(Get<MWDragFigure>("MWDragFigure" + k).enabled));
		Vector3 home = At("MWDragFigure5");
		// A disabled figure dropped in the area stays visible and in its home position.
		Place(5, 480, 300);
		Assert.True(Shows("MWDragFigure5"));
		Assert.Equal(home, At("MWDragFigure5"));
		// glassBtnClicked enables figure 5 but not figure 6.
		Run("MWGameScript glassBtnClicked");
		Assert.True(Get<MWDragFigure>("MWDragFigure5").enabled);
		Assert.False(Get<MWDragFigure>("MWDragFigure6").enabled);
		home = At("MWDragFigure2");
		// A drop at 700 300 falls outside the play area, so figure 2 returns home.
		Place(2, 700, 300);
		Assert.True(Shows("MWDragFigure2"));
		Assert.Equal(home, At("MWDragFigure2"));
		// Once enabled, figure 5 dropped in the area hides and item5 appears at the origin,
		// lighting star1. The next placement lights star2.
		Place(5, 480, 300);
		Assert.False(Shows("MWDragFigure5"));
		Assert.True(Shows("item5"));
		Assert.Equal(new Vector3(0, 0, 0), At("item5"));
		Assert.True(Shows("star1"));
		Place(1, 390, 375);
		Assert.True(Shows("star2"));
		// A placed item can be dragged again; item1 moved to 420 400 lands at (-1, 5/3, 0).
		Run("item1 ItemTouched", "mouse 420 400", "item1 ItemReleased");
		Assert.Equal(new Vector3(-1, 5 / 3f, 0), At("item1"));
		// The total of the eight target-to-item distances, the divisor in the score.
		float distance = Enumerable.Range(1, 8).Sum(k => Vector3.Distance(At("target" + k), At("item" + k)));
		Until(() => Text("timeText") == "TIME LEFT : 31");
		Assert.False(Shows("mDialogImage"));
		Run("wait 1");
		Assert.Equal("Time Left 30 Secs", Text("mText"));
		Run("wait 2");
		Assert.False(Shows("mDialogImage"));
		Run("wait 18");
		Assert.Equal("Time Left 10 Secs", Text("mText"));
		Run("wait 10");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		// The score is (int)(120 * 5 / distance); a total distance of 10 gives 60.
		Assert.Equal("Your AWESOME SCORE is " + (int)(120 * (5 / distance)), Text("scoreText"));
		Run("MWButtonManager Home", "MWButtonManager OnGameStart");
		Place(1, 390, 375);
		distance = Enumerable.Range(1, 8).Sum(k => Vector3.Distance(At("target" + k), At("item" + k)));
		Run("wait 60");
		// In this round the factor is 60 instead of 120.
		Assert.Equal("Your AWESOME SCORE is " + (int)(60 * (5 / distance)), Text("scoreText"));
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("MilkyWay", "www.gamesite.example", 7, () =>
		{
			Run("MWButtonManager OnGameStart");
			Place(1, 390, 375);
			Place(2, 480, 375);
			Run("wait 60");
			// awesomeScore is truncated to an int for the board.
			return (int)MWScoreManager.scoreManager.awesomeScore;
		});
	}
}
