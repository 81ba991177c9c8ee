using UnityEngine;

public class TrailRendererFixer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Runs once in Start; an object without a TrailRenderer throws here.
		gameObject.GetComponent<TrailRenderer> ().sortingLayerName = "Effects";
		gameObject.GetComponent<TrailRenderer> ().sortingOrder = 5;
	}
}
