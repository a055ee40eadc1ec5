/*
 * Holds one level's score breakdown for the completion screen, plus two persistent flags. The Set
 * methods for stars, candies and bombs add to their totals, while SetTime overwrites its values.
 * ClearScoreModel resets the breakdown between levels, and RecPrefab copies the two flags into the
 * referenced prefab Model.
 */
using UnityEngine;

public class Model : MonoBehaviour {
	public bool allowShow;
	public int starsQuantity;
	public int scoreForStars;
	
	public int candiesQuantity;
	public int scoreForCandies;
	
	public int bombsQuantity;
	public int scoreForBombs;
	
	public int levelTime;
	public int scoreForTime;

	public bool fromBestResult;
	public bool lemurBonus;

	
	public bool lemurIsOpened;	// is the Lemur chaaracter opend?

	public bool testOn;			// is test active

	public Model modelPrefab;

	public void SetStars(int star, int scoreForEachStar){
		starsQuantity += star;
		scoreForStars += scoreForEachStar;
	}

	public void SetCandies(int candy, int scoreForEachCandy) {
		candiesQuantity += candy;
		scoreForCandies += scoreForEachCandy;
	}

	public void SetBombs(int bomb, int scoreForEachBomb) {
		bombsQuantity += bomb;
		scoreForBombs += scoreForEachBomb;
	}

	/// <summary>
	/// Overwrites rather than adds, so only the last call per level counts.
	/// </summary>
	public void SetTime(int thisLevelTime, int scoreForThisLevelTime) {
		levelTime = thisLevelTime;
		scoreForTime = scoreForThisLevelTime;
	}

	// clear all values that was do not saved to prefab
	public void ClearScoreModel() {
		allowShow = false;
		starsQuantity = 0;
		scoreForStars = 0;
		candiesQuantity = 0;
		scoreForCandies = 0;
		bombsQuantity = 0;
		scoreForBombs = 0;
		levelTime = 0;
		scoreForTime = 0;
		fromBestResult = false;
		lemurBonus = false;
	}

	/// <summary>
	/// Unlike ClearScoreModel, this also clears the two persistent flags and writes them into the
	/// prefab.
	/// </summary>
	public void ClearProgress() {
		ClearScoreModel();
		lemurIsOpened = false;
		testOn = false;

		RecPrefab();
	}

	void OnApplicationQuit() {
		RecPrefab();
	}

	public void RecPrefab() {
		modelPrefab.lemurIsOpened = lemurIsOpened;
		modelPrefab.testOn = testOn;
	}
}
