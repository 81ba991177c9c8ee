using UnityEngine;
using DG.Tweening;

/// <summary>
/// A panel that slides in from hidePosition to where the scene laid it out, and back out.
/// </summary>
public class UITweenController : MonoBehaviour
{
	public GameObject holder;
	public float hidePosition;
	public float tweenSpeed;
	public Ease ease;
	private float showPosition;

	private void Awake ()
	{
		showPosition = holder.transform.localPosition.y;
	}

	public void Show ()
	{
		holder.SetActive (true);
		holder.transform.localPosition = new Vector2 (holder.transform.localPosition.x, hidePosition);
		holder.transform.DOLocalMoveY (showPosition, tweenSpeed).SetEase (ease);
	}

	public void Hide ()
	{
		holder.transform.DOLocalMoveY (hidePosition, tweenSpeed).SetEase (ease).OnComplete (OnCompleteHide);
	}

	public void OnCompleteHide ()
	{
		holder.SetActive (false);
	}
}
