/*
 * Slides a top and a bottom border between their scene positions and the inspector's show
 * positions with DOTween. Start records the starting y values, so Hide only returns the borders
 * there if Start ran before it.
 */
using UnityEngine;
using DG.Tweening;

public class BlackBorderTopBottomController : MonoBehaviour {
	public Transform topBorder;
	public Transform bottomBorder;
	private float initialTopYPosition;
	private float initialBottomYPosition;
	public float showTopYPosition;
	public float showBottomYPosition;
	public float showSpeed;
	
	private void Start ()
	{
		initialTopYPosition = topBorder.localPosition.y;
		initialBottomYPosition = bottomBorder.localPosition.y;
	}
	
	public void Show(){
		topBorder.DOLocalMoveY (showTopYPosition, showSpeed);
		bottomBorder.DOLocalMoveY (showBottomYPosition, showSpeed);
	}
	
	public void Hide(){
		topBorder.DOLocalMoveY (initialTopYPosition, showSpeed);
		bottomBorder.DOLocalMoveY (initialBottomYPosition, showSpeed);
	}
}
