using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections.Generic;

/// <summary>
/// One instance found or created on demand and shared by scenes.
/// </summary>
public class FacebookController : MonoBehaviour
{
	//Facebook Controller is common to the different scene.
	static FacebookController instance = null;

	public static FacebookController Instance
	{
		get
		{
			if (instance == null)
				instance = GameObject.FindObjectOfType<FacebookController>();
			if (instance == null)
				instance = new GameObject("FacebookController").AddComponent<FacebookController>();
			return instance;
		}
	}

	public string appstoreLink = "https://play.google.com/store/apps/details?id=com.example.flyingfeathers";
	public string playstoreLink = "https://play.google.com/store/apps/details?id=com.example.flyingfeathers";
	public string pictureLink = "http://oi67.tinypic.com/vs022w.jpg";

	//caption for the linkName should not be more than 12 characters
	public string linkName = "Must Go Up";

	//caption for the caption field should not be more than 12 words
	public string linkCaption = "Play Must Go Up!";

	public string linkDescription = "Can you beat my highscore?";


	private System.Action callback;
	private System.Action callbackLeaderboardInit;
	private System.Action callbackLeaderboard;

	/// <summary>
	/// Sharing follows initialization: if the SDK is ready, ShareFeed runs immediately; otherwise
	/// InitCallback runs it. The stored callback is not called here.
	/// </summary>
	public void InitializeFB(System.Action callback = null)
	{
		this.callback = callback;
		if (!FB.IsInitialized)
		{
			FB.Init(InitCallback, OnHideUnity);
		}
		else
		{
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();

			ShareFeed();
		}
	}
		
	/// <summary>
	/// The callback runs right away if the SDK is ready, else after InitCallbackForLeaderboard
	/// succeeds; on failure it never runs.
	/// </summary>
	public void InitializeFBForLeaderboard(System.Action callbackLeaderboardInit = null)
	{
		this.callbackLeaderboardInit = callbackLeaderboardInit;
		if (!FB.IsInitialized)
		{
			FB.Init(InitCallbackForLeaderboard, OnHideUnity);
		}
		else
		{
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();

			if(callbackLeaderboardInit!=null)
				callbackLeaderboardInit();
		}
	}

	void InitCallbackForLeaderboard()
	{
		if (FB.IsInitialized)
		{
			// Signal an app activation App Event
			FB.ActivateApp();

			if(callbackLeaderboardInit!=null)
				callbackLeaderboardInit();
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
		
	/// <summary>
	/// The callback runs only when login returns no error, is not cancelled and has a raw result.
	/// </summary>
	public void LoginFacebookLeaderboard(System.Action callbackLeaderboard = null)
	{
		//This function is for leaderboard
		this.callbackLeaderboard = callbackLeaderboard;
		var perms = new List<string>(){"publish_actions"};
		FB.LogInWithPublishPermissions(perms, HandleLoginResult);
	}

	void Start()
	{
		
		// Reads the best score once at Start; a new best later in the session is not reflected in
		// the shared text.
		linkDescription = string.Format("My best score is {0} try and beat that!", GameCore.Player.BestScore);
	}
		
	void InitCallback()
	{
		if (FB.IsInitialized)
		{
			// Signal an app activation App Event
			FB.ActivateApp();

			ShareFeed();
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	protected void HandleLoginResult(IResult result)
	{
		if (result == null)
		{
			return;
		}

		if (!string.IsNullOrEmpty(result.Error))
		{
		}
		else if (result.Cancelled)
		{
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			if(callbackLeaderboard!=null)
				callbackLeaderboard();
			Debug.Log (result.RawResult);
		}
	}

	/// <summary>
	/// Pauses game time while the SDK overlay hides the game and resumes when it returns.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// Pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// Resume the game - we're getting focus again
			Time.timeScale = 1;
		}
	}

	public void ShareFeed()
	{
		var perms = new List<string>(){"publish_actions"};
		FB.LogInWithPublishPermissions(perms, AuthCallBack);

	}

	private void AuthCallBack(IResult result)
	{
		// A null error counts as success even if the login was cancelled; sharing then needs
		// FB.IsLoggedIn.
		if (result.Error != null) {
			Debug.Log (result.Error);
		}
		else 
		{
			if (FB.IsLoggedIn) {
				// The Play Store link is used on every platform.
				FB.FeedShare(
					string.Empty,
					new Uri (playstoreLink),
					linkName,
					linkCaption,
					linkDescription,
					new Uri (pictureLink),
					string.Empty,
					ShareCallback
				);
			} 
		}
	}

	private void ShareCallback(IShareResult result) {
		// Cancelled or failed shares give no reward; any other result, with or without a post id,
		// calls OnShareFeedSuccess.
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) {
			Debug.Log ("ShareLink Error: "+result.Error);
		} 
		else if (!String.IsNullOrEmpty (result.PostId)) {
			// Print post identifier of the shared content
			Debug.Log (result.PostId);

			BirdSelectController.Instance.OnShareFeedSuccess ();
		} else {
			// Share succeeded without postID
			Debug.Log ("ShareLink success!");

			BirdSelectController.Instance.OnShareFeedSuccess ();
		}
	}
}
