// Stand-in for the Unity IAP purchaser (CompleteProject.Purchaser), a billing service that is not
// rebuilt. It answers unpaid: nothing is bought, a purchase fails and grants nothing. The price
// text is the store's listed price.
using System;
using UnityEngine;

namespace CompleteProject
{
	public class Purchaser
	{
		public const string StorePrice = "$0.99";
		public static Purchaser Instance { get; } = new Purchaser();

		public bool IsIAPBought(Enum product) => false;

		public void BuyNonConsumable(Character character) =>
			Debug.Log("BuyNonConsumable FAIL. Purchase of " + character + " was not completed: no store.");

		public static string GetLocalizedPrice(Character character) => StorePrice;
	}
}
