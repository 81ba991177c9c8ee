using CompleteProject;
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
}
