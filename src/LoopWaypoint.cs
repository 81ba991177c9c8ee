/*
 * Tweens through targets in order, then back to the starting local position, and repeats.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class LoopWaypoint : MonoBehaviour {
	public float speed;
	public Vector2[] targets;
	private int index;
	private Vector2 initialPosition;

	private void Start () {
		initialPosition = transform.localPosition;

		MoveToTarget();
    }
 
    private void MoveToTarget()
    {
		// After the last target, index resets to 0, so the return tween's OnComplete starts again
		// from targets[0].
		if (index >= targets.Length){
			MoveBackToPosition();
			index = 0;
			return;
		}
        transform.DOLocalMove(targets[index], speed)
                 .OnComplete(MoveToTarget);
		index++;
    }

    private void MoveBackToPosition()
    {
		transform.DOLocalMove(initialPosition, speed)
                 .OnComplete(MoveToTarget);
    }
}
