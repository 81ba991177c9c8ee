using UnityEngine;

/// <summary>
/// On the bird. The left and right halves of the screen call JumpLeft and JumpRight: each tap
/// sends the bird up and to that side.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class JumpController : MonoBehaviour
{
	private static JumpController instance = null;
	public static JumpController Instance { get { return instance; } }

	public float jumpSpeed;
	public float sideSpeed;
	public float deadJumpSpeed;

	private void Awake ()
	{
		instance = this;
	}

	public void JumpLeft ()
	{
		Jump (-1);
	}

	public void JumpRight ()
	{
		Jump (1);
	}

	private void Jump (float side)
	{
		if (GameplayController.IsGameOver) { return; }

		// The first tap ends the tutorial.
		if (GameCore.IsTutorial)
		{
			GameCore.IsTutorial = false;
			TutorialController.Instance.Hide ();
		}

		Rigidbody2D body = GetComponent<Rigidbody2D> ();
		body.isKinematic = false;
		body.velocity = new Vector2 (side * sideSpeed, jumpSpeed);
	}

	/// <summary>
	/// One hop straight up for the dead bird before it falls.
	/// </summary>
	public void JumpDead ()
	{
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, deadJumpSpeed);
	}
}
