using CompleteProject;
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
		Assert.Equal(Purchaser.StorePrice, Find<Text>("BuyCashButtonText").text);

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
		Assert.Equal(new[] { "buy" }, MasterAudio.Played);
	}
}
