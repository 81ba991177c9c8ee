/*
 * Keeps the sound-effect and music on/off flags in PlayerPrefs as 1 or 0, with both on by default.
 * It pushes them to the audio when constructed and on each set: effect groups are muted or unmuted
 * through MAController, and the playlist through MasterAudio.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class GameSettings : IGameSettings
{
	private int sfx;
	private int music;

	public GameSettings()
	{
		UpdateSFX();
		UpdateBGM();
	}

	public bool SFX
	{
		get
		{
			sfx = PlayerPrefs.GetInt("SFX", 1);
			return sfx==1 ? true : false;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt("SFX", 1);
			else
				PlayerPrefs.SetInt("SFX", 0);
			PlayerPrefs.Save();
			// Setting SFX also reapplies the music state.
			UpdateSFX();
			UpdateBGM();
		}
	}

	public bool Music
	{
		get
		{
			music = PlayerPrefs.GetInt("Music", 1);
			return music==1 ? true : false;
		}
		set
		{
			if (value)
				PlayerPrefs.SetInt("Music", 1);
			else
				PlayerPrefs.SetInt("Music", 0);
			PlayerPrefs.Save();
			UpdateBGM();
		}
	}

	void UpdateSFX()
	{
		if (SFX)
		{
			MAController.UnMuteSounds ();
		}
		else
		{
			MAController.MuteSounds ();
		}
	}

	public void UpdateBGM()
	{
		if(Music)
		{
			DarkTonic.MasterAudio.MasterAudio.UnmutePlaylist();
		}
		else
		{
			DarkTonic.MasterAudio.MasterAudio.MutePlaylist();
		}
	}
		
}
