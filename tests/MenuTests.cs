/*
 * Tests pause, saved audio settings and menu music. Pausing stops time and music and keeps bombs
 * from charging, AudioController applies the Music and Sound keys to tagged sources, and menu
 * music survives loads but plays only in listed scenes.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void PauseHoldsTimeAndTheMusicAndBombsIgnoreThePointerUntilResumed()
	{
		LoadLevel();
		PauseMenuController pause = Add<PauseMenuController>("Pause Button");
		pause.pauseMenuPanel = Obj("Pause Panel", false);
		pause.blackBackground = Obj("Black", false);
		pause.pauseMenu = new AudioClip();
		AudioSource music = Find<AudioSource>("Music");
		music.Play();
		Engine.Frame();
		pause.SendMessage("OnClick");
		GameObject bomb = GameObject.Find("Bomb1");
		// Ten held frames while paused must leave power at 0, and the release afterwards must not
		// set the bomb off.
		for (int i = 0; i < 10; i++)
		{
			LevelScene.Touch(bomb, true);
			Engine.Frame();
		}
		Assert.True(pause.pauseMenuPanel.activeSelf && pause.blackBackground.activeSelf && !music.isPlaying);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, bomb.GetComponent<Explosion>().power);
		Assert.Contains(pause.pauseMenu, Find<AudioSource>("AudioPLayer").played);

		LevelScene.Touch(bomb, false);
		Engine.Frame();
		pause.SendMessage("OnClick");
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying && !pause.blackBackground.activeSelf && bomb != null);
	}

	[Fact]
	public void SavedSettingsTurnTheTaggedSourcesOffAndOn()
	{
		AudioSource music = Add<AudioSource>("Music"), musicSource = Add<AudioSource>("Menu Music"), sound = Add<AudioSource>("Click");
		musicSource.gameObject.tag = "MusicSources";
		sound.gameObject.tag = "SoundSources";
		// Music = 1 disables the MusicSources-tagged source while Music keeps volume 1; then Music
		// = 0 and Sound = 1 swap the tags, and Music drops to 0.35 volume with priority 32.
		PlayerPrefs.SetInt("Music", 1);
		AudioController audio = Add<AudioController>("Audio");
		Engine.Frame();
		Assert.False(musicSource.enabled);
		Assert.True(sound.enabled);
		Assert.Equal(1, music.volume);

		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Sound", 1);
		audio.OnOffAudio();
		Assert.True(musicSource.enabled);
		Assert.False(sound.enabled);
		Assert.Equal(0.35f, music.volume);
		Assert.Equal(32, music.priority);
	}

	[Fact]
	public void MenuMusicSurvivesLoadsAndPlaysOnlyInMenuScenes()
	{
		MenuMusicController menuMusic = Add<MenuMusicController>("Menu Music");
		menuMusic.menuScenes = new[] { "0 Main Menu", "0 Levels" };
		menuMusic.musicSource = Obj("Music Source");
		menuMusic.musicSource.transform.parent = menuMusic.transform;
		Engine.Frame();
		// A level load keeps the object alive but hides its child music source; a listed menu
		// scene shows it again.
		Application.LoadLevel("01 Level");
		Engine.Frame();
		Assert.True(menuMusic != null);
		Assert.False(menuMusic.musicSource.activeSelf);
		Application.LoadLevel("0 Levels");
		Engine.Frame();
		Assert.True(menuMusic.musicSource.activeSelf);
	}
}
