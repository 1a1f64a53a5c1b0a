/*
 * Plays the shape-tracing game: a figure dragged to the centre shows its shape, and the shape is
 * then traced with the mouse. The tests check the score, the milk fill, which figures are enabled,
 * and the win, game-over and menu screens. Choose and Trace hold the input sequences, and Trace
 * also computes the score a trace should add.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CatchItllAllShapelyTest : LeaderboardTest
{
	static readonly string[] screens = { "gameMainMenu", "gameOver", "gameWin", "gameHowToPlay", "gameScene", "gamePause", "whosWinning", "contextSetter" };
	static readonly string[] slides = { "mSlideOne", "mSlidetwo", "mPlaybutton", "mNextbutton" };
	public CatchItllAllShapelyTest(ScoresFixture scores) : base(scores) { }

	static CIADrawImage Draw { get { return CIADrawImage.drawImage; } }
	/// <summary>
	/// Drags figure k to (x, y), by default the centre at (480, 300); a drop at (100, 300) sends
	/// the figure back home.
	/// </summary>
	void Choose(int k, float x = 480, float y = 300) { Drag("CIADragFigure" + k, x, y, "TouchMoved " + k, "TouchEnded " + k); }

	/// <summary>Traces shape k through its points, 2 px off each, or only its first two; returns the score it should add.</summary>
	int Trace(int k, bool whole = true)
	{
		// The shape's points are the children of img plus k.
		Transform[] points = Find("img" + k).transform.Cast<Transform>().ToArray();
		float childDist = 0;
		for (int i = 0; i < (whole ? points.Length : 2); i++)
		{
			Vector3 p = points[i].position;
			// The screen point sits at 60 px per world unit from (482, 302); turned back by the
			// camera, it lands near p, and that gap is what childDist sums.
			Vector3 screen = new Vector3(p.x * 60 + 482, p.y * 60 + 302, 0);
			Run("mouse " + screen.x + " " + screen.y);
			if (i == 0) Run("press");
			Vector3 traced = Camera.main.ScreenToWorldPoint(screen);
			traced.z = 0;
			childDist += Vector3.Distance(traced, p);
		}
		int time = CIATimerScript.timerScript.time;
		Run("release");
		// The expected score is 50 / childDist × (7 − k) + 2 × time, truncated; childDist 0.5, k 4
		// and time 38 give 300 + 76 = 376.
		return (int)((50 / childDist) * (7 - k) + (time * 2));
	}

	[Fact]
	public void MenusSlidesPauseAndExit()
	{
		Start("CatchItllAllShapely");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("CIAButtonManager HowToPlay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("CIAButtonManager ContextSet");
		Assert.Equal(new[] { "mSlideOne", "mNextbutton" }, Showing(slides));
		Run("CIAButtonManager nextButton");
		Assert.Equal(new[] { "mSlidetwo", "mPlaybutton" }, Showing(slides));
		Run("CIAButtonManager OnGameStart", "wait 2");
		Assert.Equal(new[] { "gameScene" }, Showing(screens));
		PauseStopsTheClock("CIAButtonManager PauseGame", "CIATimerScript timer", "timeText", "gamePause", screens);
		Run("CIAButtonManager Home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("CIAButtonManager exitButtonClicked", "CIAButtonManager ShowLeaderBoard", "[OpenURL] http://m.leaderboard.example/hall-of-fame");
		NoErrors();
	}

	[Fact]
	public void TracedShapesPourMilkScoreAndFillTheBarToWin()
	{
		Start("CatchItllAllShapely");
		Run("CIAButtonManager OnGameStart", "wait 0.5");
		Assert.Equal("TIME LEFT: 40", Text("timeText"));
		Assert.Equal(0, Draw.calroriaMilk.fillAmount);
		// Figures 1 to 3 start disabled and figures 4 to 8 start enabled.
		Assert.Equal(new[] { false, false, false, true, true, true, true, true },
			Enumerable.Range(1, 8).Select(k => Get<CIADragFigure>("CIADragFigure" + k).enabled));
		Choose(1);
		Assert.True(Shows("CIADragFigure1"));
		// Dragging a disabled figure shows no shape.
		Assert.False(Shows("img1"));
		Vector3 home = Find("CIADragFigure4").transform.position;
		Choose(4, 100, 300);
		Assert.Equal(home, Find("CIADragFigure4").transform.position);
		Choose(4);
		Assert.False(Shows("CIADragFigure4"));
		Assert.True(Shows("img4"));
		Vector3[] corners = Find("img4").transform.Cast<Transform>().Select(t => t.position).ToArray();
		// The recorded distance is the summed length of the segments between consecutive points,
		// to four decimals.
		Assert.Equal(Enumerable.Range(1, corners.Length - 1).Sum(i => Vector3.Distance(corners[i - 1], corners[i])), CIACreateCentreImage.createCentreImage.objectDistance, 4);
		int score = Trace(4);
		Assert.Equal("AWESOME SCORE: " + score, Text("mAwesomeScore"));
		Assert.Equal("GREAT !...SELECT ANOTHER SHAPE NOW", Text("infoText"));
		float fill = Draw.calroriaMilk.fillAmount;
		Assert.InRange(fill, 0.3f, 0.4f);
		Assert.Equal(fill, Draw.lastFillAmount);
		Choose(5);
		// Tracing only two points is rejected and leaves the fill unchanged.
		Trace(5, false);
		Assert.Equal("INVALID FIGURE !...TRY AGAIN", Text("infoText"));
		Assert.Equal(fill, Draw.calroriaMilk.fillAmount);
		score += Trace(5);
		Assert.Equal("AWESOME SCORE: " + score, Text("mAwesomeScore"));
		Assert.InRange(Draw.calroriaMilk.fillAmount - fill, 0.2f, 0.3f);
		Run("CIACreateCentreImage glassBtnClicked");
		// One glass press enables figure 3 but not figure 2; after three presses, figure 1 can be
		// chosen.
		Assert.True(Get<CIADragFigure>("CIADragFigure3").enabled);
		Assert.False(Get<CIADragFigure>("CIADragFigure2").enabled);
		Run("CIACreateCentreImage glassBtnClicked", "CIACreateCentreImage glassBtnClicked");
		Choose(1);
		score += Trace(1);
		// Shapes 4, 5 and 1 together fill the bar, which brings up the win screen.
		Assert.Equal(1, Draw.calroriaMilk.fillAmount);
		Assert.Equal(new[] { "gameWin" }, Showing(screens));
		Assert.Equal("AWESOME SCORE : " + score, Text("scoreText"));
		NoErrors();
	}

	[Fact]
	public void TheClockAtZeroShowsGameOver()
	{
		Start("CatchItllAllShapely");
		// The round lasts 40 seconds.
		Run("CIAButtonManager OnGameStart", "wait 40");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("CatchItllAllShapely", "www.leaderboard.example", 8, () =>
		{
			// Three presses unlock figures 1 and 2; shape 1 alone does not win, but adding shape 2
			// does.
			Run("CIAButtonManager OnGameStart", "CIACreateCentreImage glassBtnClicked", "CIACreateCentreImage glassBtnClicked", "CIACreateCentreImage glassBtnClicked");
			Choose(1); Trace(1);
			Assert.False(Shows("gameWin"));
			Choose(2); Trace(2);
			Assert.True(Shows("gameWin"));
			return CIACalculateScore.calculateScore.score;
		});
	}
}
