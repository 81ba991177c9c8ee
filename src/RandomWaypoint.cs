/*
 * Repeatedly tweens to a random local point with x in -85..85 and y in -70..100, each leg lasting
 * speed seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class RandomWaypoint : MonoBehaviour {
	public float speed;

	private void Start () {
		MoveToTarget();
    }
 
    private void MoveToTarget()
    {
        transform.DOLocalMove(new Vector2(Random.Range(-85f, 85f), Random.Range(-70f, 100f)), speed).OnComplete(MoveToTarget);
    }
}
