/*
 * Moves along its right axis at speed units per second, turning right below local x -1.14 and left
 * above x 1.28, so it bounces between those bounds.
 */
using UnityEngine;

public class PatrolUpdateStyle : MonoBehaviour {
	public float speed;
	public bool goRight = true;
	
	// Update is called once per frame
	void Update () {
		if (transform.localPosition.x < -1.14f){
			goRight = true;
		}
		if (transform.localPosition.x > 1.28f){
			goRight = false;
		}

		if (goRight)
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		else
			transform.Translate(-Vector3.right * speed * Time.deltaTime);
	}
}
