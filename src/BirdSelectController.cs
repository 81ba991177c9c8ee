/*
 * Holds the bird shop's shared buttons and the current selection. BirdItem.ClickedItem stores the
 * chosen character, prices and price type through UpdateShopSelected, and the buy methods act on
 * that stored selection rather than on a parameter. After any unlock, BoughtBirdButtonUpdate shows
 * Play, hides the three buy buttons and has every BirdItem under Birds refresh its equip state and
 * colours.
 */
using UnityEngine;
using DG.Tweening;
using ChartboostSDK;
using UnityEngine.UI;
using CompleteProject;

public class BirdSelectController : MonoBehaviour {

	public GameObject PlayButton;
	public GameObject BuyButton;
	public Text BuyButtonText;

	public GameObject BuyCashButton;
	public Text BuyCashButtonText;

	public GameObject ShareButton;

	public Transform backButton;
	public float showBackButtonPos;
	public float hideBackButtonPos;
	public float tweenSpeed;

	public Transform Birds;
	
	public UITweenController uiTweenController;

	public Text cashPriceText;
	
	/// <summary>
	/// Set in Awake, so the most recently awakened controller is the one returned; BirdItem reaches
	/// the shared buttons through it.
	/// </summary>
	private static BirdSelectController instance = null;
	public static BirdSelectController Instance { get { return instance; } }

	Character character;
	int coinPrice;
	string cashPrice;
	PriceType priceType;
	
	void Awake () {
		instance = this;
		hideBackButtonPos = -260f;
	}
	
	void Start () {
		// The flag is set by the game-over screen's change-bird button, so coming from there opens
		// the shop straight away.
		if(ChangeBirdStaticClass.isChangeBird){
			this.GetComponent<UITweenController>().Show();
			Show();
		}
	}
	
	public void UpdateItems () {
		// Every child of Birds must carry a BirdItem, or GetComponent returns null and the call
		// throws.
		foreach (Transform s in Birds) {
			s.GetComponent<BirdItem>().UpdateItem();
		}
	}

	public void HideAllSelectors () {
		foreach (Transform s in Birds) {
			s.GetComponent<BirdItem>().selectors.SetActive(false);
		}
	}

	public void GoToGameplayScreen () {
		WhiteFlashController.Instance.ShowHalfFlash (LoadScene);
	}	
	
	public void LoadScene () {
		SceneLoader.Instance.LoadScene (SceneNames.Gameplay, false);
	}
	
	public void Show(){
		this.backButton.DOLocalMoveX (showBackButtonPos, this.tweenSpeed).SetDelay (0.35f).OnComplete (OnCompleteShow);
	}
	
	public void OnCompleteShow(){
		
	}

	public void Hide(){
		this.backButton.DOLocalMoveX (hideBackButtonPos, this.tweenSpeed);
	}

	public void UpdateShopSelected(Character character, int coinPrice, string cashPrice, PriceType priceType){
		this.character = character;
		this.coinPrice = coinPrice;
		this.cashPrice = cashPrice;
		this.priceType = priceType;
	}

	public void BuyBirdCoin(){

		// Not enough coins means nothing changes and the buttons stay as they are. Example: 80
		// coins against a price of 100 returns here, while 120 coins buys the bird and leaves 20.
		if (GameCore.Player.Coin < coinPrice)
		{
			return;
		}
		
		if (GameCore.Shop.IsCharacterBought (this.character) == false)
		{
			GameCore.Shop.AddBoughtCharacter (this.character, true);
			GameCore.Player.Coin -= this.coinPrice;
			MAController.PlaySFX(SFXList.buy);
		}

		BoughtBirdButtonUpdate ();
	} 

	// BUY IAP BIRD
	public void BuyBirdCash(){
		Purchaser.Instance.BuyNonConsumable (this.character);
	}

	// SHARE BIRD
	public void BuyBirdShare(){
		FacebookController.Instance.InitializeFB (OnShareFeedSuccess);
	}

	public void SuccessfulShare(){
		if (GameCore.Shop.IsCharacterBought (this.character) == false)
		{
			GameCore.Shop.AddBoughtCharacter (this.character, true);
		}
		
		BoughtBirdButtonUpdate ();
		MAController.PlaySFX(SFXList.buy);
	}

	/// <summary>
	/// Passed as the callback by BuyBirdShare; it unlocks BrownBird whatever character is stored,
	/// then refreshes the buttons.
	/// </summary>
	public void OnShareFeedSuccess(){
		if (GameCore.Shop.IsCharacterBought (Character.BrownBird) == false)
		{
			GameCore.Shop.AddBoughtCharacter (Character.BrownBird, true);
		}
		
		MAController.PlaySFX(SFXList.buy);

		BoughtBirdButtonUpdate ();
	}

	public void BoughtBirdButtonUpdate(){
		PlayButton.SetActive (true);
		BuyButton.SetActive (false);
		BuyCashButton.SetActive (false);
		ShareButton.SetActive (false);
		Instance.UpdateItems ();
	}
}
