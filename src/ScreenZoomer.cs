using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves the menu's view down to its inspector position when the menu shows.
/// </summary>
public class ScreenZoomer : MonoBehaviour
{
	private static ScreenZoomer instance = null;
	public static ScreenZoomer Instance { get { return instance; } }

	public float downPosition;
	public float tweenSpeed;

	private void Awake ()
	{
		instance = this;
	}

	public void MoveDown ()
	{
		transform.DOLocalMoveY (downPosition, tweenSpeed);
	}
}
