using UnityEngine;
using UnityEngine.UI;
using CompleteProject;

/// <summary>
/// One shop entry per character. It shows gray or full-color sprites depending on ownership and
/// sets the shared play/buy/share buttons on BirdSelectController.
/// </summary>
public class BirdItem : MonoBehaviour
{
	/// <summary>
	/// The bird selectors (e.g. equip).
	/// </summary>
	public GameObject selectors;
	
	/// <summary>
	/// The character of the bird.
	/// </summary>
	public Character character;

	public PriceType priceType;
	
	/// <summary>
	/// The coin price.
	/// </summary>
	public int coinPrice;

	public string cashPrice;
	
	/// <summary>
	/// The gray version of this layout.
	/// </summary>
	public Sprite layoutGray;
	
	/// <summary>
	/// The non-gray version of this layout.
	/// </summary>
	private Sprite layoutNotGray;
	
	/// <summary>
	/// The bird's gray version.
	/// </summary>
	public Sprite birdGray;
	
	/// <summary>
	/// The bird's non-gray version.
	/// </summary>
	private Sprite birdNotGray;
	
	/// <summary>
	/// The bird image.
	/// </summary>
	public Image birdImage;

	private void Awake ()
	{
		// Caches the sprites assigned in the scene as the full-color versions before UpdateColor
		// can swap in the gray ones. Caching any later could store a gray sprite.
		layoutNotGray = GetComponent <Image> ().sprite;
		birdNotGray = birdImage.GetComponent <Image> ().sprite;
	}
	
	private void OnEnable ()
	{
		UpdateItem ();

		// Read on every enable so ClickedItem shows the store's current localized price.
		cashPrice = Purchaser.GetLocalizedPrice (character);
	}
	
	/// <summary>
	/// Updates the item.
	/// </summary>
	public void UpdateItem ()
	{
		// Only the equipped item changes the shared buttons on refresh, so refreshing the other
		// items leaves them alone.
		if (IsBirdEquipped == true)
		{
			// Clears every selector first so only this item's selector stays visible.
			BirdSelectController.Instance.HideAllSelectors ();
			selectors.SetActive (true);
			
			BirdSelectController.Instance.PlayButton.SetActive (true);
			BirdSelectController.Instance.BuyButton.SetActive (false);
			BirdSelectController.Instance.BuyCashButton.SetActive (false);
			BirdSelectController.Instance.ShareButton.SetActive (false);
		}
		
		UpdateColor ();
	}
	
	/// <summary>
	/// Updates the color gray or not gray version of the bird and its layout.
	/// </summary>
	private void UpdateColor ()
	{
		if (GameCore.Shop.IsCharacterBought (character) == true)
		{
			GetComponent <Image> ().sprite = layoutNotGray;
			birdImage.GetComponent <Image> ().sprite = birdNotGray;
			
			return;
		}
		
		GetComponent <Image> ().sprite = layoutGray;
		birdImage.GetComponent <Image> ().sprite = birdGray;
	}
	
	/// <summary>
	/// Triggered on clicked item.
	/// </summary>
	public void ClickedItem ()
	{ 
		BirdSelectController.Instance.HideAllSelectors ();
		
		// Equips the bird if it is bought, else clears the choice (RedBird). The buttons below
		// decide whether it can be played or must be bought first.
		EquipBird ();

		if (GameCore.Shop.IsCharacterBought (character) == true)
		{
			BirdSelectController.Instance.PlayButton.SetActive (true);
			BirdSelectController.Instance.BuyButton.SetActive (false);
			BirdSelectController.Instance.BuyCashButton.SetActive (false);
			BirdSelectController.Instance.ShareButton.SetActive (false);
		}
		
		else
		{
			BirdSelectController.Instance.PlayButton.SetActive (false);
			if (priceType == PriceType.Coin)
			{
				// With too few coins the buy button stays visible, but it turns red and its Button
				// component is disabled. The cash option is offered instead.
				if (GameCore.Player.Coin < coinPrice)
				{
					BirdSelectController.Instance.BuyButton.SetActive (true);
					BirdSelectController.Instance.BuyButton.transform.localPosition = new Vector2 (-59.4f, BirdSelectController.Instance.BuyButton.transform.localPosition.y);
					BirdSelectController.Instance.BuyButtonText.color = Color.red;
					BirdSelectController.Instance.BuyButton.GetComponent <Button> ().enabled = false;
					BirdSelectController.Instance.BuyCashButton.SetActive (true);
					BirdSelectController.Instance.ShareButton.SetActive (false);
				}
				
				else
				{
					BirdSelectController.Instance.BuyButton.SetActive (true);
					BirdSelectController.Instance.BuyButton.GetComponent <Button> ().enabled = true;
					BirdSelectController.Instance.BuyButton.transform.localPosition = new Vector2 (-59.4f, BirdSelectController.Instance.BuyButton.transform.localPosition.y);
					BirdSelectController.Instance.BuyButtonText.color = Color.white;
					BirdSelectController.Instance.ShareButton.SetActive (false);
					BirdSelectController.Instance.BuyCashButton.SetActive (true);
				}
			} else {
				// Any price type other than Coin is unlocked by sharing, so only the share button
				// shows.
				BirdSelectController.Instance.BuyButton.SetActive (false);
				BirdSelectController.Instance.BuyCashButton.SetActive (false);
				BirdSelectController.Instance.ShareButton.SetActive (true);
			}
		}
		
		BirdSelectController.Instance.BuyButtonText.text = string.Format (@"{0}", coinPrice);
		BirdSelectController.Instance.BuyCashButtonText.text = string.Format (@"{0}", cashPrice);
		
		// BuyBirdCoin and BuyBirdCash act on whatever was stored here, so they always target the
		// last clicked item.
		BirdSelectController.Instance.UpdateShopSelected (character, coinPrice, cashPrice, priceType);
		selectors.SetActive (true);
	}
	
	/// <summary>
	/// Equips the selected bird.
	/// </summary>
	private void EquipBird ()
	{
		GameCore.Shop.EquippedCharacter = character;
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is currently equipped.
	/// </summary>
	public bool IsBirdEquipped
	{
		get
		{
			if (character == GameCore.Shop.EquippedCharacter)
			{
				return true;
			}
			
			return false;
		}
	}
}
