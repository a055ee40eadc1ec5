/*
 * Tests the level-block pages: Build adds the messenger holding the stage number plus hidden
 * titles, blocks and arrows. Each test checks what the first frame shows and how
 * ChangeLevelsBlockCaller flips between a stage's two blocks.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : SceneTest
{
	LevelSelectorMessanger messenger;

	LevelsController Build(int stage)
	{
		messenger = Add<LevelSelectorMessanger>("DoNotDestroyebleLevelSelectorMessanger");
		messenger.stagesTrigger = stage;
		LevelsController levels = Add<LevelsController>("Levels");
		levels.articTitle = Obj("Artic", false);
		levels.forestTitle = Obj("Forest", false);
		levels.levelsPapa_01_10 = Obj("01-10", false);
		levels.levelsPapa_11_20 = Obj("11-20", false);
		levels.levelsPapa_21_30 = Obj("21-30", false);
		levels.levelsPapa_31_40 = Obj("31-40", false);
		levels.rightButton = Obj("Right", false);
		levels.leftButton = Obj("Left", false);
		return levels;
	}

	[Fact]
	public void StageOneShowsFirstBlockAndTheArrowTogglesIt()
	{
		LevelsController levels = Build(1);
		Engine.Frame();
		Assert.True(levels.articTitle.activeSelf && levels.levelsPapa_01_10.activeSelf && levels.rightButton.activeSelf);
		Assert.False(levels.levelsPapa_11_20.activeSelf || levels.leftButton.activeSelf || levels.forestTitle.activeSelf);
		// The messenger is expected to be destroyed by the end of the first frame.
		Assert.True(messenger == null);

		levels.SendMessage("ChangeLevelsBlockCaller");
		Assert.True(levels.levelsPapa_11_20.activeSelf && levels.leftButton.activeSelf);
		Assert.False(levels.levelsPapa_01_10.activeSelf || levels.rightButton.activeSelf);
		levels.SendMessage("ChangeLevelsBlockCaller");
		Assert.True(levels.levelsPapa_01_10.activeSelf);
	}

	[Fact]
	public void CompletedTenthAndThirtiethLevelsOpenTheSecondBlockOfTheStage()
	{
		// Completing level 10 opens stage 1 on its second block; completing 30 opens stage 2 on
		// 31-40 with the left arrow, and the arrow switches back to 21-30.
		PlayerPrefs.SetInt("10 Level is Complete", 1);
		LevelsController levels = Build(1);
		Engine.Frame();
		Assert.True(levels.levelsPapa_11_20.activeSelf && !levels.levelsPapa_01_10.activeSelf);

		Engine.Reset();
		PlayerPrefs.SetInt("30 Level is Complete", 1);
		levels = Build(2);
		Engine.Frame();
		Assert.True(levels.forestTitle.activeSelf && levels.levelsPapa_31_40.activeSelf && levels.leftButton.activeSelf);
		levels.SendMessage("ChangeLevelsBlockCaller");
		Assert.True(levels.levelsPapa_21_30.activeSelf && !levels.levelsPapa_31_40.activeSelf);
	}
}
