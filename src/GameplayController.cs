using UnityEngine;

/// <summary>
/// Runs a round on the gameplay scene: the score counts the whole units the bird has climbed
/// since the start, and the best-score line marks the height of the best score.
/// </summary>
public class GameplayController : MonoBehaviour
{
	public static bool IsGameOver;

	public Transform bird;
	public GameObject bestScoreLine;
	private float startHeight;

	private void Awake ()
	{
		IsGameOver = false;
		GameCore.Player.Score = 0;
	}

	private void Start ()
	{
		startHeight = bird.position.y;

		// With no best score yet there is no height to mark.
		bestScoreLine.SetActive (GameCore.Player.BestScore > 0);
		if (GameCore.Player.BestScore > 0)
		{
			bestScoreLine.transform.position = new Vector3 (bestScoreLine.transform.position.x, startHeight + GameCore.Player.BestScore, 0);
		}

		if (GameCore.IsTutorial)
		{
			TutorialController.Instance.Show ();
		}
		else
		{
			TutorialController.Instance.Hide ();
		}
	}

	private void Update ()
	{
		if (IsGameOver) { return; }

		// Only rises: falling back does not take points away.
		int climbed = (int)(bird.position.y - startHeight);
		if (climbed > GameCore.Player.Score)
		{
			GameCore.Player.Score = climbed;
		}
	}
}
