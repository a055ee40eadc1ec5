/*
 * Toggles pause on each click. It flips the ProgressController's pause flag, shows or hides a dark
 * backdrop, plays a sound, and pauses or resumes the object named "Music". While the flag is set,
 * Update forces Time.timeScale to 0 every frame; resuming restores 1 at once.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour {
	private ProgressController instanceProgressController;
	public AudioClip pauseMenu;
	public GameObject pauseMenuPanel;
	public GameObject blackBackground;
	private GameObject music;
	private AnimationEvents sounds;
	
	void OnClick() {
		pauseMenuPanel.SetActive(true);
		
		if (instanceProgressController.pause == false) {
			instanceProgressController.pause = true;
			blackBackground.SetActive(true);
			sounds.PlaySound(pauseMenu);    // WARMING!!! If we pause music we must use diffents audioSource!!!!
			music.audio.Pause();
		} else if (instanceProgressController.pause == true) {
			instanceProgressController.pause = false;
			blackBackground.SetActive(false);
			Time.timeScale = 1f;
			sounds.PlaySound(pauseMenu);
			music.audio.Play();
		}
	}

	void Update() {
		if (instanceProgressController.pause == true) {
			Time.timeScale = 0f;
		}
	}

	void Start() {
		// при первом запуске pause меню выключается 
		Time.timeScale = 1f;

		// These objects are found by name, so the scene needs "Main Camera" with a
		// ProgressController, plus objects named "Music" and "AudioPLayer".
		instanceProgressController = GameObject.Find("Main Camera").GetComponent<ProgressController>();
		music = GameObject.Find("Music");
		sounds = GameObject.Find("AudioPLayer").GetComponent<AnimationEvents>();
	}
}
