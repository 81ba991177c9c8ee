/*
 * Tests the rewarded-ad button against the advertisement stub's chosen result and checks what the
 * player gets and what is saved.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
	[Fact]
	public void AFinishedRewardedVideoPaysOnceAndHidesTheFreeButtonForGood()
	{
		Load(SceneNames.Main);
		// With coins starting at 0, the "25" passed with the click ends as exactly 25 coins, and
		// the buy sound is the only sound played.
		Click("AdsController", "AdsController.ShowRewardedAd", "25");
		Assert.Equal(25, GameCore.Player.Coin);
		Assert.False(Active("FreeDiamondsButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsRewardedVideoAdGot"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsGotRewardedAd"));
		Assert.Equal(new[] { "buy" }, MasterAudio.Played);

		// Checking again after the restart shows the hidden button and the coin count are not
		// reset on reload.
		Restart(SceneNames.Main);
		Assert.False(Active("FreeDiamondsButton"));
		Assert.Equal(25, GameCore.Player.Coin);
	}

	[Fact]
	public void ASkippedOrFailedVideoPaysNothing()
	{
		Load(SceneNames.Main);
		// Both results run in one scene, so the final checks cover them together: two ads counted
		// as shown, still no coins and the button still up.
		foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.NextResult = result;
			Click("AdsController", "AdsController.ShowRewardedAd", "25");
		}
		Assert.Equal(0, GameCore.Player.Coin);
		Assert.True(Active("FreeDiamondsButton"));
		Assert.Equal(2, Advertisement.Shown);
	}
}
