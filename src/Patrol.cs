/*
 * Tweens back and forth forever between the starting local position and target, waiting delay
 * seconds before each leg; speed is the duration of each leg in seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class Patrol : MonoBehaviour {
	public float speed;
	public float delay;
	public Vector2 target;
	private Vector2 initialPosition;

	private void Start () {
		initialPosition = transform.localPosition;

		MoveToTarget();
    }
 
    private void MoveToTarget()
    {
        transform.DOLocalMove(target, speed).OnComplete(MoveBackToPosition).SetDelay(delay);
    }

    private void MoveBackToPosition()
    {
		transform.DOLocalMove(initialPosition, speed).OnComplete(MoveToTarget).SetDelay(delay);
    }
}
