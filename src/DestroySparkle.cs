/*
 * 0.8 seconds after it is enabled, this destroys its parent object, and this object goes with it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class DestroySparkle : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		StartCoroutine (DelayRemove());
	}

	private IEnumerator DelayRemove()
	{
		yield return new WaitForSeconds (0.8f);
		Destroy (transform.parent.gameObject);

	}
}
