/*
 * Shows and hides the more-games panel: Awake takes its authored y as the show target and parks it
 * hidden at hideYPos, Show slides it up and brings the back button in after 0.35 s, and Hide
 * slides both out. Each click handler opens a fixed store page through Application.OpenURL.
 */
using UnityEngine;
using DG.Tweening;

public class MoreGamesController : MonoBehaviour
{
	private static MoreGamesController instance = null;
	public static MoreGamesController Instance { get { return instance; } }

	public GameObject holder;
	public float tweenSpeed;

	public Transform backButton;
	public float showBackButtonPos;
	public float hideBackButtonPos;

	public float hideYPos;
	public float showYPos;

	private void Awake ()
	{
		instance = this;
		showYPos = holder.transform.localPosition.y;
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hideYPos);
		holder.SetActive (false);

		// Replaces any inspector value, so the hidden back-button position is -235 after Awake.
		hideBackButtonPos = -235f;
	}

	private void OnEnable ()
	{
			
	}

	public void Show()
	{
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hideYPos);
		holder.transform.DOLocalMoveY (showYPos, tweenSpeed);
		this.backButton.DOLocalMoveX (showBackButtonPos, this.tweenSpeed).SetDelay (0.35f).OnComplete (OnCompleteShow);
	}

	public void OnCompleteShow (){

	}

	public void Hide()
	{
		// Hide snaps the panel to its show y before sliding and never deactivates it, so the panel
		// stays active after the tween.
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, showYPos);
		holder.transform.DOLocalMoveY (hideYPos, tweenSpeed);
		this.backButton.DOLocalMoveX (hideBackButtonPos, this.tweenSpeed);
	}

	public void OnTsipBatoClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.renrivik.tsipbato");
	}

	public void OnPHSlamClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.renrivik.phslam");
	}

	public void OnJuanSlashClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.ranidagames.juanslashman");

	}

	public void OnKalyeCrushClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.renrivik.kalyecrush");
	}
}
