/*
 * A singleton that places a random obstacle prefab above the bird, parented under itself. Start
 * places the first one 14 units up. Each StartCreateRandomObstacle call places the next one 8
 * units above the bird's current height. The first three spawns draw only from indices 0–4; after
 * that, a pick is redrawn until it differs from both of the last two picks.
 */
using UnityEngine;

public class ObstacleSpawnController : MonoBehaviour {
	public Transform bird;
	private int previousObstacle;
	private int previousPreviousObstacle;
	public Transform[] obstaclePrefabCollection;
	private int easyCounter = 3;

	private static ObstacleSpawnController instance = null;
	public static ObstacleSpawnController Instance {
		get
		{
			return instance;
		}
	}

	private void Awake() {
		instance = this;
	}

	// Use this for initialization	
	void Start () {
		// Length is never drawn as an index, so the first history-checked pick has no restriction.
		previousObstacle = obstaclePrefabCollection.Length;
		previousPreviousObstacle = obstaclePrefabCollection.Length;
		CreateRandomObstacle(14f);
	}

	public void StartCreateRandomObstacle(){
		// 8 is the default start
		CreateRandomObstacle(8f);
	}

	private void CreateRandomObstacle(float dist){
		int diceRandomPattern = Random.Range(0, obstaclePrefabCollection.Length);
		if (easyCounter > 0){
			diceRandomPattern = Random.Range(0, 5);
			easyCounter--;
		} else {
			diceRandomPattern = Random.Range(0, obstaclePrefabCollection.Length);
			// This loop needs at least three prefabs to be able to end.
			while (!IsNotPreviousPattern(diceRandomPattern) || !IsNotPreviousPreviousPattern(diceRandomPattern)){
				diceRandomPattern = Random.Range(0, obstaclePrefabCollection.Length);
			}

			previousPreviousObstacle = previousObstacle;
			previousObstacle = diceRandomPattern;
		}

		Transform obstacle = Instantiate(obstaclePrefabCollection[diceRandomPattern]);
		// Reset the z, so ti will be visible
		obstacle.position = new Vector3(0, bird.position.y + dist, 0);
		obstacle.SetParent(this.transform, false);
	}

	public void DestroyAllObstacles(){
		foreach (Transform entry in this.transform) {
			Destroy(entry.gameObject);
		}
	}

	private bool IsNotPreviousPattern(int diceRandomPattern){
		if (diceRandomPattern == previousObstacle){
			return false;
		} else {
			return true;
		}
	}

	private bool IsNotPreviousPreviousPattern(int diceRandomPattern){
		if (diceRandomPattern == previousPreviousObstacle){
			return false;
		} else {
			return true;
		}
	}
}
