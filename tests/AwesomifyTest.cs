/*
 * Plays the Awesomify game through commands that name a script and method or an input action, and
 * checks the screens, texts and fields the scripts leave. It covers the menus and the return to
 * the common scene, and the drawing, colour, sparkle, frame and filter tools on two images. It
 * also covers the ingredients, the 21 step flags and their score, the clock, texture cropping and
 * a leaderboard round. AllSteps replays every step so that the done button can finish a round.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AwesomifyTest : LeaderboardTest
{
	/// <summary>
	/// These are the top-level screens; asserting that Showing(menus) equals one name also checks
	/// that the other three are hidden.
	/// </summary>
	static readonly string[] menus = { "mMainMenu", "mHowToPlay", "mWhosWinning", "mGameOver" };
	/// <summary>
	/// Run in order on the first image, the i-th of these sets step flags 0 to i; on the second
	/// image the same tools own slots 6 to 11.
	/// </summary>
	static readonly string[] tools = { "CropManager SparcklesClicked", "CropManager CropClicked", "CropManager PencilClicked", "ColorManager colorPaletteSelected", "FrameManager ButtonClicked", "MagicalHatManager hatClicked" };
	/// <summary>
	/// Each ingredient owns slot 12 plus its index: kiwi (2) is slot 14, ice cube (7) is slot 19
	/// and vanilla (8) is slot 20.
	/// </summary>
	static readonly string[] drinks = { "straberryClicked", "bananaClicked", "kiwiClicked", "classicMaltClicked", "chocklateMaltClicked", "kesarBadamClicked", "whpcreamClicked", "iceCubeClicked", "vanillaClicked" };
	public AwesomifyTest(ScoresFixture scores) : base(scores) { }

	/// <summary>
	/// A fresh array of the 21 step flags: two images of six tools each, then the nine ingredients.
	/// </summary>
	static bool[] Steps { get { return ASFImageManager.imageManager.buttonList.ToArray(); } }
	static int Frame { get { return Enumerable.Range(1, 3).FirstOrDefault(n => Shows("frame" + n)); } }
	static int Filter { get { return Enumerable.Range(1, 3).FirstOrDefault(n => Shows("filter" + n)); } }

	void AllSteps()
	{
		Run("MilkToolManager FirstBtnClicked");
		Run(tools);
		Run("LineManager nextClicked");
		Run(tools);
		Run("LineManager nextClicked");
		Run(drinks.Select(d => "MilkToolManager " + d).ToArray());
	}

	[Fact]
	public void MenusLoadTheRoundAndBack()
	{
		Start("Awesomify");
		Assert.Equal(new[] { "mMainMenu" }, Showing(menus));
		Run("ASFButtonManager HowToPlay");
		Assert.Equal(new[] { "mHowToPlay" }, Showing(menus));
		Run("ASFButtonManager Home");
		Assert.Equal(new[] { "mMainMenu" }, Showing(menus));
		Run("ASFButtonManager Reset");
		Assert.Equal("Awesomify", Engine.CurrentScene);
		Run("MilkToolManager FirstBtnClicked", "wait 2");
		Run("ASFBackButtonScript BackButtonClicked");
		// The time is read after the back button, so an equal read two seconds later shows that
		// leaving the round stops its clock.
		int time = ASFTimeScript.mTimeObject.mTime;
		Run("wait 2");
		Assert.Equal("CommonScene", Engine.CurrentScene);
		Assert.Equal(new[] { "mMainMenu" }, Showing(menus));
		Assert.Equal(time, ASFTimeScript.mTimeObject.mTime);
		ExitAndBoardPage("ASFButtonManager Exit", "ASFButtonManager ShowLeaderBoard", "[OpenURL] http://m.scores.example/hall-of-awesomeness");
		NoErrors();
	}

	[Fact]
	public void ToolsDrawAndEveryStepLeadsToTheScore()
	{
		Start("Awesomify");
		Run("ASFButtonManager Reset");
		var doodles = ASFImageManager.imageManager.doodleImagesList;
		// The button sprite name is "image" plus the doodle's tag with its first letter
		// capitalised, so a tag "star" expects "imageStar".
		Assert.Equal("image" + char.ToUpper(doodles[0].tag[0]) + doodles[0].tag.Substring(1), Get<Image>("mBtnImgOne").sprite.name);
		Assert.Equal("image" + char.ToUpper(doodles[1].tag[0]) + doodles[1].tag.Substring(1), Get<Image>("mBtnImgTwo").sprite.name);
		Run("MilkToolManager SecondBtnClicked", "wait 0.5");
		Assert.Equal("Time  Left : 05:00", Text("mTimeLeft"));
		Assert.True(doodles[1].activeInHierarchy && !doodles[0].activeInHierarchy);
		Run("MilkToolManager FirstBtnClicked", "CropManager PencilClicked", "mouse 400 300", "press", "LineManager pointerDown", "mouse 420 310", "mouse 440 320", "release", "mouse 460 330");
		LineRenderer line = Find("image1Panel").GetComponentInChildren<LineRenderer>();
		// The three points are the start point and the two moves made while pressed; the move
		// after release adds none.
		Assert.Equal(3, line.points.Length);
		Assert.Equal(Color.red, line.startColor);
		Run("click mColor");
		Assert.False(Shows("picker"));
		Run("ElementsHandler glassbtnClicked", "click mColor", "mouse 855 450", "press", "release");
		Assert.Equal(new Color(1, 1, 1, 0.5f), Get<Image>("mFrame").color);
		Run("mouse 400 300", "press", "LineManager pointerDown", "mouse 420 250", "release");
		Assert.Equal(new Color(0, 1, 1, 1), Find("image1Panel").GetComponentsInChildren<LineRenderer>()[1].startColor);
		int before = output.ToString().Length;
		Run("show image1Panel", "show nothing");
		string shown = output.ToString().Substring(before);
		Assert.Contains("line of 2 points color=(0, 1, 1, 1)", shown);
		Assert.EndsWith("\nno object named nothing\n", shown);
		Run("CropManager SparcklesClicked", "mouse 500 300", "press", "mouse 510 300", "release");
		int sparkles = Find("sparkleImage1").transform.childCount;
		Run("mouse 520 300");
		// Pressing and moving drew at least two sparkles, and moving after release adds none.
		Assert.True(sparkles >= 2);
		Assert.Equal(sparkles, Find("sparkleImage1").transform.childCount);
		Run("click mFrame", "ElementsHandler glassbtnClicked", "click mFrame");
		Assert.Equal(1, Frame);
		Run("click mFrame", "click mFrame", "click mFrame", "ElementsHandler glassbtnClicked", "click mMagic");
		Assert.Equal(new[] { 1, 1 }, new[] { Frame, Filter });
		Run("LineManager nextClicked", "FrameManager ButtonClicked");
		// The second image keeps its own frame and filter, and going back restores the first
		// image's frame 1 and filter 1.
		Assert.Equal(new[] { 2, 0 }, new[] { Frame, Filter });
		Run("LineManager previousClicked");
		Assert.Equal(new[] { 1, 1 }, new[] { Frame, Filter });
		Run("LineManager previousClicked");
		Assert.True(Shows("GameScreenTwo"));
		Run("MilkToolManager kiwiClicked", "MilkToolManager vanillaClicked", "MilkToolManager iceCubeClicked");
		Assert.Equal(new Color(0.654902f, 0.95686275f, 0.67058825f, 1f), Get<Image>("mMilk").color);
		Assert.Equal(new[] { "mIceCubeTopping" }, Showing("mIceCubeTopping", "mVanillaTopping", "mWhpCreamTopping"));
		Assert.Equal(new[] { 14, 19, 20 }, Enumerable.Range(12, 9).Where(i => Steps[i]));
		AllSteps();
		Assert.True(Shows("mDoneButton"));
		int left = ASFTimeScript.mTimeObject.mTime;
		Run("click mDoneButton");
		Assert.Equal(new[] { "mGameOver" }, Showing(menus));
		// The score is 21 flags × 2 × (time left / 20) in integer division; for example, 290 left
		// gives 14 and a score of 588.
		Assert.Equal("Your Awesome Score :  " + 21 * 2 * (left / 20), Text("mScoreText"));
		NoErrors();
	}

	[Fact]
	public void StepsMarkTheirOwnSlotsAndTheClockEndsTheRound()
	{
		Start("Awesomify");
		Run("ASFButtonManager Reset", "MilkToolManager FirstBtnClicked");
		for (int i = 0; i < tools.Length; i++)
		{
			Run(tools[i]);
			Assert.Equal(Enumerable.Range(0, 21).Select(n => n <= i), Steps);
		}
		// With steps missing, the done button stays hidden and the click ends nothing. The clock
		// ends the round after 300 seconds with a score of 0.
		Run("LineManager nextClicked", tools[4], "click mDoneButton");
		Assert.True(Steps[10]);
		Assert.False(Shows("mDoneButton"));
		Run("wait 299");
		Assert.Equal("Awesomify", Engine.CurrentScene);
		Run("wait 1");
		Assert.Equal(new[] { "mGameOver" }, Showing(menus));
		Assert.Equal("Your Awesome Score :  0", Text("mScoreText"));
		NoErrors();
	}

	[Fact]
	public void CropTextureCutsTheRectToTheTexture()
	{
		Texture2D texture = new Texture2D(4, 3);
		// Pixel i sits at (i % 4, i / 4) with red i/16, so red × 16 gives back the index; the 2×2
		// rect at (1, 1) covers 5, 6, 9 and 10.
		for (int i = 0; i < 12; i++) texture.SetPixel(i % 4, i / 4, new Color(i / 16f, 0, 0, 1));
		Texture2D inside = CropManager.CropTexture(texture, new Rect(1, 1, 2, 2));
		Assert.Equal(new[] { 5, 6, 9, 10 }, inside.GetPixels(0, 0, 2, 2).Select(c => (int)(c.r * 16)));
		// A 5×5 rect at (2, 1) is cut to columns 2–3 and rows 1–2 of the texture, a 2×2 result.
		Texture2D edge = CropManager.CropTexture(texture, new Rect(2, 1, 5, 5));
		Assert.Equal(new[] { 2, 2 }, new[] { edge.width, edge.height });
		Assert.Equal(new[] { 6, 7, 10, 11 }, edge.GetPixels(0, 0, 2, 2).Select(c => (int)(c.r * 16)));
		// A rect that starts right of the texture, or one with zero width, gives null.
		Assert.Null(CropManager.CropTexture(texture, new Rect(5, 0, 2, 2)));
		Assert.Null(CropManager.CropTexture(texture, new Rect(1, 1, 0, 2)));
	}

	[Fact]
	public void LeaderboardShowsTheBestAndUploadsAHigherScore()
	{
		Leaderboard("Awesomify", "www.scores.example", 1, () =>
		{
			Run("ASFButtonManager Reset");
			AllSteps();
			Run("click mDoneButton");
			return ASFScoreManager.scoremanager.mScore;
		});
	}
}
