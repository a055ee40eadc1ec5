/*
 * Runs the level-complete screen. Start reads the last played level from PlayerPrefs, lights its
 * saved stars, builds a share text and the next level's name, and, when the Model allows it,
 * starts an animated score tally. The tally is a chain of stages: stars, candies, bombs, time and
 * an optional double bonus. ChangeShowStage loads one stage's score into scoreFrom and sets a step
 * size, Update counts scoreFrom down and the running total scoreTo up each frame, and the end of
 * each stage schedules ChangeShowStage one second later. showStageTrigger picks the stage to load,
 * stage picks the Update branch, and once limits each stage's finishing block to a single run.
 */
using UnityEngine;

public class LevelCompleteController : MonoBehaviour {
	private string lastLevelName;
	public UILabel completedLevelName;
	public UILabel completedLevelScore;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public string nextLevelName;
	public FacebookController instanceFacebookController;


	/// <summary>
	/// Found by name in Awake, so the scene needs an object named "Model"; it supplies the
	/// per-level counts and scores that the tally shows.
	/// </summary>
	private Model model;

	public UILabel showLable;			
	public int customSpeed;				// only in Inspector
	private int showSpeed;				// calculated in Code
	private int scoreFrom;				// value for lable, counting Down
	private int scoreTo;				// value for progress in Points, counting Up
	/// <summary>
	/// Set when a stage begins and cleared by that stage's finishing block, so the stop, final text
	/// and Invoke happen once per stage even though Update keeps landing in that branch until the
	/// next stage starts.
	/// </summary>
	private bool once;
	public TextScaling showLableText;

	public TextScaling fbButton;

	/// <summary>
	/// Which stage ChangeShowStage loads next; Update sets it just before each delayed Invoke.
	/// </summary>
	private int showStageTrigger = 1;
	private int stage = 1;				// stage number
	public AudioClip scoreCount;

	private void Awake() {
		model = GameObject.Find("Model").GetComponent<Model>();
	}

	// METHODS

	// Change stage of score lable showing
	private void ChangeShowStage() {
		// Cases 1 to 4 set the step to customSpeed*scoreFrom/200, so a stage lasts about
		// 200/customSpeed frames whatever its size: with customSpeed 10 and 400 points the step is
		// 20, and scoreFrom reaches 0 after 20 frames. scoreTo is never reset, so it carries on
		// from the previous stage's total.
		switch (showStageTrigger) {
		case 1:
			scoreFrom = model.scoreForStars;
			showSpeed = customSpeed * scoreFrom / 200;
			audio.PlayOneShot(scoreCount);
			stage = 1;
			once = true;
			break;
		case 2:
			scoreFrom = model.scoreForCandies;	
			showSpeed = customSpeed * scoreFrom / 200;
			audio.PlayOneShot(scoreCount);
			stage = 2;
			once = true;
			break;
		case 3:
			scoreFrom = model.scoreForBombs;		
			showSpeed = customSpeed * scoreFrom / 200;
			audio.PlayOneShot(scoreCount);
			stage = 3;
			once = true;
			break;
		case 4:
			scoreFrom = model.scoreForTime;	
			showSpeed = customSpeed * scoreFrom / 200;
			audio.PlayOneShot(scoreCount);
			stage = 4;
			once = true;
			break;
		// Case 5 is reached twice when the bonus applies: first with lemurBonus set, which starts
		// the doubling stage, then again after Update clears the flag, which shows the final
		// state.
		case 5:
			if (model.lemurBonus) {
				LemurBonusShow();
			} else {
				// Final state: the heading reads SCORE, the counting text's scaling is switched
				// off, the share button's is switched on, and the score label shows the value
				// saved under the level name. Start uses the same steps when no tally runs.
				showLable.text = "SCORE";	// lable
				showLableText.enabled = false;
				fbButton.enabled = true;
				completedLevelScore.text = string.Empty + PlayerPrefs.GetInt(lastLevelName);
			}
			break;
		}
	}

