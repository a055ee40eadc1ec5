using UnityEngine;

/// <summary>
/// Survives the scene load so LevelsController can read stagesTrigger. LevelsController then
/// destroys it.
/// </summary>
public class LevelSelectorMessanger : MonoBehaviour {
	public int stagesTrigger;

	// registering this onject to not be destroyed when scene changes
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
}
