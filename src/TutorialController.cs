/*
 * Loops a tutorial hand between its starting local position and a target point using DOTween,
 * toggling the two bird objects at each arrival. Start saves the start point and sends the hand
 * there with no delay. Each arrival resets the click counter and starts two coroutines that call
 * each other, blinking the click object every clickSpeed seconds. When the clicks run out, the
 * hand moves to the other side. The loop never ends, and the static flag is set the first time the
 * clicks at the target finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this, so the last instance to wake is the one returned.
    /// </summary>
    private static TutorialController instance = null;
    public static TutorialController Instance
    {
        get { return instance; }
    }

    public GameObject holder;
    public GameObject hand;
    public float speed;
    public Vector2 target;
    public float delay;
    public float clickSpeed;
    public float defaultDelay;

    private Vector2 initialPosition;
    public int clickTimes;
    int clickTimesCounter;
    bool isLeft = true;
    public GameObject click;
    public GameObject birdLeft;
    public GameObject birdRight;

    public static bool isTutorialDone;

    private void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        holder.SetActive(true);
    }

    public void Hide()
    {
        holder.SetActive(false);
    }

    private void Start()
    {
        clickTimesCounter = clickTimes;

        initialPosition = hand.transform.localPosition;
        // The first return to the start runs without delay. OnCompleteMoveBackToPosition restores
        // defaultDelay after that first arrival.
        defaultDelay = delay;
        delay = 0.0f;

        MoveBackToPosition();
        GameCore.GameSettings.UpdateBGM();
    }

    #region UtilityFunction
    private void MoveToTarget()
    {
        hand.transform.DOLocalMove(target, speed).OnComplete(OnCompleteMoveToTarget).SetDelay(delay);
    }
    private void OnCompleteMoveToTarget()
    {
        clickTimesCounter = clickTimes;
        isLeft = false;
        StartCoroutine(ClickOffEffect());
        birdLeft.SetActive(false);
        birdRight.SetActive(true);
    }
    private void MoveBackToPosition()
    {
        hand.transform.DOLocalMove(initialPosition, speed).OnComplete(OnCompleteMoveBackToPosition).SetDelay(delay);
    }
    private void OnCompleteMoveBackToPosition()
    {
        delay = defaultDelay;
        clickTimesCounter = clickTimes;
        isLeft = true;
        StartCoroutine(ClickOffEffect());
        birdLeft.SetActive(true);
        birdRight.SetActive(false);
    }

    IEnumerator ClickOffEffect()
    {
        yield return new WaitForSeconds(clickSpeed);
        hand.transform.localScale = new Vector2(1.1f, 1.1f);
        click.SetActive(false);
        StartCoroutine(ClickOnEffect());
    }

    IEnumerator ClickOnEffect()
    {
        yield return new WaitForSeconds(clickSpeed);
        // With clickTimes 3, the counter goes 3, 2, 1, 0 across the calls, so the click shows
        // three times before the hand moves.
        if (clickTimesCounter <= 0)
        {
            if (isLeft)
            {
                MoveToTarget();
            } 
            else
            {
                isTutorialDone = true;
                MoveBackToPosition();
            }
            
        } else
        {
            hand.transform.localScale = new Vector2(1f, 1f);
            click.SetActive(true);
            StartCoroutine(ClickOffEffect());
            clickTimesCounter -= 1;
        }
    }
    #endregion
}
