/*
 * Chooses which block of level buttons the level selector shows. Awake reads the chosen stage from
 * a messenger object kept across scene loads, then destroys it. Start shows that stage's title and
 * opens the stage's second block when "10 Level" or "30 Level" is complete. For levelsTrigger
 * values 1 to 4, ChangeLevelsBlock activates one of four blocks and one arrow button, and
 * ChangeLevelsBlockCaller switches between the two blocks of the current stage.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour {
	private GameObject DoNotDestroyebleLevelSelectorMessanger; // Executes messages from MainMenu
	public int stagesTrigger;
	public GameObject articTitle;
	public GameObject forestTitle;
	/// <summary>
	/// 1 and 2 are the blocks for levels 1-10 and 11-20 of stage 1; 3 and 4 are those for 21-30 and
	/// 31-40 of stage 2. It stays 0 when stagesTrigger is neither 1 nor 2, and then
	/// ChangeLevelsBlock changes nothing.
	/// </summary>
	private int levelsTrigger;
	public GameObject levelsPapa_01_10;
	public GameObject levelsPapa_11_20;
	public GameObject levelsPapa_21_30;
	public GameObject levelsPapa_31_40;
	public GameObject rightButton;
	public GameObject leftButton;

	// Destroying objects between scenes - messages
	void Awake() {
		DoNotDestroyebleLevelSelectorMessanger = GameObject.Find("DoNotDestroyebleLevelSelectorMessanger");
		stagesTrigger = DoNotDestroyebleLevelSelectorMessanger.GetComponent<LevelSelectorMessanger>().stagesTrigger;
		Destroy(DoNotDestroyebleLevelSelectorMessanger);
	}

	void Start() {
		if (stagesTrigger == 1) {
			articTitle.SetActive(true);

			if (PlayerPrefs.GetInt("10 Level is Complete") == 1) {
				levelsTrigger = 2;
			} else {
				levelsTrigger = 1;
			}
		} else if (stagesTrigger == 2) {
			forestTitle.SetActive(true);
			if (PlayerPrefs.GetInt("30 Level is Complete") == 1) {
				levelsTrigger = 4;
			} else {
				levelsTrigger = 3;
			}
		}
		ChangeLevelsBlock();
	}

	void ChangeLevelsBlock() {
		if (levelsTrigger == 1) {
			levelsPapa_01_10.SetActive(true);
			levelsPapa_11_20.SetActive(false);
			levelsPapa_21_30.SetActive(false);
			levelsPapa_31_40.SetActive(false);
			rightButton.SetActive(true);
			leftButton.SetActive(false);
		} else if (levelsTrigger == 2) {
			levelsPapa_01_10.SetActive(false);
			levelsPapa_11_20.SetActive(true);
			levelsPapa_21_30.SetActive(false);
			levelsPapa_31_40.SetActive(false);
			rightButton.SetActive(false);
			leftButton.SetActive(true);
		}

		if (levelsTrigger == 3) {
			levelsPapa_01_10.SetActive(false);
			levelsPapa_11_20.SetActive(false);
			levelsPapa_21_30.SetActive(true);
			levelsPapa_31_40.SetActive(false);
			rightButton.SetActive(true);
			leftButton.SetActive(false);
		} else if (levelsTrigger == 4) {
			levelsPapa_01_10.SetActive(false);
			levelsPapa_11_20.SetActive(false);
			levelsPapa_21_30.SetActive(false);
			levelsPapa_31_40.SetActive(true);
			rightButton.SetActive(false);
			leftButton.SetActive(true);
		}
	}

	void ChangeLevelsBlockCaller() {
		if(levelsTrigger == 1) {
			levelsTrigger = 2;
		} else if (levelsTrigger == 2) {
			levelsTrigger = 1;
		}

		// The two chains can stay separate: the first only ever produces 1 or 2, which the second
		// never tests, so one call flips the block just once.
		if(levelsTrigger == 3) {
			levelsTrigger = 4;
		} else if (levelsTrigger == 4) {
			levelsTrigger = 3;
		}

		ChangeLevelsBlock();
	}
}
