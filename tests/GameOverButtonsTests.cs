/*
 * Dies in the gameplay scene, then presses each game-over button and checks the screens, the scene
 * reload and the services each one reaches. PlayAndDie falls and then waits 3 s, so the game-over
 * panel's buttons are there to click. Retry is followed through its timeline: the flash at once,
 * the loading screen by 0.3 s with fading text and a flapping red bird, and a fresh bird with a
 * reset score after 3.4 s in total. Change-bird and back are checked through the static
 * isChangeBird flag and through which panel the menu scene then shows.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverButtonsTests : GameTest
{
	static void PlayAndDie()
	{
		FallToDeath();
		Host.Run(3);
	}

	[Fact]
	public void RetryFlashesShowsTheLoadingScreenAndReloadsAfterThreeSeconds()
	{
		Load(SceneNames.Gameplay);
		PlayAndDie();
		var oldBird = Host.Find("Bird");
		Click("GameOver", "GameOverController.OnRetryButtonClick");
		Assert.True(Active("FlashImage"));
		Assert.False(Active("GameOverBird"));

		Host.Run(0.3f);
		var loadingText = Find<Text>("LoadingText");
		Assert.True(Active("LoadingScreen"));
		Assert.Equal("Loading...", loadingText.text);
		// The alpha is sampled 0.5 s apart. Any change at all is enough to show that the loading
		// text is animating rather than held at a set value.
		float alpha = loadingText.color.a;
		Host.Run(0.5f);
		Assert.NotEqual(alpha, loadingText.color.a);
		var bird = Host.Find("LoadingScreen").GetComponentInChildren<Animator>();
		Assert.Equal("RedBird", bird.name);
		Assert.Contains("flap", bird.triggers);

		Host.Run(2.6f);
		// The old bird now converts to false, because it was destroyed with the old scene, while
		// Find returns the reloaded bird.
		Assert.False(oldBird);
		Assert.True(Host.Find("Bird"));
		Assert.False(GameplayController.IsGameOver);
		Assert.Equal(0, GameCore.Player.Score);
	}

	[Fact]
	public void ASplashLoadShowsTheKnightBird()
	{
		Load(SceneNames.Gameplay);
		// With true passed, a single Step already shows KnightBird, where a retry showed RedBird.
		SceneLoader.Instance.LoadScene(SceneNames.Main, true);
		Host.Step();
		Assert.Equal("KnightBird", Host.Find("LoadingScreen").GetComponentInChildren<Animator>().name);
	}

	[Fact]
	public void ChangeBirdReturnsToTheShopAndBackToTheMenu()
	{
		Load(SceneNames.Gameplay);
		PlayAndDie();
		Click("GameOver", "GameOverController.OnChangeBirdButtonClick");
		Host.Run(3.5f);
		Assert.True(ChangeBirdStaticClass.isChangeBird);
		Assert.True(Active("ShopPanel"));
		Assert.False(Active("MainMenuPanel"));

		Click("BirdSelect", "BirdSelectController.GoToGameplayScreen");
		Host.Run(3.5f);
		PlayAndDie();
		Click("GameOver", "GameOverController.OnBackButtonClick");
		Host.Run(3.5f);
		Assert.False(ChangeBirdStaticClass.isChangeBird);
		Assert.True(Active("MainMenuPanel"));
		Assert.False(Active("ShopPanel"));
	}

	[Fact]
	public void ShareAndLeaderboardReachTheirServices()
	{
		// Set before Load so the run starts with 12 as the best score. A short run does not beat
		// it, so 12 appears in the share text and as the last posted score.
		PlayerPrefs.SetInt("BestScore", 12);
		Load(SceneNames.Gameplay);
		PlayAndDie();
		Click("GameOver", "GameOverController.OnFacebookButtonClick");
		Assert.Equal(new[] { "My best score is 12 try and beat that!" }, FB.SharedDescriptions);
		Click("GameOver", "GameOverController.OnLeaderboardButtonClick");
		Assert.Equal(12, GPGSController.Instance.PostedScores.Last());
	}
}
