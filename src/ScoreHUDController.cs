/*
 * Shows the live score and a coin counter that fades out after each coin change. Score and coin
 * changes arrive through listeners registered in Start and removed in OnDestroy. OnCoinChanged
 * restores full opacity and restarts a countdown, and Update fades the coin text and icon once the
 * countdown reaches zero. Show and Hide slide the holder between a hidden y and its authored y.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreHUDController : MonoBehaviour
{
	/// <summary>
	/// The text.
	/// </summary>
	public Text scoreText;
	
	public GameObject holder;
	public float tweenSpeed;
	public Ease ease;
	public float hidePosition;
	private float showPosition;
	
	public Text cointText;
	public Image coinIcon;

	public int counter;
	public int maxCounter;
	public float counterSpeed;
	public float fadeSpeed;

	private bool isOkToFadeCoinHolder = true;
	/// <summary>
	/// Alpha on a 0 to 255 scale; FadeOut divides by 255 when applying it.
	/// </summary>
	public float fadeValue = 255f;

	private static ScoreHUDController instance = null;
	public static ScoreHUDController Instance { get { return instance; } }

	private void Awake ()
	{
		instance = this;
		// The coin fade waits for this countdown; because isOkToFadeCoinHolder starts true, the
		// coin display fades from the first frame until a coin change arrives.
		counter = maxCounter;
	}
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	private void Start ()
	{
		UpdateHUD ();

		showPosition = holder.transform.localPosition.y;
		GameCore.Player.OnScoreChangedAddListener (UpdateHUD);
		GameCore.Player.OnCoinChangedAddListener (OnCoinChanged);
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy ()
	{
		GameCore.Player.OnScoreChangedRemoveListener (UpdateHUD);
		GameCore.Player.OnCoinChangedRemoveListener (OnCoinChanged);
	}

	private void Update(){
		if (counter <= 0) {
			isOkToFadeCoinHolder = true;
		} else if (isOkToFadeCoinHolder == false) {
			// Example: counterSpeed 600 at 60 fps removes 10 per frame, so a maxCounter of 300
			// lasts 30 frames.
			counter -= (int)(counterSpeed * Time.deltaTime);
		}

		if(isOkToFadeCoinHolder){
			FadeOut();
		}
	}

	private void FadeOut(){
		// Example: fadeSpeed 255 takes the text and icon from full to zero alpha in one second,
		// while the outline is made fully transparent at once.
		fadeValue -= fadeSpeed * Time.deltaTime;

		cointText.color = new Color (cointText.color.r, cointText.color.g, cointText.color.b, fadeValue / 255f);

		cointText.transform.gameObject.GetComponent <Outline> ().effectColor = new Color (cointText.transform.gameObject.GetComponent <Outline> ().effectColor.r, cointText.transform.gameObject.GetComponent <Outline> ().effectColor.g, cointText.transform.gameObject.GetComponent <Outline> ().effectColor.b, 0f);

		coinIcon.color = cointText.color;
	}

	private void OnCoinChanged(){
		fadeValue = 255f;
		cointText.text = string.Format (@"{0}", GameCore.Player.Coin);
		cointText.color = new Color (cointText.color.r, cointText.color.g, cointText.color.b, 255f);
		coinIcon.color = cointText.color;
		cointText.transform.gameObject.GetComponent <Outline> ().effectColor = new Color (cointText.transform.gameObject.GetComponent <Outline> ().effectColor.r, cointText.transform.gameObject.GetComponent <Outline> ().effectColor.g, cointText.transform.gameObject.GetComponent <Outline> ().effectColor.b, 1f);
		isOkToFadeCoinHolder = false;
		counter = maxCounter;
	}

	public void UpdateHUD ()
	{
		scoreText.text = string.Format (@"{0}", GameCore.Player.Score);
	}
	
	public void Show(){
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hidePosition);
		holder.transform.DOLocalMoveY (showPosition, tweenSpeed).SetEase (ease).OnComplete(OnCompleteShow);
	}
	
	public void Hide(){
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, showPosition);
		holder.transform.DOLocalMoveY (hidePosition, tweenSpeed).SetEase (ease).OnComplete (OnCompleteHide);
	}

	public void OnCompleteShow(){
	
	}

	public void OnCompleteHide(){
		holder.SetActive (false);
	}
}
