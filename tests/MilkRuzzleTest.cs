/*
 * Tests MilkRuzzle's letter grid, four cells wide, where a word is made by pressing on a cell,
 * moving over neighbouring cells and releasing. Cells and Letters read the grid manager's block
 * array. Laid reads the private mAwesomeBlockArr by reflection and maps each block to its cell
 * index. Trace turns cell indices into mouse positions, and Spell overwrites cell letters to force
 * a known word. The tests cover the menus and pause, scoring of the laid word, a dictionary word
 * and a non-word, the hint tint, and a leaderboard round.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MilkRuzzleTest : LeaderboardTest
{
	static readonly string[] screens = { "gamePanel", "PausePanel", "gameMainMenu", "gameOver", "gameLeaderboard", "gameHowToPlay", "contextSetter" };
	static readonly string[] slides = { "mplayButton", "mslideTextOne", "mslideTextTwo", "mnextButton" };
	public MilkRuzzleTest(ScoresFixture scores) : base(scores) { }

	static MRBlockManager[] Cells { get { return MRGridManager.mGridInstance.mBlockArr; } }
	/// <summary>
	/// Every cell's letter in array order, used as a snapshot to tell whether the grid was
	/// refilled.
	/// </summary>
	static string Letters { get { return string.Concat(Cells.Select(c => c.character.text)); } }
	static int[] Laid()
	{
		// Renaming or retyping this private field makes GetField return null and the cast or
		// lookup fail.
		var laid = (List<MRBlockManager>)typeof(MRGridManager).GetField("mAwesomeBlockArr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MRGridManager.mGridInstance);
		// IndexOf gives -1 for a block that is not in Cells.
		return laid.Select(b => System.Array.IndexOf(Cells, b)).ToArray();
	}

	/// <summary>Press on the first cell, move across the others, release.</summary>
	void Trace(params int[] cells)
	{
		// Cell i sits at column i % 4 and row i / 4. x grows by 60 per column from 390 and y falls
		// by 60 per row, so cell 5 is pressed at 450 330.
		Run("mouse " + (390 + 60 * (cells[0] % 4)) + " " + (390 - 60 * (cells[0] / 4)), "press");
		foreach (int c in cells.Skip(1)) Run("mouse " + (390 + 60 * (c % 4)) + " " + (390 - 60 * (c / 4)));
		Run("release");
	}

	/// <summary>
	/// Writes word[i] into cell cells[i], so word must be at least as long as cells.
	/// </summary>
	void Spell(string word, params int[] cells) { for (int i = 0; i < cells.Length; i++) Cells[cells[i]].character.text = word[i].ToString(); }

	[Fact]
	public void MenusSlidesPauseAndExit()
	{
		Start("MilkRuzzle");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		Run("MRButtonManager howtoplay");
		Assert.Equal(new[] { "gameHowToPlay" }, Showing(screens));
		Run("MRButtonManager contextSet");
		Assert.Equal(new[] { "mslideTextOne", "mnextButton" }, Showing(slides));
		Run("MRButtonManager nextButton");
		Assert.Equal(new[] { "mplayButton", "mslideTextTwo" }, Showing(slides));
		Run("MRButtonManager play", "wait 1");
		Assert.Equal(new[] { "gamePanel" }, Showing(screens));
		// The press on cell 0 is made just before the pause. The move during the pause and the one
		// after resume leave the word display as it was when paused.
		Run("mouse 390 390", "press", "MRButtonManager pause");
		string time = Text("mTimeTxt"), letters = Text("mWordDisplay");
		Run("mouse 450 390", "wait 3");
		Assert.Equal(new[] { "PausePanel" }, Showing(screens));
		Assert.Equal(time, Text("mTimeTxt"));
		Run("MRButtonManager resume", "mouse 510 390", "wait 2");
		Assert.Equal(letters, Text("mWordDisplay"));
		Assert.NotEqual(time, Text("mTimeTxt"));
		Run("MRButtonManager home");
		Assert.Equal(new[] { "gameMainMenu" }, Showing(screens));
		ExitAndBoardPage("MRButtonManager exitBtm", "MRButtonManager ShowLeaderBoard", "[OpenURL] http://m.leaderboard.example/hall-of-fame");
		NoErrors();
	}

	[Fact]
	public void TheLaidWordScoresMoreThanADictionaryWordAndANonWordNothing()
	{
		Start("MilkRuzzle");
		Run("MRButtonManager play");
		Assert.Equal("TIME  LEFT: 02:00", Text("mTimeTxt"));
		Assert.Equal("AWESOME SCORE : 0", Text("mScoreTxt"));
		Assert.Equal("HINTS LEFT : 3", Text("mHintsLeftTxt"));
		// Each cell holds exactly one letter.
		Assert.All(Cells, c => Assert.Equal(1, c.character.text.Length));
		string word = Text("mAwesomeWordDisplay");
		int[] laid = Laid();
		// The laid word is one of four fixed words, and the Laid cells spell it in order.
		Assert.Contains(word, new[] { "CALRORIA", "KESAR", "BADAM", "MILK" });
		Assert.Equal(word, string.Concat(laid.Select(i => Cells[i].character.text)));
		for (int i = 1; i < laid.Length; i++)
			Assert.Equal(1, System.Math.Abs(laid[i] % 4 - laid[i - 1] % 4) + System.Math.Abs(laid[i] / 4 - laid[i - 1] / 4));
		string grid = Letters;
		Trace(laid);
		// A laid word scores 2 per letter plus 20, so MILK gives 2 * 4 + 20 = 28, and the grid is
		// refilled.
		Assert.Equal("AWESOME SCORE : " + (2 * word.Length + 20), Text("mScoreTxt"));
		Assert.Equal("YOU FOUND " + word + "! AWESOME!!", Text("mFixedWordDisplay"));
		Assert.NotEqual(grid, Letters);
		// Cells 0, 1 and 5 form an L-shaped path: along the top row, then down one. The release at
		// 450 330 completes CAT for 15 points.
		Spell("CAT", 0, 1, 5);
		grid = Letters;
		Run("mouse 390 390", "press", "mouse 450 390");
		Assert.Equal("CA", Text("mWordDisplay"));
		Run("mouse 450 330", "release");
		Assert.Equal("AWESOME SCORE : " + (2 * word.Length + 20 + 15), Text("mScoreTxt"));
		Assert.True(Shows("mAwesomePopUp"));
		Assert.NotEqual(grid, Letters);
		Run("wait 1.5");
		Assert.False(Shows("mAwesomePopUp"));
		// QX is no word, so the score and the grid stay the same.
		Spell("QX", 0, 1);
		grid = Letters;
		Trace(0, 1);
		Assert.Equal("AWESOME SCORE : " + (2 * word.Length + 35), Text("mScoreTxt"));
		Assert.Equal(grid, Letters);
		// Only the closest cell is taken, and a release outside the grid is no word.
		Run("mouse 390 350", "press");
		Assert.Equal(Cells[4].character.text, Text("mWordDisplay"));
		Run("release", "mouse 100 100", "press", "release");
		Assert.Equal(grid, Letters);
		Assert.False(Shows("mAwesomePopUp"));
		Run("wait 120");
		Assert.Equal(new[] { "gameOver" }, Showing(screens));
		// The game-over score equals the last in-game score.
		Assert.Equal("Your AWESOME Score : " + (2 * word.Length + 35), Text("mScoreText"));
		NoErrors();
	}

	[Fact]
	public void HintsTintTheLaidWordForTwoSecondsThreeTimes()
	{
		Start("MilkRuzzle");
		Run("MRButtonManager play", "MRGridManager hintClicked");
		Assert.Equal("HINTS LEFT : 2", Text("mHintsLeftTxt"));
		// A hint tints exactly the laid cells half-transparent yellow for 2 s.
		Assert.All(Laid(), i => Assert.Equal(new Color(1, 1, 0, 0.5f), Cells[i].image.color));
		Assert.Equal(Laid().Length, Cells.Count(c => c.image.color != Color.white));
		Run("wait 2.1");
		Assert.All(Cells, c => Assert.Equal(Color.white, c.image.color));
		// The second and third hints use up the rest. The fourth, at zero hints left, tints
		// nothing.
		Run("MRGridManager hintClicked", "MRGridManager hintClicked", "wait 2.1", "MRGridManager hintClicked");
		Assert.Equal("HINTS LEFT : 0", Text("mHintsLeftTxt"));
		Assert.All(Cells, c => Assert.Equal(Color.white, c.image.color));
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("MilkRuzzle", "www.scores-portal.example", 2, () =>
		{
			Run("MRButtonManager play");
			Trace(Laid());
			Run("wait 120");
			return MRGridManager.mGridInstance.Score;
		});
	}
}
