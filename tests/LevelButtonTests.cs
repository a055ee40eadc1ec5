/*
 * Tests level-select buttons: Button wires one with its label, stars, glow and failure sound, and
 * the tests check which levels open, what a click loads and how many stars show.
 */
using UnityEngine;
using Xunit;

public class LevelButtonTests : SceneTest
{
	static EachLevelController Button(string level)
	{
		EachLevelController button = Add<EachLevelController>("Level Button");
		button.thisLevelName = level;
		button.thisLevelLabel = Add<UILabel>("Label");
		button.star1 = Obj("Star 1", false);
		button.star2 = Obj("Star 2", false);
		button.star3 = Obj("Star 3", false);
		button.redGlory = Obj("Glow", false);
		button.soundSource = Add<AudioSource>("Sound");
		button.failure = new AudioClip();
		return button;
	}

	[Fact]
	public void AnOpenLevelLoadsOnClickAndALockedOnePlaysTheFailure()
	{
		EachLevelController first = Button("01 Level"), locked = Button("10 Level");
		Engine.Frame();
		Assert.Equal("01", first.thisLevelLabel.text);
		Assert.True(first.redGlory.activeSelf && first.name == "01 Level");
		Assert.False(locked.redGlory.activeSelf);
		locked.SendMessage("OnClick");
		Engine.Frame();
		Assert.Equal(new[] { locked.failure }, locked.soundSource.played);
		// A locked button loads nothing, so the loaded level name stays empty.
		Assert.Equal("", Application.loadedLevelName);

		first.SendMessage("OnClick");
		Engine.Frame();
		// Opening level 01 goes to the "0 Intro" scene, not to the level itself.
		Assert.Equal("0 Intro", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelOpensOnceItOrThePreviousLevelIsCompleteAndShowsItsStars()
	{
		// Level 10 opens because 09 is complete, 20 because 19 is, and 33 because it is complete
		// itself; 12 has neither and stays closed. A stored 2 lights exactly two stars.
		PlayerPrefs.SetInt("09 Level is Complete", 1);
		PlayerPrefs.SetInt("10 Level Stars", 2);
		PlayerPrefs.SetInt("19 Level is Complete", 1);
		PlayerPrefs.SetInt("33 Level is Complete", 1);
		EachLevelController tenth = Button("10 Level"), twentieth = Button("20 Level"), own = Button("33 Level"), closed = Button("12 Level");
		Engine.Frame();
		Assert.True(tenth.redGlory.activeSelf && twentieth.redGlory.activeSelf && own.redGlory.activeSelf);
		Assert.False(closed.redGlory.activeSelf);
		Assert.True(tenth.star1.activeSelf && tenth.star2.activeSelf && !tenth.star3.activeSelf);
		tenth.SendMessage("OnClick");
		Engine.Frame();
		Assert.Equal("10 Level", Application.loadedLevelName);
	}
}
