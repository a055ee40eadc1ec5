/*
 * Tracks the running score and star count of the level being played and saves them when asked.
 * Start finds the three star icons and hides them. SetCurrentScoreLocal adds to the totals, shows
 * the icon for the new star count, and, while toRec is set, writes the result once through
 * RecScore.
 */
using UnityEngine;

public class ProgressController : MonoBehaviour {
	protected int currentLevelScore;
	protected int currentLevelStars;
	public bool toRec;
	private GameObject starUI1;
	private GameObject starUI2;
	private GameObject starUI3;
	public bool pause;

	// SetScore delegation for every script and String Trigger
	public void SetCurrentScoreLocal(int achievedScore, int achievedStars = 0, int bonus = 1) {
		currentLevelScore = currentLevelScore + achievedScore;
		// The bonus multiplies the whole running total, not just this call's score: 300 held plus
		// 200 with bonus 2 gives 1000.
		currentLevelScore = currentLevelScore * bonus;
		currentLevelStars = currentLevelStars + achievedStars;
		
		switch(currentLevelStars){
			case 1: starUI1.SetActive(true); break;
			case 2: starUI2.SetActive(true); break;
			case 3: starUI3.SetActive(true); break;
		}

		if (toRec == true) {
			RecScore(currentLevelScore, currentLevelStars);
			toRec = false;
		}
	}
	
	// SetScore local
	protected void RecScore(int finalScore, int finalStars) {
		// Completed Level
		PlayerPrefs.SetInt(Application.loadedLevelName + " is Complete", 1);

		// TotalScore
		PlayerPrefs.SetInt("Total Score", PlayerPrefs.GetInt("Total Score") - PlayerPrefs.GetInt(Application.loadedLevelName));
		// The level's old score is taken out of Total Score just above and the new one is added
		// next, so the total counts each level's latest score once: a total of 1500 with old 400
		// and new 600 becomes 1700.
		PlayerPrefs.SetInt(Application.loadedLevelName, finalScore);
		PlayerPrefs.SetInt("Total Score", PlayerPrefs.GetInt("Total Score") + PlayerPrefs.GetInt(Application.loadedLevelName));

		// Stars
		PlayerPrefs.SetInt(Application.loadedLevelName + " Stars", finalStars);

		// Last Level
		PlayerPrefs.SetString("Last Level", Application.loadedLevelName);
	}
	
	void Start () {
		starUI1 = GameObject.Find("Star1");
		starUI2 = GameObject.Find("Star2");
		starUI3 = GameObject.Find("Star3");
		
		starUI1.SetActive(false);
		starUI2.SetActive(false);
		starUI3.SetActive(false);

		print(Application.loadedLevelName);
	}
}
