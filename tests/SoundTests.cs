/*
 * Checks that the SFX and Music settings are saved to PlayerPrefs, mute every SFXList group and
 * the playlist, and are read back after a Restart.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void SoundSettingsAreSavedAndMuteEveryGroupAndThePlaylist()
	{
		Load(SceneNames.Main);
		var sounds = Find<MAController>("MasterAudio");

		GameCore.GameSettings.SFX = false;
		GameCore.GameSettings.Music = false;
		// GetInt defaults to 1 here, so 0 proves the setting was written.
		Assert.Equal(0, PlayerPrefs.GetInt("SFX", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Assert.All(Enum.GetNames(typeof(SFXList)), group => Assert.True(MasterAudio.IsGroupMuted(group)));
		Assert.True(MasterAudio.PlaylistMuted);
		// While SFX is muted, a tap plays nothing.
		sounds.PlayButtonTap();
		Assert.Empty(MasterAudio.Played);

		// Turning SFX on applies the saved music state again: the playlist stays muted.
		GameCore.GameSettings.SFX = true;
		Assert.All(Enum.GetNames(typeof(SFXList)), group => Assert.False(MasterAudio.IsGroupMuted(group)));
		Assert.True(MasterAudio.PlaylistMuted);
		sounds.PlayButtonTap();
		Assert.Equal(new[] { "buttontap" }, MasterAudio.Played);

		// Restart reloads both settings from PlayerPrefs.
		Restart(SceneNames.Main);
		Assert.True(GameCore.GameSettings.SFX);
		Assert.False(GameCore.GameSettings.Music);
		Assert.True(MasterAudio.PlaylistMuted);
	}
}
