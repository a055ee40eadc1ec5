/*
 * Drives the level-complete, new-character and achievements screens through the Engine frame loop
 * and checks what they show and save. LevelComplete wires a LevelCompleteController to fresh
 * labels, stars and a Facebook controller after storing the last level name. FinishedLevel seeds a
 * saved record and a Model holding the run's stage results, and Play steps frames and collects
 * what the labels showed. The base constructor clears the scene for each test, and tests that
 * build twice call Engine.Reset again in between.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests : SceneTest
{
	/// <summary>
	/// When model is null a bare Model is added; passing FinishedLevel's model supplies the stage
	/// results to count.
	/// </summary>
	internal static LevelCompleteController LevelComplete(string lastLevel, Model model = null)
	{
		// Written before any frame runs, so the screen finds the level name when it starts.
		PlayerPrefs.SetString("Last Level", lastLevel);
		model = model ?? Add<Model>("Model");
		// The prefab Model lets the first test check which lemur flags the screen copied over.
		model.modelPrefab = Engine.Prefab(new GameObject("Model Prefab")).AddComponent<Model>();
		LevelCompleteController screen = Add<LevelCompleteController>("Level Complete");
		screen.gameObject.AddComponent<AudioSource>();
		screen.completedLevelName = Add<UILabel>("Level Number");
		screen.completedLevelScore = Add<UILabel>("Score");
		screen.star1 = Obj("Star 1", false);
		screen.star2 = Obj("Star 2", false);
		screen.star3 = Obj("Star 3", false);
		screen.instanceFacebookController = Add<FacebookController>("Facebook");
		screen.showLable = Add<UILabel>("Stage");
		screen.showLableText = screen.showLable.gameObject.AddComponent<TextScaling>();
		screen.fbButton = Add<TextScaling>("Share");
		screen.fbButton.enabled = false;
		screen.customSpeed = 4;
		return screen;
	}

	/// <summary>
	/// The saved record for 08 Level is 2100 points with 2 stars, while this run earns 1000 + 400 +
	/// 200 + 400 = 2000. The first test expects the saved 2100 and 2 stars at the end, not the
	/// run's totals.
	/// </summary>
	static Model FinishedLevel(bool lemurBonus)
	{
		PlayerPrefs.SetInt("08 Level", 2100);
		PlayerPrefs.SetInt("08 Level Stars", 2);
		Model model = Add<Model>("Model");
		model.SetStars(3, 1000);
		model.SetCandies(2, 400);
		model.SetBombs(1, 200);
		// 125 seconds is what shows as "2:05" in the time stage.
		model.SetTime(125, 400);
		model.allowShow = true;
		model.lemurBonus = lemurBonus;
		model.lemurIsOpened = model.testOn = true;
		return model;
	}

	/// <summary>
	/// Runs 720 frames (60 × 12), keeping each distinct stage label in first-seen order and the
	/// score label from every frame. The "0" prefix makes an empty label parse as 0.
	/// </summary>
	static List<string> Play(LevelCompleteController screen, List<int> scores)
	{
		List<string> stages = new List<string>();
		for (int i = 0; i < 60 * 12; i++)
		{
			Engine.Frame();
			if (!stages.Contains(screen.showLable.text)) stages.Add(screen.showLable.text);
			scores.Add(int.Parse("0" + screen.completedLevelScore.text));
		}
		return stages;
	}

	[Fact]
	public void TheLevelCompleteScreenCountsEachStageThenShowsTheSavedScore()
	{
		Model model = FinishedLevel(false);
		LevelCompleteController screen = LevelComplete("08 Level", model);
		List<int> scores = new List<int>();
		List<string> stages = Play(screen, scores);
		foreach (string stage in new[] { "3 Stars: 1000", "3 Stars: 0", "2 Candies: 400", "1 Bombs: 200", "2:05 Time: 400", "2:05 Time: 0", "SCORE" })
			Assert.Contains(stage, stages);
		// The second set must be a subset of the scores seen, so every running total appears: 1000
		// after stars, then +400 candies = 1400, +200 bombs = 1600, +400 time = 2000.
		Assert.Subset(new HashSet<int>(scores), new HashSet<int> { 1000, 1400, 1600, 2000 });
		Assert.Equal("2100", screen.completedLevelScore.text);
		Assert.True(screen.fbButton.enabled && !screen.showLableText.enabled);
		// Stars follow the saved 2, not the run's 3.
		Assert.True(screen.star2.activeSelf && !screen.star3.activeSelf);
		Assert.Equal("08", screen.completedLevelName.text);
		Assert.StartsWith("I achieved 2100 Points and 2 Stars in 08 Level!", screen.instanceFacebookController.FeedLinkDescription);
		// The third test shows how the level number carries into the next name.
		Assert.Equal("09 Level", screen.nextLevelName);
		Assert.True(model.modelPrefab.lemurIsOpened && model.modelPrefab.testOn);
	}

	[Fact]
	public void TheLemurBonusDoublesTheTotalAndWithoutAllowShowTheSavedScoreShowsAtOnce()
	{
		LevelCompleteController screen = LevelComplete("08 Level", FinishedLevel(true));
		List<int> scores = new List<int>();
		List<string> stages = Play(screen, scores);
		Assert.Contains("Lemur Bonus X2", stages);
		// The bonus doubles the 2000 total, so the highest score read must reach 3960 to 4000.
		Assert.InRange(scores.Max(), 3960, 4000);
		Assert.Equal("SCORE", stages[stages.Count - 1]);
		Assert.Equal("2100", screen.completedLevelScore.text);

		// A bare Model leaves allowShow false, so a single frame already shows SCORE with the
		// saved 700.
		Engine.Reset();
		PlayerPrefs.SetInt("08 Level", 700);
		screen = LevelComplete("08 Level");
		Engine.Frame();
		Assert.Equal("SCORE", screen.showLable.text);
		Assert.Equal("700", screen.completedLevelScore.text);
	}

	[Fact]
	public void TheNextLevelCarriesOnlyAfterANineAndTheLemurOpensOnceAfterLevelTwenty()
	{
		// Pairs of last level and expected next level. 20 Level appears twice: the first time it
		// leads to 0 New Character, the second time to 21 Level.
		string[][] cases = { new[] { "07 Level", "08 Level" }, new[] { "08 Level", "09 Level" }, new[] { "09 Level", "10 Level" },
			new[] { "19 Level", "20 Level" }, new[] { "20 Level", "0 New Character" }, new[] { "20 Level", "21 Level" } };
		foreach (string[] c in cases)
		{
			// Scene objects are cleared between cases but PlayerPrefs are not, so the lemur opened
			// by the first 20 Level case is still open for the second.
			foreach (GameObject o in GameObject.FindGameObjectsWithTag("Untagged")) Object.Destroy(o);
			Engine.Frame();
			LevelCompleteController screen = LevelComplete(c[0]);
			Engine.Frame();
			Assert.Equal(c[1], screen.nextLevelName);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("IsLemurOpen"));
	}

	[Fact]
	public void TheNewCharacterRevealShrinksAndFadesTheBoxThenOpensAchievements()
	{
		NewCharacterController reveal = Add<NewCharacterController>("Reveal");
		reveal.poofLines = Prefab("Poof Lines");
		reveal.magicConfusion = Prefab("Magic");
		reveal.bOx = Obj("Box");
		reveal.bOx.AddComponent<SpriteRenderer>();
		TextScaling scaling = reveal.bOx.AddComponent<TextScaling>();
		reveal.backgroundQuad = Obj("Background");
		reveal.textureObj = Obj("Overlay");
		reveal.textureObj.AddComponent<GUITexture>();
		reveal.selfCam = Add<Camera>("Camera");
		reveal.fadeSpeed = 1;
		reveal.audioPlayer = Add<AudioSource>("AudioPLayer").gameObject;
		reveal.tada1 = new AudioClip();
		reveal.shining1 = Obj("Shining 1");
		reveal.shining2 = Obj("Shining 2");
		reveal.shining3 = Obj("Shining 3");
		// After one frame the background is 15 × 10, the overlay is fully transparent and the tada
		// clip has played.
		Engine.Frame();
		Assert.Equal(10, reveal.backgroundQuad.transform.localScale.y);
		Assert.Equal(15, reveal.backgroundQuad.transform.localScale.x);
		Assert.Equal(0, reveal.textureObj.guiTexture.color.a);
		Assert.Contains(reveal.tada1, reveal.audioPlayer.audio.played);
		// At 2.5 s one poof has spawned, scaleFactor is 0.5, the box is near half size, the
		// overlay and sprite are part faded and the shining has turned.
		Engine.Run(2.5f);
		Assert.Equal(1, Count("Poof Lines(Clone)"));
		Assert.Equal(0.5f, scaling.scaleFactor);
		Assert.InRange(reveal.bOx.transform.localScale.x, 0.44f, 0.56f);
		Assert.InRange(reveal.textureObj.guiTexture.color.a, 0.1f, 0.9f);
		Assert.InRange(reveal.bOx.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
		Assert.NotEqual(0, reveal.shining1.transform.rotation.z);
		// 1.6 s more (4.1 s in all) ends with 0 Achievements loaded.
		Engine.Run(1.6f);
		Assert.Equal("0 Achievements", Application.loadedLevelName);
	}

	[Fact]
	public void AnOpenLemurShowsOnTheAchievementsAndALockedOneLosesItsShareButton()
	{
		// First pass with the lemur open (1), second with it locked (0), each after a reset.
		for (int open = 1; open >= 0; open--)
		{
			Engine.Reset();
			PlayerPrefs.SetInt("IsLemurOpen", open);
			Add<Model>("Model");
			AchievementsController achievements = Add<AchievementsController>("Achievements");
			achievements.achievementsText = Add<UILabel>("Text");
			achievements.instanceFacebookController = Add<FacebookController>("Facebook");
			achievements.lemurSprites = Obj("Lemur", false);
			achievements.lemurIconFrame = Obj("Frame", false);
			achievements.lemurBackground = Obj("Background");
			achievements.lemurPlate = Obj("Plate");
			achievements.lemurLock = Obj("Lock");
			achievements.lemurSound = Add<UIButtonSound>("Lemur Button");
			achievements.lemurSound.gameObject.AddComponent<AudioSource>();
			achievements.lemurFBcomponent = achievements.lemurSound.gameObject.AddComponent<FacebookButtonLevelComplete>();
			achievements.lemurFBcomponent.instanceFacebookController = achievements.instanceFacebookController;
			achievements.tap = new AudioClip();
			Engine.Frame();
			achievements.lemurSound.SendMessage("OnClick");
			Engine.Frame();
			Assert.Equal(open == 1, achievements.lemurSprites.activeSelf && !achievements.lemurLock.activeSelf);
			Assert.Equal(open == 1, achievements.lemurSound.audio.played.Contains(achievements.tap));
			Assert.Equal(open == 1, achievements.achievementsText.text == "New character is opened!\nLEMUR");
			Assert.Equal(open == 1, achievements.instanceFacebookController.FeedLinkDescription != null);
			// When locked, the share component compares equal to null while the lemur button
			// itself remains.
			Assert.Equal(open == 0, achievements.lemurFBcomponent == null && achievements.lemurSound != null);
		}
	}
}
