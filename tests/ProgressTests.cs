/*
 * Checks what GameCore owns on a first launch, that coins, best score and equipped bird survive a
 * Restart, that a second GameCore leaves the first singleton in charge, and that equipping a bird
 * not owned falls back to RedBird. Restart reloads the scene, so values seen after it must come
 * from saved state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void FirstLaunchOwnsTheStarterBirdsAndProgressSurvivesARestart()
	{
		Load(SceneNames.Main);
		Assert.True(GameCore.Shop.IsCharacterBought(Character.RedBird));
		Assert.True(GameCore.Shop.IsCharacterBought(Character.phslamBird));
		Assert.Equal(Character.RedBird, GameCore.Shop.EquippedCharacter);
		// The billing stand-in restores no purchases.
		Assert.False(GameCore.Shop.IsCharacterBought(Character.YellowBird));
		Assert.False(GameCore.Shop.IsUnlockedAllCharacters);

		// These writes must persist: after Restart the coin text reads "120".
		GameCore.Player.Coin = 120;
		GameCore.Player.BestScore = 33;
		GameCore.Shop.AddBoughtCharacter(Character.PinkBird, false);
		GameCore.Shop.EquippedCharacter = Character.PinkBird;

		Restart(SceneNames.Main);
		Assert.Equal(120, GameCore.Player.Coin);
		Assert.Equal(33, GameCore.Player.BestScore);
		Assert.Equal(Character.PinkBird, GameCore.Shop.EquippedCharacter);
		Assert.True(GameCore.Shop.IsCharacterBought(Character.RedBird));
		Assert.Equal("120", Find<Text>("CoinText").text);
	}

	[Fact]
	public void ASecondGameCoreLeavesTheFirstInPlace()
	{
		Load(SceneNames.Main);
		var core = GameCore.Instance;
		GameCore.IsTutorial = false;

		// A second GameCore is added; after one step Instance and IsTutorial are unchanged, and
		// the coin text still follows the first core.
		new GameObject("GameCore").AddComponent<GameCore>();
		Host.Step();
		Assert.Same(core, GameCore.Instance);
		Assert.False(GameCore.IsTutorial);
		GameCore.Player.Coin = 9;
		Assert.Equal("9", Find<Text>("CoinText").text);
	}

	[Fact]
	public void EquippingAnUnownedBirdFallsBackToRedBirdInMemoryAndOnDisk()
	{
		Load(SceneNames.Main);
		GameCore.Shop.AddBoughtCharacter(Character.PinkBird, false);
		GameCore.Shop.EquippedCharacter = Character.PinkBird;

		// The fallback is RedBird, not the previously equipped PinkBird, and it is also what loads
		// after Restart.
		GameCore.Shop.EquippedCharacter = Character.YellowBird;
		Assert.Equal(Character.RedBird, GameCore.Shop.EquippedCharacter);

		Restart(SceneNames.Main);
		Assert.Equal(Character.RedBird, GameCore.Shop.EquippedCharacter);
	}
}
