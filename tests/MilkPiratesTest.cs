/*
 * Tests MilkPirates through Run commands while reading live scene state: the menu and slide
 * screens, the player ship's movement, spawned pirates, the boost, the bottle count that makes up
 * the score, and both ways a round ends. Pirates counts the children of mPirateParent, and Bottles
 * counts the active entries of the game script's mCalroriaArr. Y reads an object's local height.
 * Win sets the clock to 6 s so that the obstacles arrive and a hit ends the round, and two tests
 * rely on it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MilkPiratesTest : LeaderboardTest
{
	static readonly string[] screens = { "mPauseScreen", "mWinScreen", "mGameOverScreen", "mHowToPlay", "mMainMenu", "mGameScreen", "mContextSetter", "gameLeaderboard" };
	static readonly string[] slides = { "mSlideOneText", "mSlideTwoText", "mNextButton", "mPlayButton" };
	public MilkPiratesTest(ScoresFixture scores) : base(scores) { }

	static MPGameScript Game { get { return MPGameScript.mGameScript; } }
	/// <summary>
	/// The assertions expect 0 here before any pirate spawns and again after returning to the menu
	/// or reaching game over.
	/// </summary>
	static int Pirates { get { return Find("mPirateParent").transform.childCount; } }
	/// <summary>
	/// Only active bottles count, so a lost bottle is one whose object is deactivated.
	/// </summary>
	static int Bottles { get { return Game.mCalroriaArr.Count(b => b.gameObject.activeSelf); } }
	static float Y(string name) { return Find(name).transform.localPosition.y; }

	/// <summary>Ends the round the winning way: 4 s before the end the obstacles come in and the pirate ship hits them.</summary>
	void Win()
	{
		// A 2.5 s wait from 6 s left passes the 4 s mark where the obstacles enter; after the hit,
		// 2 more seconds let the win screen appear.
		Run("MPGameScript setTimeLeft 6", "wait 2.5", "hit MPObstclesManager", "wait 2");
	}

	[Fact]
	public void MenusSlidesPauseAndExit()
	{
		Start("MilkPirates");
		Assert.Equal(new[] { "mMainMenu" }, Showing(screens));
		Run("MPButtonManager howtoplayScreen");
		Assert.Equal(new[] { "mHowToPlay" }, Showing(screens));
		Run("MPButtonManager contextSetterScreen");
		Assert.Equal(new[] { "mSlideOneText", "mNextButton" }, Showing(slides));
		Run("MPButtonManager nextButtonClicked");
		Assert.Equal(new[] { "mSlideTwoText", "mPlayButton" }, Showing(slides));
		Run("MPButtonManager startGame", "wait 1");
		Assert.Equal(new[] { "mGameScreen" }, Showing(screens));
		PauseStopsTheClock("MPButtonManager pauseClicked", "MPButtonManager resumeClicked", "mTimeText", "mPauseScreen", screens);
		Run("MPButtonManager mainMenuScreen");
		string time = Text("mTimeText");
		// The time text stays the same across 4 s on the main menu, so leaving the round stops the
		// clock and clears every pirate.
		Run("wait 4");
		Assert.Equal(new[] { "mMainMenu" }, Showing(screens));
		Assert.Equal(0, Pirates);
		Assert.Equal(time, Text("mTimeText"));
		ExitAndBoardPage("MPButtonManager exitBtn", "MPButtonManager ShowLeaderBoard", "[ExternalEval] window.open('http://www.campaign.example/hall-of-awesomeness','Window title')");
		NoErrors();
	}

	[Fact]
	public void ShipsPiratesBoostBonusAndTheWin()
	{
		Start("MilkPirates");
		Run("MPButtonManager startGame");
		// A round opens with 4 minutes and all 16 bottles.
		Assert.Equal("Time Left : 04:00", Text("mTimeText"));
		Assert.Equal(16, Bottles);
		// Holding forward for 2.5 s lifts the ship to a local y between 260 and 280.
		Run("MPGameScript forwardButtonClicked 1", "wait 2.5", "MPGameScript forwardButtonClicked 0");
		float y = Y("AwiShipmanager");
		Assert.InRange(y, 260, 280);
		Run("MPGameScript rightButtonClicked 1", "wait 0.5", "MPGameScript rightButtonClicked 0", "key left");
		// The expected x is 203 + 16 * 4 - 4 = 263, compared to zero decimal places.
		Assert.Equal(203 + 16 * 4 - 4, Find("AwiShipmanager").transform.localPosition.x, 0);
		Assert.Equal(1, Pirates);
		Run("wait 3");
		Assert.Equal(2, Pirates);
		float pirateShip = Y("PirateShipManager");
		// Two clicks cost one bottle, 16 down to 15, and push the pirate ship lower. The button
		// then hides and comes back within 2 s.
		Run("click mBoostbutton", "click mBoostbutton", "wait 1");
		Assert.Equal(15, Bottles);
		Assert.True(Y("PirateShipManager") < pirateShip);
		Assert.False(Shows("mBoostbutton"));
		Run("wait 2");
		Assert.True(Shows("mBoostbutton"));
		// A pirate striking the player ship takes one more bottle and shows the loss popup. The
		// bonus then reaches 10, and its on-screen label hides a second later.
		Run("hit mPiratePrefab(Clone) AwiShipmanager");
		Assert.Equal(14, Bottles);
		Assert.Equal("Oh No! You lost 1 Calroria!", Text("mPopUpText"));
		Until(() => Game.getmAddScore() == 10);
		Assert.True(Shows("mScoreOnScreen"));
		Run("wait 1");
		Assert.False(Shows("mScoreOnScreen"));
		Win();
		Assert.Equal(new[] { "mWinScreen" }, Showing(screens));
		// The win score is (bottles + bonus) * 100, here (14 + 10) * 100 = 2400.
		Assert.Equal("Your Awesome Score : " + (14 + 10) * 100, Text("mScoreText"));
		Run("MPButtonManager startGame", "MPGameScript forwardButtonClicked 1", "wait 1", "MPGameScript forwardButtonClicked 0");
		Win();
		// A fresh round with no losses and no bonus scores 16 * 100 = 1600, so startGame resets
		// both values.
		Assert.Equal("Your Awesome Score : 1600", Text("mScoreText"));
		NoErrors();
	}

	[Fact]
	public void ThePirateShipPassingEndsTheRound()
	{
		Start("MilkPirates");
		Run("MPButtonManager startGame");
		// With no input the pirate ship reaches MPPirateGameOver on its own, which sets isGameOver
		// and removes the pirates.
		Until(() => Shows("MPPirateGameOver"));
		Assert.True(Game.isGameOver);
		Assert.Equal(0, Pirates);
		// Pause is ignored once the game is over, so the game screen stays.
		Run("MPButtonManager pauseClicked");
		Assert.Equal(new[] { "mGameScreen" }, Showing(screens));
		// The black sail shows within 1.4 s of the hit, and the game-over screen by 1.6 s.
		Run("hit MPPirateGameOver", "wait 1.4");
		Assert.True(Shows("mBlackSail"));
		Run("wait 0.2");
		Assert.Equal(new[] { "mGameOverScreen" }, Showing(screens));
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("MilkPirates", "www.leaderboard.example", 5, () =>
		{
			Run("MPButtonManager startGame", "MPGameScript forwardButtonClicked 1", "wait 1", "MPGameScript forwardButtonClicked 0");
			Win();
			// The score is parsed from the text after its fixed prefix.
			return int.Parse(Text("mScoreText").Substring("Your Awesome Score : ".Length));
		});
	}
}
