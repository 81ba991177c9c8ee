/*
 * Cycles an electric trap between armed and disarmed states. If isContinuous is set, Start arms it
 * once and it stays armed. Otherwise, after initializeSeconds, the TurnOn and TurnOff coroutines
 * start each other in an endless loop. While armed, the LightningController, trap collider and
 * ball particles and animations are active, and the plain ball sprites and highlight path are
 * hidden; Off reverses every one of these.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Lightning;

[RequireComponent(typeof (LightningController))]
public class ElecBallController : MonoBehaviour {
	[System.Serializable]
	public class ElecBall {
		public GameObject elecBallParticle;
		public GameObject elecBallAnim;
		public GameObject elecball;
	}

	public bool isContinuous;
	public float initializeSeconds;
	public float turnOnSeconds;
	public float turnOffSeconds;
	public GameObject trapCollider;
	public GameObject highlightElectricPath;

	public ElecBall[] elecBallCollection;
	
	private void Start(){
		if (isContinuous){
			On();
		} else {
			StartCoroutine(DelayInitialize());
		}
	}

	private IEnumerator DelayInitialize(){
		yield return new WaitForSeconds(initializeSeconds);
		StartCoroutine(TurnOn());
	}

	private IEnumerator TurnOn(){
		// Shrinks the highlight path during the turnOnSeconds warning before arming, and needs a
		// HighlightElectricPathManager on a child.
		GetComponentInChildren<HighlightElectricPathManager>().ReduceSize();
		yield return new WaitForSeconds(turnOnSeconds);
		On();
		StartCoroutine(TurnOff());
	}

	private IEnumerator TurnOff(){
		yield return new WaitForSeconds(turnOffSeconds);
		Off();
		// Each coroutine starts the other, so the cycle never stops while this object lives.
		StartCoroutine(TurnOn());
	}

	private void On(){
		GetComponent<LightningController>().enabled = true;
		trapCollider.SetActive(true);
		TurnElecBallParticle(true);
		ElecBallSprite(false);
		highlightElectricPath.SetActive(false);
	}

	private void Off(){
		GetComponent<LightningController>().enabled = false;
		trapCollider.SetActive(false);
		TurnElecBallParticle(false);
		ElecBallSprite(true);
		highlightElectricPath.SetActive(true);
	}

	private void TurnElecBallParticle(bool value){
		foreach (var item in elecBallCollection){
			item.elecBallParticle.SetActive(value);
			item.elecBallAnim.SetActive(value);
		}
	}

	private void ElecBallSprite(bool value){
		foreach (var item in elecBallCollection){
			item.elecball.SetActive(value);
		}
	}
}
