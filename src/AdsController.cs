/*
 * Wraps Unity Ads in a singleton that is found or created on first use. ShowAd plays a default ad
 * when one is ready. ShowRewardedAd stores a coin amount and plays the rewarded placement, and
 * only a finished view adds those coins, records the reward in PlayerPrefs, hides the
 * free-diamonds button and plays the buy sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DarkTonic.MasterAudio;

public class AdsController : MonoBehaviour 
{
	/// <summary>
	/// Written by ShowRewardedAd right before the ad starts and read in HandleShowResult, so a
	/// later request replaces the amount.
	/// </summary>
	int coinsToReward;


	static AdsController instance = null;

	public static AdsController Instance
	{
		get
		{
			// Reuses an AdsController already in the scene, and otherwise builds a new GameObject
			// carrying one.
			if (instance == null)
				instance = GameObject.FindObjectOfType<AdsController>();
			if (instance == null)
				instance = new GameObject("AdsController").AddComponent<AdsController>();
			return instance;
		}
	}


	public bool IsRewardedVideoAdGot
	{
		get { return PlayerPrefs.GetInt("IsRewardedVideoAdGot", 0) == 1 ? true : false; }
		set
		{
			int useValue = value ? 1 : 0;
			PlayerPrefs.SetInt("IsRewardedVideoAdGot", useValue);
			PlayerPrefs.Save();
		}
	}

	public void ShowAd()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
		
	public void ShowRewardedAd(int coinsToReward)
	{
		// When the placement is not ready, nothing is shown and the stored amount stays as it was.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			this.coinsToReward = coinsToReward;
			ShowOptions options = new ShowOptions
			{
				resultCallback = HandleShowResult
			};
				
			Advertisement.Show("rewardedVideo", options);
		}
	}
		

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			GameCore.Player.Coin += coinsToReward;

			IsRewardedVideoAdGot = true;

			UpgradesController.Instance.freeDiamondsButton.SetActive(false);
				PlayerPrefs.SetInt ("IsGotRewardedAd", 1);
				PlayerPrefs.Save ();
				MAController.PlaySFX(SFXList.buy);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
