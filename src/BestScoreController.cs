/*
 * Activates the particle and plays the new-high-score sound on the first TouchBestScore call only.
 */
using UnityEngine;

public class BestScoreController : MonoBehaviour {
	public GameObject particle;
	private bool isAlreadyTriggered;

	public void TouchBestScore(){
		if (isAlreadyTriggered){
			return;
		}
		particle.SetActive(true);
		MAController.PlaySFX(SFXList.newHighScore);
		isAlreadyTriggered = true;
	}
}
