/*
 * Plays the running game: the floor scrolls past the runner, health drains over time, and milk and
 * boosts add score, health or speed. The round ends when health runs out or the runner hits an
 * obstacle. The tests check the menus and pause, movement, jumping, pickups, floor recycling, game
 * over and the leaderboard score.
 */
using UnityEngine;
using Xunit;

public class MilkMarathonTest : LeaderboardTest
{
	static readonly string[] screens = { "mPauseScreen", "mWinScreen", "mGameOverScreen", "mHowToPlay", "mMainMenu", "mGameLayer1", "mContextSetter", "mLeaderboard" };
	static readonly string[] slides = { "mSlidetextOne", "mSlideTextTwo", "mPlayButton", "mNextButton" };
	public MilkMarathonTest(ScoresFixture scores) : base(scores) { }

	static MMRPlayerManager Runner { get { return MMRPlayerManager.mPlayerManager; } }
	/// <summary>
	/// This is the local x, which drops as a floor scrolls.
	/// </summary>
	static float X(string name) { return Find(name).transform.localPosition.x; }

	[Fact]
	public void MenusSlidesPauseAndExit()
	{
		Start("MilkMarathon");
		Assert.Equal(new[] { "mMainMenu" }, Showing(screens));
		Run("MMRbtnManager howtoplayScreen");
		Assert.Equal(new[] { "mHowToPlay" }, Showing(screens));
		Run("MMRbtnManager contextsetter");
		Assert.Equal(new[] { "mSlidetextOne", "mNextButton" }, Showing(slides));
		Run("MMRbtnManager slideTextNext");
		Assert.Equal(new[] { "mSlideTextTwo", "mPlayButton" }, Showing(slides));
		Run("MMRbtnManager startGame", "wait 1");
		Assert.Equal(new[] { "mGameLayer1" }, Showing(screens));
		Run("MMRbtnManager pauseClicked");
		float floor = X("MMRFloorOneManager"), health = Runner.mHealthImage.fillAmount;
		Run("wait 1");
		Assert.Equal(new[] { "mPauseScreen" }, Showing(screens));
		// Pause freezes both the floor and the health bar.
		Assert.Equal(floor, X("MMRFloorOneManager"));
		Assert.Equal(health, Runner.mHealthImage.fillAmount);
		Run("MMRbtnManager resumeClicked", "wait 1");
		Assert.True(X("MMRFloorOneManager") < floor);
		Assert.True(Runner.mHealthImage.fillAmount < health);
		Run("MMRbtnManager mainMenuScreen");
		Assert.Equal(new[] { "mMainMenu" }, Showing(screens));
		ExitAndBoardPage("MMRbtnManager exitBtm", "MMRbtnManager leaderboardScreen", "[OpenURL] http://m.game-portal.example/hall-of-awesomeness");
		NoErrors();
	}

	[Fact]
	public void TheRunMovesJumpsCollectsAndEndsByHealth()
	{
		Start("MilkMarathon");
		Run("MMRbtnManager startGame");
		Assert.Equal("", Text("mScoreText"));
		float floor = X("MMRFloorOneManager");
		Run("wait 1");
		// The floor moves 30 × 12 = 360 units in one second.
		Assert.Equal(floor - 30 * 12, X("MMRFloorOneManager"), 2);
		Assert.Equal(Runner.transform.position.x + 6, Camera.main.transform.position.x, 3);
		// Health after one second is 1 − 31 × 0.2/30 ≈ 0.793.
		Assert.Equal(1 - 31 * 0.2f / 30, Runner.mHealthImage.fillAmount, 3);
		float ground = Runner.transform.localPosition.y, top = ground;
		Run("key space");
		for (int i = 0; i < 30; i++) { Run("wait 0.03"); top = System.Math.Max(top, Runner.transform.localPosition.y); }
		// A jump peaks 160 above the ground and lands within the 0.9 s sampled.
		Assert.Equal(ground + 160, top, 2);
		Assert.Equal(ground, Runner.transform.localPosition.y, 2);
		Run("hit milk1");
		Assert.Equal("10", Text("mScoreText"));
		Assert.True(Runner.mHealthImage.fillAmount > 0.9f);
		Assert.False(Shows("milk1"));
		Run("wait 3");
		float health = Runner.mHealthImage.fillAmount;
		Run("hit milk2");
		// Milk adds 0.6 health, less the 0.2/30 drained during the same step.
		Assert.Equal(health + 0.6f - 0.2f / 30, Runner.mHealthImage.fillAmount, 4);
		Run("hit boost1");
		// A boost adds 30 to the score and raises speed to 0.3, which falls back to 0.2 within 1.5
		// s.
		Assert.Equal("40", Text("mScoreText"));
		Assert.Equal(0.3f, Runner.mSpeed);
		Run("wait 1.5");
		Assert.Equal(0.2f, Runner.mSpeed);
		// Set directly so that the next boost brings the score to 100, which the popup reports.
		Runner.mScore = 80;
		Run("hit boost2");
		Assert.True(Shows("mPopup"));
		Assert.Equal("Your Score\n100", Text("mPopupText"));
		float two = X("MMRFloorTwoManager");
		Run("hit MMRFloorOneManager");
		Assert.Equal(two + 4000 - 18, X("MMRFloorTwoManager"), 2);
		Assert.True(Shows("milk2") && Shows("boost2"));
		Run("hit MMRFloorTwoManager");
		// Hitting one floor restores the pickups on the other floor.
		Assert.True(Shows("milk1") && Shows("boost1") && !Shows("mOpponent"));
		Run("wait 6");
		// Without milk, health runs out within six seconds, ending the round with the score of
		// 100.
		Assert.Equal(new[] { "mGameOverScreen" }, Showing(screens));
		Assert.Equal("Your Awesome Score : 100", Text("mScoreTxt"));
		// An obstacle hit in the middle of a jump also ends the round.
		Run("MMRbtnManager startGame", "key space", "wait 0.4", "hit obstacle1");
		Assert.Equal(new[] { "mGameOverScreen" }, Showing(screens));
		// That round ended on the way down; the next round's first jump still goes up.
		Run("MMRbtnManager startGame", "key space", "wait 0.1");
		Assert.True(Runner.transform.localPosition.y > ground);
		NoErrors();
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("MilkMarathon", "www.game-portal.example", 4, () =>
		{
			// Milk (10) and a boost (30) before the obstacle give a score of 40.
			Run("MMRbtnManager startGame", "hit milk1", "hit boost1", "hit obstacle1");
			return Runner.mScore;
		});
	}
}
