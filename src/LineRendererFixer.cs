/*
 * On Start, puts this object's LineRenderer on the Effects sorting layer at order 5.
 */
using UnityEngine;

public class LineRendererFixer : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<LineRenderer> ().sortingLayerName = "Effects";
		gameObject.GetComponent<LineRenderer> ().sortingOrder = 5;
	}
}
