/*
 * Slides a menu panel between a hidden y and its authored y with an easing curve; Start records
 * the authored y and immediately plays the show tween.
 */
using UnityEngine;
using DG.Tweening;

public class MenuController : MonoBehaviour
{
	/// <summary>
	/// The holder.
	/// </summary>
	public GameObject holder;

	/// <summary>
	/// The tween speed.
	/// </summary>
	public float tweenSpeed;

	/// <summary>
	/// The ease.
	/// </summary>
	public Ease ease;

	/// <summary>
	/// The hide position.
	/// </summary>
	public float hidePosition;

	/// <summary>
	/// The show position.
	/// </summary>
	private float showPosition;

	private static MenuController instance = null;
	public static MenuController Instance { get { return instance; } }

	void Awake(){
		instance = this;
	}

	private void Start ()
	{
		// Must be recorded before any other call to Show or Hide, since both tween to or from this
		// value.
		showPosition = holder.transform.localPosition.y;
		Show ();
	}
	
	public void Show(){
		ScreenZoomer.Instance.MoveDown ();
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hidePosition);
		holder.transform.DOLocalMoveY (showPosition, tweenSpeed).SetEase (ease).OnComplete (OnCompleteShow);
	}
	
	public void Hide(){
		// Activated first so the hide tween is visible even when the panel was off; it is turned
		// off only when the tween completes.
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, showPosition);
		holder.transform.DOLocalMoveY (hidePosition, tweenSpeed).SetEase (ease).OnComplete (OnCompleteHide);
	}
	
	public void OnCompleteShow(){
		
	}
	
	public void OnCompleteHide(){
		holder.SetActive (false);
	}

	public void OnClickPlay(){
	}
}
