/*
 * Each frame, spins the object about its own Z axis, swings it around target, then moves it along
 * the line from target to sit exactly DesiredMoonDistance away. For example, at distance 3 with a
 * desired distance of 2, it moves 1 unit toward target.
 */
using UnityEngine;

public class Orbit : MonoBehaviour {
	public Transform target;
	public float RotationSpeed = 100.0f;
	public float OrbitSpeed = 50.0f;
	public float DesiredMoonDistance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.back, RotationSpeed * Time.deltaTime);

		
		transform.RotateAround(target.position, Vector3.forward, OrbitSpeed * Time.deltaTime);
		
		float currentMoonDistance = Vector3.Distance(target.position,transform.position);
		Vector3 moonMoveVector = transform.position-target.position;
		transform.position += (DesiredMoonDistance - currentMoonDistance)*moonMoveVector.normalized;
	}
}
