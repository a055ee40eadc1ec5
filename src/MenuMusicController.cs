using UnityEngine;

public class MenuMusicController : DontDestroy {
	public string[] menuScenes;		// names of menu scenes
	private bool nameEquality;		
	public GameObject musicSource;

	// checking names of levels if MenuMusic should atop
	void OnLevelWasLoaded() {
		// Music stays on only when the loaded scene's name matches an entry in menuScenes. An
		// empty list turns it off in every scene.
		nameEquality = false;
		foreach(string menuScene in menuScenes) {
			if (Application.loadedLevelName == menuScene) {
				nameEquality = true;
			}
		}
		
		if (nameEquality == false) {
			musicSource.SetActive(false);
			print("MenuMusic OFF");
		} else if (nameEquality == true) {
			musicSource.SetActive(true);
			print("MenuMusic ON");
		}
	}	
}
