/*
 * ReduceSize first restores the scale recorded in Start, then tweens the Y scale down to 0.1 over
 * duration.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class HighlightElectricPathManager : MonoBehaviour {
	public float duration;
	private Vector2 originalScale;

	private void Start () {
		originalScale = transform.localScale;
	}
	
	public void ReduceSize()
	{
		transform.localScale = originalScale;
		transform.DOScaleY(0.1f, duration);
    }
}
