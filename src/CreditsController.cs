/*
 * Animates the credits panel up from a hidden y position and slides the back button in after a
 * 0.35 s delay; Hide reverses both.
 */
using UnityEngine;
using DG.Tweening;

public class CreditsController : MonoBehaviour
{
	public GameObject holder;
	public float tweenSpeed;
	
	public Transform backButton;
	public float showBackButtonPos;
	public float hideBackButtonPos;
	
	public float hideYPos;
	public float showYPos;
	
	private void Awake ()
	{
		// The panel's authored y becomes the show target, so it must sit at its visible position
		// in the scene before Awake moves it to hideYPos.
		showYPos = holder.transform.localPosition.y;
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hideYPos);
		holder.SetActive (false);
		
		hideBackButtonPos = -235f;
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
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, showYPos);
		holder.transform.DOLocalMoveY (hideYPos, tweenSpeed);
		this.backButton.DOLocalMoveX (hideBackButtonPos, this.tweenSpeed);
	}
}