	private void LemurBonusShow() {
		showLable.text = "Lemur Bonus X2";	// lable
		// The step is sized from the sum of the four scores, so counting scoreTo from that sum up
		// to twice it also takes about 200/customSpeed frames.
		showSpeed = customSpeed * (model.scoreForStars + model.scoreForCandies + model.scoreForBombs + model.scoreForTime) / 200;
		audio.PlayOneShot(scoreCount);
		stage = 5;
		once = true;
	}


	// converts time from integer to string of  min:sec format	
	private string GetTimeInMin(int timeInSeconds) {
		// Reads model.levelTime and splits it into minutes and zero-padded seconds: 125 gives 2
		// and 5, returned as "2:05".
		int min = model.levelTime / 60;
		int sec = model.levelTime - (min * 60);
		string secString = sec.ToString("00");
		
		return min + ":" + secString;
	}



	/// <summary>
	/// Nothing animates unless model.allowShow is set.
	/// </summary>
	private void Update() {
		if (model.allowShow) {
			if (stage == 1) {			// Stars
				if (scoreFrom > 0) {
					showLable.text = model.starsQuantity + " Stars: " + scoreFrom;
					scoreFrom = scoreFrom - showSpeed;
					// The guard compares against the running total up to this stage, so scoreTo
					// stops rising once it passes that total; the finishing branch then writes the
					// exact total.
					if (scoreTo <= model.scoreForStars) {
						completedLevelScore.text = string.Empty + scoreTo;
						scoreTo = scoreTo + showSpeed;
					}
				} else {
					if (once) {
						audio.Stop();
						showLable.text = model.starsQuantity + " Stars: " + 0;
						completedLevelScore.text = string.Empty + model.scoreForStars;
						showStageTrigger = 2;
						// The one-second delay leaves the finished line on screen before the next
						// stage replaces it.
						Invoke("ChangeShowStage", 1f);
						once = false;
					}
				}
			} else if (stage == 2) {	// Candies
				if (scoreFrom > 0) {
					showLable.text = model.candiesQuantity + " Candies: " + scoreFrom;
					scoreFrom = scoreFrom - showSpeed;
					if (scoreTo <= model.scoreForStars + model.scoreForCandies) {
						completedLevelScore.text = string.Empty + scoreTo;
						scoreTo = scoreTo + showSpeed;
					}
				} else {
					if (once) {
						audio.Stop();
						showLable.text = model.candiesQuantity + " Candies: " + 0;
						completedLevelScore.text = string.Empty + (model.scoreForStars + model.scoreForCandies);
						showStageTrigger = 3;
						Invoke("ChangeShowStage", 1f);
						once = false;
					}
				}
			} else if (stage == 3) {	// Bombs
				if (scoreFrom > 0) {
					showLable.text = model.bombsQuantity + " Bombs: " + scoreFrom;
					scoreFrom = scoreFrom - showSpeed;
					if (scoreTo <= model.scoreForStars + model.scoreForCandies + model.scoreForBombs) {
						completedLevelScore.text = string.Empty + scoreTo;
						scoreTo = scoreTo + showSpeed;
					}
				} else {
					if (once) {
						audio.Stop();
						showLable.text = model.bombsQuantity + " Bombs: " + 0;
						completedLevelScore.text = string.Empty + (model.scoreForStars + model.scoreForCandies + model.scoreForBombs);
						showStageTrigger = 4;
						Invoke("ChangeShowStage", 1f);
						once = false;
					}
				}
			} else if (stage == 4) {	// Time
				if (scoreFrom > 0) {
					showLable.text = GetTimeInMin(model.levelTime) + " Time: " + scoreFrom;
					scoreFrom = scoreFrom - showSpeed;
					if (scoreTo <= model.scoreForStars + model.scoreForCandies + model.scoreForBombs + model.scoreForTime) {
						completedLevelScore.text = string.Empty + scoreTo;
						scoreTo = scoreTo + showSpeed;
					}
				} else {
					if (once) {
						audio.Stop();
						showLable.text = GetTimeInMin(model.levelTime) + " Time: " + 0;
						completedLevelScore.text = string.Empty + (model.scoreForStars + model.scoreForCandies + model.scoreForBombs + model.scoreForTime);
						showStageTrigger = 5;
						Invoke("ChangeShowStage", 1f);
						once = false;
					}
				}
			} else if (stage == 5) {	// Lemur Bonus
				if (model.lemurBonus) {
					// Counts scoreTo up to twice the summed score; once it passes, clearing
					// lemurBonus sends the next frame into the finishing branch below.
					if (scoreTo <= (model.scoreForStars + model.scoreForCandies + model.scoreForBombs + model.scoreForTime) * 2) {
						print("HERE" + showSpeed);
						completedLevelScore.text = string.Empty + scoreTo;
						scoreTo = scoreTo + showSpeed;
					} else {
						model.lemurBonus = false;
					}
				} else {
					if (once) {
						audio.Stop();
						completedLevelScore.text = string.Empty + PlayerPrefs.GetInt(lastLevelName);
						// With lemurBonus now false, case 5 shows the final SCORE state instead of
						// restarting the bonus.
						showStageTrigger = 5;
						Invoke("ChangeShowStage", 1f);
						once = false;
					}
				}
			}
		}
	}

