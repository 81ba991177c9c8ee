/*
 * Makes the camera follow its target upward only. Each physics step, while the game is not over
 * and the target is above the last recorded height, the camera eases toward the target. It keeps x
 * at 0 and z at -10 and never moves down.
 */
using UnityEngine;
 
 public class CameraSmoothFollow : MonoBehaviour {
     public float interpVelocity;
     public float minDistance;
     public float followDistance;
     public GameObject target;
     public Vector3 offset;
     Vector3 targetPos;
	public float targetCurrentY;

	// Use this for initialization
	void Start () {
         targetPos = transform.position;
		targetCurrentY = target.transform.position.y;
	 }
 
     void FixedUpdate () {
        if (GameplayController.IsGameOver) { return; }
        
        if (target) {

             // targetCurrentY starts as the target's height but is then overwritten with the
             // camera's height after each move.
             if(target.transform.position.y > targetCurrentY)
             {
                 Vector3 posNoZ = transform.position;
                 posNoZ.z = target.transform.position.z;
 
                 Vector3 targetDirection = (target.transform.position - posNoZ);
 
                 // The step length grows with distance. For example, at 2 units away with a 0.02 s
                 // step, the speed is 60 and the step is 60 × 0.02 = 1.2 units toward the target.
                 interpVelocity = targetDirection.magnitude * 30;
 
                 targetPos = (targetDirection.normalized * interpVelocity * Time.deltaTime);
                 targetPos = new Vector3(0, transform.position.y + targetPos.y, -10);

                 // Moves a quarter of the way toward the stepped point plus offset on each call.
                 transform.position = Vector3.Lerp(new Vector3(0, transform.position.y, -10), targetPos + offset, 0.25f);
				targetCurrentY = transform.position.y;

				 
             }
         }
     }
 }
