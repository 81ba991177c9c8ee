/*
 * Moves the object back and forth in local space between fromPos and toPos with DOTween, starting
 * each leg from the previous leg's OnComplete. The freeze flags replace one coordinate with the
 * object's starting local position: with freezeFromYPos set and a local y of 1, a fromPos of (5,3)
 * becomes (5,1).
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;
using DG.Tweening;

public class FromToWaypoint : MonoBehaviour {
	public float speed;
	public float startDelay = 0;
	public float fromDelay = 0;
	public float toDelay = 0;
	public Ease easeType;
	public Vector2 fromPos;
	public Vector2 toPos;
	public bool freezeFromXPos;
	public bool freezeFromYPos;
	public bool freezeToXPos;
	public bool freezeToYPos;

	private void Start () {
		if (freezeFromXPos){
			fromPos = new Vector2(this.transform.localPosition.x, fromPos.y);
		}

		if (freezeFromYPos){
			fromPos = new Vector2(fromPos.x, this.transform.localPosition.y);
		}

		if (freezeToXPos){
			toPos = new Vector2(this.transform.localPosition.x, toPos.y);
		}

		if (freezeToYPos){
			toPos = new Vector2(toPos.x, this.transform.localPosition.y);
		}

		// A positive startDelay delays the first leg through a coroutine; a zero or negative value
		// starts it at once.
		if (startDelay > 0){
			StartCoroutine(StartDelay());
		} else {
			MoveToPosition();
		}
    }
 
    private IEnumerator StartDelay() {
        yield return new WaitForSeconds(startDelay);
        MoveToPosition();
    }

    private void MoveToPosition()
    {
        // speed is the tween duration in seconds, not a velocity; toDelay adds a pause before each
        // outbound leg.
        transform.DOLocalMove(toPos, speed).OnComplete(MoveFromPosition).SetDelay(toDelay).SetEase(easeType);
    }

    private void MoveFromPosition()
    {
        transform.DOLocalMove(fromPos, speed).OnComplete(MoveToPosition).SetDelay(fromDelay).SetEase(easeType);
    }
}
