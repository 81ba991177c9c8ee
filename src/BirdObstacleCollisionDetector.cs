/*
 * Spawns the next obstacle the first time a "Player"-tagged collider enters this trigger, and
 * destroys the obstacle once the jumper is more than 5 units above it.
 */
using UnityEngine;

public class BirdObstacleCollisionDetector : MonoBehaviour {
	public GameObject obstacle;
	private bool isAlreadyTouched;

	private void OnTriggerEnter2D(Collider2D collidee)
	{
		if (collidee.tag == "Player")
		{
			if (!isAlreadyTouched){
				ObstacleSpawnController.Instance.StartCreateRandomObstacle();
			}
			isAlreadyTouched = true;
		}
	}	

	private void Update(){
		if (JumpController.Instance.transform.position.y - transform.position.y > 5){
			Destroy(obstacle);
		}
	}
}
