using UnityEngine;
using UnityEngine.UI;

public class CoinHolderController : MonoBehaviour 
{
	/// <summary>
	/// The text.
	/// </summary>
	public Text coinText;
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	private void Start ()
	{
		// Paired with the removal in OnDestroy so the player object keeps no callback to a
		// destroyed label.
		GameCore.Player.OnCoinChangedAddListener (UpdateHUD);
		UpdateHUD ();
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy ()
	{
		GameCore.Player.OnCoinChangedRemoveListener (UpdateHUD);
	}
	
	/// <summary>
	/// Updates the text.
	/// </summary>
	private void UpdateHUD ()
	{
		coinText.text = string.Format (@"{0}", GameCore.Player.Coin);
	}
}