	void Start() {
		// The level's score is read under this name, and its star count under this name plus "
		// Stars".
		lastLevelName = PlayerPrefs.GetString("Last Level");

		if (model.allowShow) {
			ChangeShowStage();
		} else if (!model.allowShow) {
			showLable.text = "SCORE";	// lable
			showLableText.enabled = false;
			fbButton.enabled = true;
			completedLevelScore.text = string.Empty + PlayerPrefs.GetInt(lastLevelName);
		}

		// Only saved values of 1, 2 or 3 light stars; any other value leaves all three as they
		// are.
		if (PlayerPrefs.GetInt(lastLevelName + " Stars") == 1) {
			star1.SetActive(true);
		} else if (PlayerPrefs.GetInt(lastLevelName + " Stars") == 2) {
			star1.SetActive(true);
			star2.SetActive(true);
		} else if (PlayerPrefs.GetInt(lastLevelName + " Stars") == 3) {
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
		}
		
		instanceFacebookController.FeedLinkDescription = "I achieved " + PlayerPrefs.GetInt(lastLevelName) + " Points and " + PlayerPrefs.GetInt(lastLevelName + " Stars") + " Stars in " + lastLevelName + "!" + "\n\nTouch The Bomb is a funny casual puzzle. \nDidn't heard yet?";
		
		// seting names of levels 
		int firstDigit = (int)char.GetNumericValue(lastLevelName[0]);
		int secondDigit = (int)char.GetNumericValue(lastLevelName[1]);
		// The label shows the first two characters of the level name read as digits, so "07 Level"
		// shows "07".
		completedLevelName.text = firstDigit + string.Empty + secondDigit;

		// Finishing level 20 while the Lemur is still locked sets the flag and points the next
		// scene at the new-character scene; the early return skips the next-level name and
		// RecPrefab.
		if (secondDigit == 0 && firstDigit == 2 && PlayerPrefs.GetInt("IsLemurOpen") == 0) {	// Lemur, if not opend yet
			PlayerPrefs.SetInt("IsLemurOpen", 1);
			nextLevelName = "0 New Character";
			return;
		}

		// Worked cases: "07" gives "08 Level", "08" gives "09 Level", "09" gives "10 Level", and
		// "19" gives "20 Level".
		if(secondDigit < 9) {
			secondDigit = secondDigit + 1;
		} else if (secondDigit >= 9) {
			firstDigit = firstDigit + 1;
			secondDigit = 0;
		}
		// The third element supplies the " Level" suffix; the first two are overwritten with the
		// digits, so 1 and 0 give "10 Level".
		string[] levelName = new string[3] {" ", " ", " Level"};
		levelName[0] = firstDigit.ToString();
		levelName[1] = secondDigit.ToString();
		nextLevelName = levelName[0] + string.Empty + levelName[1] + string.Empty + levelName[2];

		// Copies the Model's two persistent flags into its prefab.
		model.RecPrefab();
	}
}
