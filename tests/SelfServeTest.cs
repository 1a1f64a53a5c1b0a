/*
 * Tests SelfServe, a mental arithmetic round. An equation of four digits and three operators is
 * shown, and the answer is typed into mInputField and confirmed with return. Meanwhile a round
 * clock and a per-question opponent clock both run. Value evaluates an equation with
 * DataTable.Compute, which applies the usual operator precedence, and formats the result as the
 * expected answer. The tests check menus, both clocks stopping on pause and on back, right, wrong
 * and late answers, hints, running out of chances, and the clock running out.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SelfServeTest : LeaderboardTest
{
	static readonly string[] screens = { "gamePanel", "PausePanel", "gameMainMenu", "gameOver", "gameWin", "gameHowToPlay", "contextSetter", "gameLeaderboard" };
	static readonly string[] slides = { "mSlideOne", "mSlideTwo", "mPlayBtn", "mNextBtn" };
	public SelfServeTest(ScoresFixture scores) : base(scores) { }

	/// <summary>
	/// For example "2+3*4-1" computes to 13 and returns "13".
	/// </summary>
	static string Value(string equation) { return System.Convert.ToDouble(new System.Data.DataTable().Compute(equation, null)).ToString(); }
	void Answer(string value) { Run("type mInputField " + value, "key return"); }

	[Fact]
	public void MenusSlidesAndBothClocksStopOnPauseAndBack()
	{
		Start("SelfServe");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("SSButtonManager howtoplay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("SSButtonManager contextSet");
		Assert.Equal(new[] { "mSlideOne", "mNextBtn" }, Showing(slides));
		Run("SSButtonManager NextBtn");
		Assert.Equal(new[] { "mSlideTwo", "mPlayBtn" }, Showing(slides));
		Run("SSButtonManager GameStart", "wait 2");
		Assert.Equal(new[] { "gamePanel" }, Showing(screens));
		// Pause and back each freeze both clocks for 3 s, and resume restarts them.
		foreach (string stop in new[] { "pause", "back" })
		{
			Run("SSButtonManager " + stop);
			string time = Text("mTimeLeft"), opponent = Text("mOpponentTimeText");
			Run("wait 3");
			Assert.Equal(new[] { stop == "pause" ? "PausePanel" : "gameMainMenu" }, Showing(screens));
			Assert.Equal(time, Text("mTimeLeft"));
			Assert.Equal(opponent, Text("mOpponentTimeText"));
			Run("SSButtonManager resume", "wait 2");
			Assert.NotEqual(time, Text("mTimeLeft"));
			Assert.NotEqual(opponent, Text("mOpponentTimeText"));
		}
		Run("SSButtonManager home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("SSButtonManager ExitBtn", "SSButtonManager ShowLeaderBoard", "[OpenURL] http://m.gamesite.example/hall-of-awesomeness");
		NoErrors();
	}

	[Fact]
	public void RightWrongAndLateAnswersHintsAndTheEnd()
	{
		Start("SelfServe");
		Run("SSButtonManager GameStart", "wait 0.5");
		string equation = Text("mEquationText");
		Assert.Matches("^[1-9][*+-][1-9][*+-][1-9][*+-][1-9]$", equation);
		// With the digits removed and the operators sorted, the result is "*+-", so each operator
		// appears exactly once.
		Assert.Equal("*+-", string.Concat(Regex.Replace(equation, "[0-9]", "").ToCharArray().OrderBy(c => "*+-".IndexOf(c))));
		Assert.Equal("CHANCES LEFT  :  3", Text("mLifeTxt"));
		Assert.Equal("Score :  0", Text("mScoreText"));
		Assert.Equal("TIME LEFT : 02:00", Text("mTimeLeft"));
		Assert.Equal("Opponent Time : 19", Text("mOpponentTimeText"));
		Run("SSGameScript onHintClicked");
		// The hint shows the multiplication part with its value, for example "3*4 = 12", and
		// focuses the input field. It clears after 3 s.
		Match product = Regex.Match(equation, "([1-9])\\*([1-9])");
		Assert.Equal(product.Value + " = " + Value(product.Value), Text("mHintText"));
		Assert.Same(Find("mInputField"), UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		Run("wait 3");
		Assert.Equal("", Text("mHintText"));
		// A right answer adds 20 points and sets the opponent clock to 20 without costing a
		// chance.
		Answer(Value(equation));
		Assert.Equal("Score :  20", Text("mScoreText"));
		Assert.Equal("Opponent Time : 20", Text("mOpponentTimeText"));
		Assert.Equal("CHANCES LEFT  :  3", Text("mLifeTxt"));
		// Return on an empty field costs no chance.
		Run("key return");
		Assert.Equal("CHANCES LEFT  :  3", Text("mLifeTxt"));
		equation = Text("mEquationText");
		// Appending 1 makes the answer wrong, which costs a chance and keeps the same equation.
		Answer(Value(equation) + "1");
		Assert.Equal("CHANCES LEFT  : 2", Text("mLifeTxt"));
		Assert.Equal("Oops! Wrong answer! -1 chance", Text("mDialogText"));
		Run("wait 2");
		Assert.False(Shows("mDialogImage"));
		Assert.Equal(equation, Text("mEquationText"));
		// Leaving the question unanswered for 20 s costs another chance and brings a new equation.
		Run("wait 20");
		Assert.Equal("CHANCES LEFT  : 1", Text("mLifeTxt"));
		Assert.NotEqual(equation, Text("mEquationText"));
		// Digits joined by +, - and * always give an integer, so 0.5 is wrong; losing the last
		// chance ends the round with 20 points.
		Answer("0.5");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		Assert.Equal("Your AWESOME Score : 20", Text("mScoreTxt"));
		Run("SSButtonManager GameStart");
		// Setting the counter to 2 makes the round clock run out after 2 s.
		SSGameScript.mGameScript.mCounterTime = 2;
		Run("wait 2");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("SelfServe", "www.game-scores.example", 1, () =>
		{
			Run("SSButtonManager GameStart");
			Answer(Value(Text("mEquationText")));
			// One right answer, then three wrong ones use up all three chances and end the round
			// at 20.
			Answer("0.5"); Answer("0.5"); Answer("0.5");
			return SSGameScript.mGameScript.mScore;
		});
	}
}
