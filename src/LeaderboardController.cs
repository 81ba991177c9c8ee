/*
 * Runs the leaderboard panel. It slides the panel in and out, checks the Facebook login, and fills
 * an NGUI grid either from a web leaderboard service (the global list) or from the Facebook app
 * scores (the friends list). Show and LoginFB first initialise the Facebook SDK when needed. For a
 * logged-in user, the ID and name are fetched, the best score is uploaded, and the global list is
 * reloaded after the upload. Each row requests its picture asynchronously, and isLoading pulses a
 * loading label until a download ends.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using DG.Tweening;

/// <summary>
/// One parsed row of the web leaderboard: display name, score, and the Facebook ID the entry was
/// stored under.
/// </summary>
public struct Highscore {
	public string username;
	public int score;
	public string facebookID;

	public Highscore(string _username, int _score, string _facebookID){
		username = _username;
		score = _score;
		facebookID = _facebookID;
	}

}

public class LeaderboardController : MonoBehaviour {
	/// <summary>
	/// publicCode goes into the read URL and privateCode into the add URL, each appended after
	/// webURL.
	/// </summary>
	public string publicCode;
	public string privateCode;
	public UIScrollView scrollview;
	public UIGrid grid;
	public GameObject leaderboardItemPrefab;
	/// <summary>
	/// Rebuilt on every FormatHighscores call; its indices match the grid rows created in that call
	/// and the index that GetPictureSprite takes.
	/// </summary>
	public Highscore[] highscoresList;
	/// <summary>
	/// The "data" array from the last Graph scores response; each element holds "score" and a
	/// "user" dictionary with "id" and "name".
	/// </summary>
	public List<object> FBScoreList;

	public GameObject leaderboardBlocker;
	public GameObject holder;
	public Transform backButton;
	public float showBackButtonPos;
	public float hideBackButtonPos;

	public ProfileController profileController;

	/// <summary>
	/// Set by DoneGetFacebookID; until then they stay null, and no row is matched as the player's.
	/// </summary>
	private string myFacebookID;
	private string firstName;
	private string lastName;
	/// <summary>
	/// The player's zero-based position in the last global list; the profile card shows myRank + 1.
	/// </summary>
	public int myRank;
	public int myHighestScore;
	public UIButton globalButton;
	public UIButton friendsButton;
	public GameObject ProfileItem;
	public GameObject LoginButton;

	private bool isLoading;
	public UILabel loadingText;

	enum UITweenStyle { SHOW, HIDE };
	/// <summary>
	/// Records the direction last played, so OnFinishedTween knows whether to finish a show or a
	/// hide.
	/// </summary>
	private UITweenStyle tweenStyle;
	public float tweenSpeed;

	public string webURL = "http://dreamlo.com/lb/";

	// Use this for initialization
	void Awake () {
		// Overrides any Inspector value, so Hide always slides the back button to local X -235.
		hideBackButtonPos = -235;
	}
	
	// Update is called once per frame
	void Update () {
		// Mathf.PingPong moves the alpha between 0 and 1, one second each way, while a download is
		// pending.
		if (isLoading) {
			loadingText.gameObject.SetActive(true);
			loadingText.color = new Color(
				loadingText.color.r,
				loadingText.color.g,
				loadingText.color.b, Mathf.PingPong(Time.time, 1)
			);
		} else {
			loadingText.gameObject.SetActive(false);
		}
	}

	public void Show(){
		// Both tab buttons stay disabled until a download path turns one back on; HandleShow runs
		// at once, without waiting for SDK initialisation or the login check.
		globalButton.isEnabled = false;
		friendsButton.isEnabled = false;
		if(!FB.IsInitialized){
			FacebookController.Instance.InitializeFBForLeaderboard(HandleCheckLoginFB2);
		} else {
			HandleCheckLoginFB2();
		}
		HandleShow();
	}

	public void LoginFB(){
		if(!FB.IsInitialized){
			FacebookController.Instance.InitializeFBForLeaderboard(HandleCheckLoginFB);
		} else {
			HandleCheckLoginFB();
		}
	}

	/// <summary>
	/// The login check used by Show: it swaps the profile item and the login button, starts the ID
	/// fetch when logged in, and downloads the global list even when logged out.
	/// </summary>
	public void HandleCheckLoginFB2(){
		if (FB.IsLoggedIn){
			GetFacebookID();
			ProfileItem.SetActive(true);
			LoginButton.SetActive(false);
		} else {
			ProfileItem.SetActive(false);
			LoginButton.SetActive(true);
		}
		DownloadHighscores();
	}

	/// <summary>
	/// The login check used by LoginFB: unlike HandleCheckLoginFB2 it starts no download itself,
	/// and it starts the Facebook login when the user is logged out.
	/// </summary>
	public void HandleCheckLoginFB(){
		if (FB.IsLoggedIn){
			GetFacebookID();
			ProfileItem.SetActive(true);
			LoginButton.SetActive(false);
		} else {
			ProfileItem.SetActive(false);
			LoginButton.SetActive(true);
			FacebookController.Instance.LoginFacebookLeaderboard(OnDoneLoginFB);
		}
	}

	public void OnDoneLoginFB(){
		ProfileItem.SetActive(true);
		LoginButton.SetActive(false);
		GetFacebookID();
	}

	public void LogOutFB(){
		FB.LogOut();
		ProfileItem.SetActive(false);
		LoginButton.SetActive(true);
	}

	public void OnDoneGetFacebookID(){
		Debug.Log("OnDoneGetFacebookID()");
		SetScore();
	}

	public void HandleShow(){
		tweenStyle = UITweenStyle.SHOW;
		holder.SetActive(true);
		holder.GetComponent<TweenPosition>().PlayForward();
		scrollview.ResetPosition();
		grid.Reposition();
	}

	public void Hide(){
		tweenStyle = UITweenStyle.HIDE;
		holder.GetComponent<TweenPosition>().PlayReverse();

		backButton.DOLocalMoveX(hideBackButtonPos, tweenSpeed);
	}

	/// <summary>
	/// After a show, enables the blocker and slides the back button in after 0.35 s; after a hide,
	/// deactivates the holder and the blocker.
	/// </summary>
	public void OnFinishedTween(){
		if (tweenStyle == UITweenStyle.SHOW){
			leaderboardBlocker.SetActive(true);
			backButton.DOLocalMoveX(showBackButtonPos, tweenSpeed).SetDelay(0.35f);
		} else {
			holder.SetActive(false);
			leaderboardBlocker.SetActive(false);
		}
	}

	private void ClearLeaderboards(){
		// Destroy takes effect at the end of the frame, so the removed rows stay children of the
		// grid until then.
		foreach (Transform entry in grid.transform) {
			Destroy(entry.gameObject);
		}
	}

	/// <summary>
	/// Runs once the ID and name are known. It uploads BestScore to the web service, with
	/// DownloadHighscores running only if the upload succeeds, and also posts the same score to
	/// Facebook me/scores.
	/// </summary>
	public void SetScore() {
		Debug.Log("SetScore()");
		Dictionary<string, string> query = new Dictionary<string, string>();
		query["score"] = GameCore.Player.BestScore.ToString();

		AddNewHighscore(String.Format("{0} {1}", firstName, lastName), GameCore.Player.BestScore, myFacebookID, DownloadHighscores);

		FB.API("me/scores", HttpMethod.POST, SetScoreCallback, query);
	}

	private void SetScoreCallback(IResult result) {
        // Some error occoured.
        if(result.Error != null) {
			Debug.Log("FAILED SENDING SCORE");
		} else {
		}
    }

    /// <summary>
    /// Reached after GetScore's login. A null result, an error or a cancelled login ends here. A
    /// non-empty raw result switches to the friends-tab button state and requests the app scores.
    /// </summary>
    protected void HandleLoginResult (IResult result) {
        if (result == null) {
            return;
        }

        if (!String.IsNullOrEmpty (result.Error)) {
		} else if (result.Cancelled) {
            return;
        } else if (!String.IsNullOrEmpty (result.RawResult)) {
			Debug.Log("GetScore()");
			globalButton.isEnabled = true;
			friendsButton.isEnabled = false;
			isLoading = true;
			FB.API("/app/scores?fields=score,user.limit(100)", HttpMethod.GET, GetScoreCallback, null);
			Debug.Log(result.RawResult);
        } else {
		}
    }

	/// <summary>
	/// Logs out first, so a fresh login always runs with the public_profile, email and user_friends
	/// permissions; the scores request follows in HandleLoginResult.
	/// </summary>
	public void GetScore() {
		FB.LogOut();
		List<string> permissions = new List<string>();
		permissions.Add("public_profile");
	    permissions.Add("email");
	    permissions.Add("user_friends");
		FB.LogInWithReadPermissions(permissions, HandleLoginResult);
	}

	/// <summary>
	/// Builds the friends list in response order. Entries with a zero or negative score get no row
	/// but still use up a rank, so the scores 50, 0, 30 show rows ranked 1 and 3. The player's own
	/// entry updates the profile card.
	/// </summary>
	private void GetScoreCallback(IResult result) {
        if (String.IsNullOrEmpty (result.Error) && !String.IsNullOrEmpty (result.RawResult)) {
			IDictionary dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as IDictionary;
			FBScoreList = (List<object>)dict["data"];
			ClearLeaderboards();
			for (int i = 0; i < FBScoreList.Count; i++){
				int rank = i + 1;
				var entry = (Dictionary<string, object>)FBScoreList[i];
				var user = (Dictionary<string, object>)entry["user"];

				LeaderboardItem leaderboardItem = null;

				if(int.Parse(entry["score"].ToString()) > 0){
					GameObject entryContainer = NGUITools.AddChild(grid.gameObject, leaderboardItemPrefab);
					leaderboardItem = entryContainer.GetComponent<LeaderboardItem>();
					leaderboardItem.UpdateComponents(i + 1, user["name"].ToString(), int.Parse(entry["score"].ToString()));

					if (int.Parse(entry["score"].ToString()) >= 99999999){
						leaderboardItem.SetCheater();
					}
				}

				// The profile uses whatever myHighestScore holds now; the picture callback below
				// later sets it from this entry.
				if (myFacebookID == user["id"].ToString()){
					profileController.UpdateComponents(i + 1, String.Format("{0} {1}", firstName, lastName), myHighestScore);
					if (leaderboardItem != null){
						leaderboardItem.SetPlayerItem();
					}
				}

				// Sends one picture request per entry, including entries with no row. The callback
				// captures this iteration's leaderboardItem, user and entry, so replies arriving
				// in any order update the right row.
				FB.API("/" + user["id"].ToString() + "/picture?type=square&height=128&width=128", 
		            Facebook.Unity.HttpMethod.GET, 
		            delegate(IGraphResult pictureResult) {
						if (pictureResult.Texture != null) {
							// set sprite here
							if (pictureResult.Texture.height < 127){
								if(leaderboardItem != null){
									leaderboardItem.UpdateImage(Sprite.Create(
										pictureResult.Texture,
										new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),
										new Vector2()
									));
								}
							} else {
								if(leaderboardItem != null){
									leaderboardItem.UpdateImage(Sprite.Create(
										pictureResult.Texture,
										new Rect(0, 0, 128, 128),
										new Vector2()
									));
								}
							}

							if (myFacebookID == user["id"].ToString()){
								myHighestScore = int.Parse(entry["score"].ToString());
								profileController.UpdateImage(Sprite.Create(
									pictureResult.Texture,
									new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),
									new Vector2()
								));
							}
						} else {
							Debug.Log(pictureResult.Error);
							// Even without a picture, the profile still gets its rank and score
							// from this entry.
							if (myFacebookID == user["id"].ToString()){
								myHighestScore = int.Parse(entry["score"].ToString());
								profileController.UpdateComponents(rank, String.Format("{0} {1}", firstName, lastName), myHighestScore);
							}
						}
		            });
			}
			scrollview.ResetPosition();
			StartCoroutine(DelayReposition());
			Debug.Log("GetScoreCallback(IResult result)");
		} else {
			Debug.Log("ERROR DOWNLOADING SCORE TO FB");
		}
		// Cleared after both success and failure, which hides the loading label.
		isLoading = false;
    }

	public IEnumerator DelayReposition(){
		yield return new WaitForSeconds(0.1f);
		grid.Reposition();
	}

	/// <summary>
	/// Starts the upload and returns at once; the callback runs only after a successful upload.
	/// </summary>
	public void AddNewHighscore(string username, int score, string facebookID, Action callback = null){
		StartCoroutine(UploadNewHighscore(username, score, facebookID, callback));
	}
	
	// Upload a new highscore to the database for a specific private_code
	private IEnumerator UploadNewHighscore(string username, int score, string facebookID, Action callback = null){
		// The path is the private code, then the escaped Facebook ID as the entry name, the score,
		// a literal 0 and the escaped display name; FormatHighscores later reads the ID, score and
		// name from fields 0, 1 and 3.
		WWW www = new WWW(webURL + privateCode + "/add/" + WWW.EscapeURL(facebookID) + "/" + score + "/0/" + WWW.EscapeURL(username));
		yield return www;
		
		if (string.IsNullOrEmpty(www.error)) {
			print ("Upload Successful");
			if (callback != null) {
				callback();
			}
		} else {
			print ("Error Uploading: " + www.error);
		}
	}

	// Download new highscores from the database
	public void DownloadHighscores() {
		// Sets the global-tab button state, which HandleDownloadHighscore disables again when the
		// user is logged out.
		globalButton.isEnabled = false;
		friendsButton.isEnabled = true;
		isLoading = true;
		HandleDownloadHighscore();
	}

	public void HandleDownloadHighscore(){
		if(!FB.IsLoggedIn){
			globalButton.isEnabled = false;
			friendsButton.isEnabled = false;
		}
		StartCoroutine ("DownloadHighscoresFromDatabase");
		// Optional: delete all children
		ClearLeaderboards();
	}

	/// <summary>
	/// Reads the list with publicCode. An error is only logged, and isLoading is cleared in either
	/// case.
	/// </summary>
	IEnumerator DownloadHighscoresFromDatabase() {
		WWW www = new WWW(webURL + publicCode + "/pipe/");
		yield return www;
		
		if (string.IsNullOrEmpty(www.error)){
			FormatHighscores(www.text);
		} else {
			print("Error uploading: " + www.error);
		}
		isLoading = false;
	}
	
	/// <summary>
	/// Parses one entry per non-empty line, split on '|': field 0 is the Facebook ID, 1 the score
	/// and 3 the name, shown with '+' as spaces. The line "123|42|x|Ann+Lee" at i = 0 gives rank 1,
	/// "Ann Lee" and 42. A line with fewer than four fields or a non-numeric score throws and stops
	/// the rows after it.
	/// </summary>
	void FormatHighscores(string textStream) {
		Debug.Log("textStream: " + textStream);
		string[] entries = textStream.Split(new char[] {'\n'}, StringSplitOptions.RemoveEmptyEntries);
		highscoresList = new Highscore[entries.Length];

		foreach (Transform child in grid.transform) {
			Destroy(child.gameObject);
		}
		
		for (int i = 0; i < entries.Length; i ++) {
			string[] entryInfo = entries[i].Split(new char[] {'|'});
			string fbID = entryInfo[0];
			int score = int.Parse(entryInfo[1]);
			string username = entryInfo[3];
			highscoresList[i] = new Highscore(username, score, fbID);
			// use items highscoresList entries to create our UI
			// Instantiate the object and give it a parent so it is displayed

			GameObject entryContainer = NGUITools.AddChild(grid.gameObject, leaderboardItemPrefab);
			LeaderboardItem leaderboardItem = entryContainer.GetComponent<LeaderboardItem>();
			leaderboardItem.UpdateComponents(i + 1, highscoresList[i].username.Replace("+", " "), highscoresList[i].score);
			// In this list, any score of 9999 or more gets the cheater icon.
			if (score >= 9999){
				leaderboardItem.SetCheater();
			}

			bool isThisPlayerItem = false;
			if (myFacebookID == fbID){
				myRank = i;
				myHighestScore = score;
				isThisPlayerItem = true;
				profileController.UpdateComponents(myRank + 1, username.Replace("+", " "), myHighestScore);
				leaderboardItem.SetPlayerItem();
			}

			GetPictureSprite(i, leaderboardItem, isThisPlayerItem);
		}
		scrollview.ResetPosition();
		StartCoroutine(DelayReposition());
	}

	/// <summary>
	/// Reads the Facebook ID from highscoresList when called, so index must be valid for the
	/// current array. The crop rule matches GetScoreCallback's, and when isPlayer is true the
	/// profile card gets the same sprite.
	/// </summary>
	public void GetPictureSprite(int index, LeaderboardItem leaderboardItem, bool isPlayer = false){
		FB.API("/" + highscoresList[index].facebookID + "/picture?type=square&height=128&width=128", 
            Facebook.Unity.HttpMethod.GET, 
            delegate(IGraphResult pictureResult) {
				if (pictureResult.Texture != null) {
					// set sprite here

					if (pictureResult.Texture.height < 127){
						leaderboardItem.UpdateImage(Sprite.Create(
							pictureResult.Texture,
							new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),
							new Vector2()
						));

						if (isPlayer){
							profileController.UpdateImage(Sprite.Create(
								pictureResult.Texture,
								new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),
								new Vector2()
							));
						}
					} else {
						leaderboardItem.UpdateImage(Sprite.Create(
							pictureResult.Texture,
							new Rect(0, 0, 128, 128),
							new Vector2()
						));

						if (isPlayer){
							profileController.UpdateImage(Sprite.Create(
								pictureResult.Texture,
								new Rect(0, 0, 128, 128),
								new Vector2()
							));
						}
					}
				} else {
					Debug.Log(pictureResult.Error);
				}
            });
	}

	/// <summary>
	/// Asks for the current user's id, first name and last name, and needs a logged-in user because
	/// it reads AccessToken.CurrentAccessToken.
	/// </summary>
	private void GetFacebookID(){
		FB.API("https://graph.facebook.com/v2.5/me?fields=id,first_name,last_name&access_token=" + AccessToken.CurrentAccessToken.TokenString,
			HttpMethod.GET, DoneGetFacebookID);
	}

	/// <summary>
	/// Stores the ID and names used to match rows and to build the upload name, then continues to
	/// SetScore.
	/// </summary>
	public void DoneGetFacebookID(IGraphResult result){
		IDictionary<string, object> data = result.ResultDictionary;
		string fbID = data["id"].ToString();
		string fn = data["first_name"].ToString();
		string ln = data["last_name"].ToString();
		myFacebookID = fbID;
		firstName = fn;
		lastName = ln;
		Debug.Log("DoneGetFacebookID(IGraphResult result)");
		OnDoneGetFacebookID();
	}
}
