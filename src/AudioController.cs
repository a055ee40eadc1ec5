/*
 * Applies the saved Music and Sound preferences by enabling or disabling the audio component on
 * every object tagged MusicSources or SoundSources. Awake looks up the object named Music first,
 * then calls OnOffAudio, which is public so it can be run again after the preferences change.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public GameObject[] musicSorces;
	public GameObject[] soundSources;
	GameObject music;

	void Awake()
	{
		if (GameObject.Find ("Music")!=null) 
		{
			music=GameObject.Find ("Music");
		}
		OnOffAudio();
	}
	
	public void OnOffAudio()
	{
		// A stored value of 1 turns that group off and 0 turns it on; any other value leaves the
		// sources as they are.
		if (PlayerPrefs.GetInt ("Music")==1) 
		{
			musicSorces=GameObject.FindGameObjectsWithTag("MusicSources");
			foreach (GameObject musicSource in musicSorces)
			{
				musicSource.audio.enabled = false;
			}
		}
		else if (PlayerPrefs.GetInt ("Music")==0) 
		{
			musicSorces=GameObject.FindGameObjectsWithTag("MusicSources");
			foreach (GameObject musicSource in musicSorces)
			{
				musicSource.audio.enabled = true;
			}
			// Music volume and priority are adjusted only when music is on and an object named
			// Music was found in Awake.
			if (music != null)
			{
				music.audio.volume = 0.35f;
				music.audio.priority = 32;
			}
		}
		if (PlayerPrefs.GetInt ("Sound")==1) 
		{
			soundSources=GameObject.FindGameObjectsWithTag("SoundSources");
			foreach (GameObject soundSource in soundSources)
			{
				soundSource.audio.enabled = false;
			}
		}
		else if (PlayerPrefs.GetInt ("Sound")==0) 
		{
			soundSources=GameObject.FindGameObjectsWithTag("SoundSources");
			foreach (GameObject soundSource in soundSources)
			{
				soundSource.audio.enabled = true;
			}
		}
	}
}
