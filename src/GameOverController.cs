/*
 * Runs the game-over panel: Show fills the score labels, then slides the panel in after a 2 s
 * delay while a coroutine, also after 2 s, clears obstacles, hides the score HUD and plays the
 * game-over sound. When the slide finishes, OnCompleteShow plays the new-record effect, reveals
 * the equipped bird, counts down to the next ad and logs a completion event. The buttons hide the
 * bird and flash white before loading the main or gameplay scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class GameOverController : MonoBehaviour
{
	public GameObject holder;
	public float tweenSpeed;
	public Ease ease;
	public float hidePosition;
	private float showPosition;
	
	public Text scoreText;
	public Text bestScoreText;

	public Image newRecordImage;
	public GameObject particle;
	public bool isNewRecord;

	public BirdController.Birds[] birds;
	private Animator birdAnimator;
	private int counter;
	public int maxCounter;
	
	public Text speechText;
	public string[] winSpeechStrings;
	public string[] randomSpeechStrings;

	public GameObject birdHolder;

	private static GameOverController instance = null;
	public static GameOverController Instance { get { return instance; } }

	private void Awake ()
	{
		instance = this;
	}
	
	private void Start ()
	{
		showPosition = holder.transform.localPosition.y;
	}
	
	/// <summary>
	/// Updates the Labels.
	/// </summary>
	private void UpdateHUD ()
	{
		// The record flag must be taken before BestScore is assigned below, and Speech also
		// compares Score with BestScore, so both must run before that assignment.
		if(GameCore.Player.Score > GameCore.Player.BestScore){
			isNewRecord = true;
		} else {
			newRecordImage.gameObject.SetActive(false);
			isNewRecord = false;
		}
		Speech ();

		GameCore.Player.BestScore = GameCore.Player.Score;
		
		// Scores under 10 get a leading zero: 7 shows as 07, while 12 shows as 12.
		if (GameCore.Player.Score < 10) {
			scoreText.text = string.Format (@"0{0}", GameCore.Player.Score);
		}
		
		else {
			scoreText.text = string.Format (@"{0}", GameCore.Player.Score);
		}
		
		
		if (GameCore.Player.BestScore < 10) {
			bestScoreText.text = string.Format (@"0{0}", GameCore.Player.BestScore);
		}
		
		else {
			bestScoreText.text = string.Format (@"{0}", GameCore.Player.BestScore);
		}
	}
	
	public void Show ()
	{
		UpdateHUD ();
		holder.SetActive (true);
		
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hidePosition);
		holder.transform.DOLocalMoveY (showPosition, tweenSpeed).SetEase (ease).OnComplete(OnCompleteShow).SetDelay(2f);

		StartCoroutine (DelaySFX ());
	}
	
	public void Speech(){
		if(GameCore.Player.Score > GameCore.Player.BestScore){
			if (winSpeechStrings.Length > 0) {
				// Picks a random line and wraps it in double quotes; an empty array leaves the
				// previous text in place.
				speechText.text = string.Format (@"""{0}""", winSpeechStrings [Random.Range (0, winSpeechStrings.Length)]);
			}
		} else {
			if (randomSpeechStrings.Length > 0) {
				speechText.text = string.Format (@"""{0}""", randomSpeechStrings [Random.Range (0, randomSpeechStrings.Length)]);
			}
		}
	}
	
	public void Hide ()
	{
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, showPosition);
		holder.transform.DOLocalMoveY (hidePosition, tweenSpeed).SetEase (ease).OnComplete (OnCompleteHide);
	}
	
	public void OnCompleteShow ()
	{

		if(isNewRecord){
			ShowNewRecord();
		}
		ShowBird();

		// An ad is shown once the shared counter reaches zero; otherwise the counter drops by one.
		// Example: a counter of 2 skips two game overs and shows the ad on the third.
		if (AdsShowStaticClass.adShowCounter <= 0) {
			AdsController.Instance.ShowAd ();
			AdsShowStaticClass.ResetAdShowCounter ();
		}
		else {
			AdsShowStaticClass.adShowCounter--;
		}

		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "GameOver", GameCore.Player.Score);
	}

	private IEnumerator DelaySFX(){
		yield return new WaitForSeconds(2f);
		ObstacleSpawnController.Instance.DestroyAllObstacles ();
		ScoreHUDController.Instance.Hide ();
		MAController.PlaySFX(SFXList.gameover);
	}
	
	public void OnCompleteHide ()
	{
		holder.SetActive (false);
	}

	public void ShowNewRecord(){
		newRecordImage.gameObject.SetActive(true);
		// Starts five times larger and shrinks to normal size in 0.3 s, then turns on the
		// particle.
		newRecordImage.transform.localScale = new Vector3(5,5,5);
		newRecordImage.transform.DOScale(1,0.3f).OnComplete(ShowParticle);
		MAController.PlaySFX(SFXList.newHighScore);
	}

	private void ShowBird(){
		foreach (BirdController.Birds s in birds) {
			// Every entry whose character matches is activated, and the last match supplies the
			// animator.
			if(s.character == GameCore.Shop.EquippedCharacter){
				s.birdObject.SetActive(true);
				birdAnimator = s.birdObject.GetComponent<Animator>();
			}
		}
	}

	public void Update(){
		// No flapping runs until ShowBird has found the equipped bird.
		if(birdAnimator == null){ return;}

		// Counts frames, not seconds: with maxCounter 30 the bird re-flaps every 31 frames.
		if (counter <= 0) {
			birdAnimator.SetTrigger("reflap");
			birdAnimator.SetTrigger("flap");
			counter = maxCounter;
		} else {
			counter--;
		}
	}

	public void ShowParticle(){
		particle.SetActive(true);
	}
	
	public void OnBackButtonClick(){
		birdHolder.SetActive(false);
		ChangeBirdStaticClass.isChangeBird = false;
		
		WhiteFlashController.Instance.ShowHalfFlash (ChangeSceneToHome);
	}

	public void OnChangeBirdButtonClick(){
		birdHolder.SetActive(false);
		// Read by MainMenuController and BirdSelectController after the main scene loads, so the
		// shop opens instead of the menu.
		ChangeBirdStaticClass.isChangeBird = true;
		WhiteFlashController.Instance.ShowHalfFlash (ChangeSceneToHome);
	}
	
	public void ChangeSceneToHome(){
		SceneLoader.Instance.LoadScene (SceneNames.Main, false);
	}
	
	public void BirdHolder(bool isShow){
		birdHolder.SetActive(isShow);
	}
	
	public void OnRetryButtonClick(){

		birdHolder.SetActive(false);
		WhiteFlashController.Instance.ShowHalfFlash (RetryScene);
	}
	
	public void RetryScene(){
		SceneLoader.Instance.LoadScene (SceneNames.Gameplay, false);
	}

	public void OnFacebookButtonClick(){
		//Call here the facebook manager
		FacebookController.Instance.InitializeFB ();
	}

	public void OnLeaderboardButtonClick(){
		GPGSController.Instance.PostScore (GameCore.Player.BestScore);
	}
}
