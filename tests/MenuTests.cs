/*
 * Checks the main menu scene: its slide-in end positions, the playlist that starts, hiding, the
 * outside services reached from its buttons, the return-to-shop path, and the credits and
 * more-games panels. X and Y read local positions, and comparisons round to 3 decimals because
 * tweens end on float values. Click takes an object name and a handler written as Type.Method.
 */
using System.Linq;
using ChartboostSDK;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static float Y(string name) => Host.Find(name).transform.localPosition.y;
	static float X(string name) => Host.Find(name).transform.localPosition.x;

	[Fact]
	public void TheMainMenuSlidesInWithTheViewMovedDownAndTheMusic()
	{
		Load(SceneNames.Main);
		Host.Run(0.5f);
		Assert.True(Active("MainMenuPanel"));
		Assert.Equal(0, Y("MainMenuPanel"), 3);
		Assert.Equal(0, Y("MenuView"), 3);
		Assert.False(Active("ShopPanel"));
		// The menu plays playlist clip 1, unmuted.
		Assert.Equal(1, MasterAudio.PlaylistClip);
		Assert.False(MasterAudio.PlaylistMuted);

		Find<MenuController>("Menu").Hide();
		Host.Run(0.5f);
		Assert.False(Active("MenuHolder"));
	}

	[Fact]
	public void MoreAppsAndTheMenuLeaderboardReachTheirServices()
	{
		// 17 is the score the leaderboard button is expected to post.
		PlayerPrefs.SetInt("BestScore", 17);
		Load(SceneNames.Main);
		Click("MainMenu", "MainMenuController.OnMoreGamesButtonClick");
		Assert.Same(CBLocation.Default, Chartboost.MoreAppsShown.Last());
		Click("MainMenu", "MainMenuController.OnLeaderboardButtonClick");
		Assert.Equal(17, GPGSController.Instance.PostedScores.Last());
	}

	[Fact]
	public void ReturningToChangeTheBirdOpensTheShopAndNotTheMenu()
	{
		// The flag is set before loading, so the scene opens on the shop, with the back button at
		// x 0.
		ChangeBirdStaticClass.isChangeBird = true;
		Load(SceneNames.Main);
		Host.Run(1);
		Assert.False(Active("MainMenuPanel"));
		Assert.True(Active("ShopPanel"));
		Assert.Equal(0, X("ShopBackButton"), 3);

		// Both hides are needed; after half a second the back button sits at -260 and the panel is
		// off.
		Click("BirdSelect", "BirdSelectController.Hide");
		Click("BirdSelect", "UITweenController.Hide");
		Host.Run(0.5f);
		Assert.Equal(-260, X("ShopBackButton"), 3);
		Assert.False(Active("ShopPanel"));
	}

	[Fact]
	public void CreditsAndMoreGamesSlideInAndOutAndOpenTheirLinks()
	{
		Load(SceneNames.Main);
		Assert.False(Active("CreditsPanel"));
		Click("Credits", "CreditsController.Show");
		Host.Run(1);
		Assert.Equal(0, Y("CreditsPanel"), 3);
		Assert.Equal(0, X("CreditsBackButton"), 3);
		Click("Credits", "CreditsController.Hide");
		Host.Run(1);
		// Hidden positions are -2000 for the panel and -235 for the back button.
		Assert.Equal(-2000, Y("CreditsPanel"), 3);
		Assert.Equal(-235, X("CreditsBackButton"), 3);

		Click("MoreGames", "MoreGamesController.Show");
		Host.Run(1);
		Assert.Equal(0, Y("MoreGamesPanel"), 3);
		Assert.Equal(0, X("MoreGamesBackButton"), 3);
		Click("MoreGames", "MoreGamesController.OnPHSlamClick");
		// Exactly one link has been opened, the one for that button.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.renrivik.phslam" }, Host.OpenedUrls);
	}
}
