/*
 * Loads 01 Level and drives SetCurrentScoreLocal to check the level score, its stars and the
 * PlayerPrefs record written by a call made while toRec is set.
 */
using UnityEngine;
using Xunit;

public class ScoreTests : SceneTest
{
	[Fact]
	public void ScoreLightsTheStarsAndOneRecordedCallSavesTheLevel()
	{
		LoadLevel();
		ProgressController progress = Find<ProgressController>("Main Camera");
		progress.SetCurrentScoreLocal(100, 1);
		progress.SetCurrentScoreLocal(50, 1, 2);
		Assert.Equal(300, LevelScene.LevelScore());
		Assert.True(Any("Star2").activeSelf && !Any("Star3").activeSelf);

		// toRec makes only the next call save; it clears the flag, so the later call leaves 300.
		progress.toRec = true;
		progress.SetCurrentScoreLocal(0, 1);
		Assert.False(progress.toRec);
		Assert.Equal(1, PlayerPrefs.GetInt("01 Level is Complete"));
		Assert.Equal(300, PlayerPrefs.GetInt("01 Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("01 Level Stars"));
		Assert.Equal("01 Level", PlayerPrefs.GetString("Last Level"));
		progress.SetCurrentScoreLocal(10);
		Assert.Equal(300, PlayerPrefs.GetInt("01 Level"));
	}

	[Fact]
	public void TheTotalScoreReplacesTheLevelsOldScore()
	{
		// The stored total 1000 includes the old 200, so recording 500 gives 1000 − 200 + 500 =
		// 1300.
		PlayerPrefs.SetInt("01 Level", 200);
		PlayerPrefs.SetInt("Total Score", 1000);
		LoadLevel();
		ProgressController progress = Find<ProgressController>("Main Camera");
		progress.toRec = true;
		progress.SetCurrentScoreLocal(500);
		Assert.Equal(1300, PlayerPrefs.GetInt("Total Score"));
		progress.toRec = true;
		progress.SetCurrentScoreLocal(0);
		Assert.Equal(1300, PlayerPrefs.GetInt("Total Score"));
	}
}
