/*
 * Opens the bird shop in the main scene and checks how selecting and buying birds drives
 * ownership, coins, sounds and the four shop buttons. Buttons joins the names of the active
 * buttons in a fixed order, so one string captures the whole button state. The buy actions are
 * reached through Click on BirdSelect after an item has been selected, and selection also equips
 * owned birds.
 */
using CompleteProject;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	static void OpenShop()
	{
		Load(SceneNames.Main);
		Click("BirdSelect", "UITweenController.Show");
	}

	[Fact]
	public void BuyingWithCashIsUnpaidAndTheBirdStaysLocked()
	{
		OpenShop();
		Click("YellowBirdItem", "BirdItem.ClickedItem");
		// The cash button text shows Purchaser.StorePrice.
		Assert.Equal(Purchaser.StorePrice, Find<Text>("BuyCashButtonText").text);

		// The cash purchase does not complete here: the bird stays locked and the buy-for-cash
		// button stays shown.
		Click("BirdSelect", "BirdSelectController.BuyBirdCash");
		Assert.False(GameCore.Shop.IsCharacterBought(Character.YellowBird));
		Assert.True(Active("BuyCashButton"));
		Assert.False(Active("ShopPlayButton"));
	}

	[Fact]
	public void SharingUnlocksTheBrownBird()
	{
		OpenShop();
		Click("BrownBirdItem", "BirdItem.ClickedItem");
		Assert.True(Active("ShareButton"));

		Click("BirdSelect", "BirdSelectController.BuyBirdShare");
		Assert.True(GameCore.Shop.IsCharacterBought(Character.BrownBird));
		Assert.True(Active("ShopPlayButton"));
		Assert.False(Active("ShareButton"));
		// A successful unlock plays "buy" once.
		Assert.Equal(new[] { "buy" }, MasterAudio.Played);
	}

	static BirdSelectController Select => BirdSelectController.Instance;

	static string Buttons() => string.Join(",", new[] { "ShopPlayButton", "BuyButton", "BuyCashButton", "ShareButton" }.Where(Active));

	[Fact]
	public void ChoosingABirdEquipsItAndSetsTheButtonsByOwnership()
	{
		OpenShop();
		// 1000 coins covers the yellow bird's 700, so the buy button is enabled with white text.
		GameCore.Player.Coin = 1000;
		Click("YellowBirdItem", "BirdItem.ClickedItem");
		Assert.Equal("BuyButton,BuyCashButton", Buttons());
		Assert.True(Select.BuyButton.GetComponent<Button>().enabled);
		Assert.Equal(Color.white, Select.BuyButtonText.color);
		Assert.Equal("700", Select.BuyButtonText.text);
		Assert.True(Host.Find("YellowBirdItem").GetComponent<BirdItem>().selectors.activeSelf);

		Click("phslamBirdItem", "BirdItem.ClickedItem");
		Assert.Equal(Character.phslamBird, GameCore.Shop.EquippedCharacter);
		Assert.Equal("ShopPlayButton", Buttons());
		Assert.False(Host.Find("YellowBirdItem").GetComponent<BirdItem>().selectors.activeSelf);
	}

	[Fact]
	public void TooFewCoinsDisableTheBuyButtonAndSharedBirdsOnlyShare()
	{
		OpenShop();
		Click("ChickenBirdItem", "BirdItem.ClickedItem");
		// With the default coins the chicken is too dear: the button is shown but disabled, with
		// red text.
		Assert.Equal("BuyButton,BuyCashButton", Buttons());
		Assert.False(Select.BuyButton.GetComponent<Button>().enabled);
		Assert.Equal(Color.red, Select.BuyButtonText.color);

		Click("BrownBirdItem", "BirdItem.ClickedItem");
		// BrownBird offers only the share button.
		Assert.Equal("ShareButton", Buttons());
	}

	[Fact]
	public void OwnedBirdsShowInColourAndOthersInGray()
	{
		OpenShop();
		var red = Host.Find("RedBirdItem").GetComponent<BirdItem>();
		var yellow = Host.Find("YellowBirdItem").GetComponent<BirdItem>();
		// Owned items keep their own sprites; the others show their layoutGray and birdGray
		// sprites.
		Assert.Equal("RedBird layout", red.GetComponent<Image>().sprite.name);
		Assert.Equal("BirdImage", red.birdImage.sprite.name);
		Assert.Same(yellow.layoutGray, yellow.GetComponent<Image>().sprite);
		Assert.Same(yellow.birdGray, yellow.birdImage.sprite);
	}

	[Fact]
	public void BuyingWithCoinsPaysOnceAndUnlocksTheBird()
	{
		OpenShop();
		GameCore.Player.Coin = 1000;
		Click("YellowBirdItem", "BirdItem.ClickedItem");
		// Clicked twice, yet coins fall only once: 1000 - 700 = 300, since the second click finds
		// the bird owned.
		Click("BirdSelect", "BirdSelectController.BuyBirdCoin");
		Click("BirdSelect", "BirdSelectController.BuyBirdCoin");
		Assert.Equal(300, GameCore.Player.Coin);
		Assert.True(GameCore.Shop.IsCharacterBought(Character.YellowBird));
		Assert.Equal("ShopPlayButton", Buttons());
		Assert.Equal(new[] { "buy" }, MasterAudio.Played);
		var yellow = Host.Find("YellowBirdItem").GetComponent<BirdItem>();
		Assert.NotSame(yellow.layoutGray, yellow.GetComponent<Image>().sprite);
	}

	[Fact]
	public void BuyingWithTooFewCoinsDoesNothing()
	{
		OpenShop();
		// 100 coins is below the chicken's price, so the buy changes nothing and plays no sound.
		GameCore.Player.Coin = 100;
		Click("ChickenBirdItem", "BirdItem.ClickedItem");
		Click("BirdSelect", "BirdSelectController.BuyBirdCoin");
		Assert.Equal(100, GameCore.Player.Coin);
		Assert.False(GameCore.Shop.IsCharacterBought(Character.ChickenBird));
		Assert.Empty(MasterAudio.Played);
	}
}
