/*
 * Tracks whether the player bird is alive and runs its death sequence. The static IsDead setter
 * calls the registered instance, so Awake must have run before anything sets IsDead to true.
 * Update ends the run when the bird drops below the camera's bottom edge. OnTriggerEnter2D ends it
 * on "Spike" contact, and it also collects diamonds and reports the best-score line. The death
 * sequence sets the game-over flag and hides the bird. It shows the equipped character's death
 * particle, lets the body fall, shakes the camera and opens the game-over screen. Reset undoes the
 * bird's part of this.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently awakened BirdController is the one the IsDead setter acts
    /// on.
    /// </summary>
    private static BirdController instance = null;
    public static BirdController Instance => instance;

    public Deathparticle[] deathParticles;
    public Birds[] birds;

    /// <summary>
    /// Static, so the flag can be read and written through IsDead without an instance.
    /// </summary>
    private static bool isDead;

    [System.Serializable]
    public class Deathparticle
    {
        public Character character;
        public GameObject particle;
    }

    [System.Serializable]
    public class Birds
    {
        public Character character;
        public GameObject birdObject;
    }

    public static bool IsDead
    {
        get => isDead;
        // Writing false only stores the value. Every write of true runs SetPlayerDead again, so
        // callers check GameplayController.IsGameOver first.
        set
        {
            isDead = value;
            if (isDead)
            {
                BirdController.Instance.SetPlayerDead();
            }
        }
    }

    public GameObject bird;

    private void Awake()
    {
        instance = this;
    }

    void Start() {
        Reset();
    }

    private void SetPlayerDead()
    {
        // Create effects
        WhiteFlashController.Instance.CreateFlashEffect();

        // Set before the rest, so later Update and OnTriggerEnter2D calls return at their first
        // line and cannot trigger death again.
        GameplayController.IsGameOver = true;
        ShowDeathParticle();
        HideAllBirds();
        // With the body no longer kinematic, gravity pulls the bird down. With its collider off,
        // it stops receiving trigger contacts while it falls.
        bird.GetComponent<Rigidbody2D>().isKinematic = false;
        bird.GetComponent<BoxCollider2D>().enabled = false;
        CameraController.Instance.ShakeCamera();
        JumpController.Instance.JumpDead();
        GameOverController.Instance.Show();

        MAController.PlaySFX(SFXList.birddead);
    }

    void Update()
    {
        if (GameplayController.IsGameOver) { return; }

        // Detect falling off the screen
        if(transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
        {
            // The limit is the bottom edge of the camera's view: camera y minus half the view's
            // height in world units.
            IsDead = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (GameplayController.IsGameOver) { return; }

        if (other.tag == "Spike")
        {
            BirdController.IsDead = true;
        }

        if(other.tag == "Diamond" && other != null)
        {
            other.GetComponent<DiamondController>().Collect();
        }

        if (other.tag == "BestScoreLine" && other != null)
        {
            other.GetComponent<BestScoreController>().TouchBestScore();
        }
    }

    public void Reset()
    {
		// This write stores false and triggers nothing.
		IsDead = false;
        ShowBird();
        // A kinematic body ignores gravity, so the bird holds its place after a reset until
        // SetPlayerDead makes it dynamic again.
        bird.GetComponent<Rigidbody2D>().isKinematic = true;
        bird.GetComponent<Rigidbody2D>().mass = 1;
        bird.GetComponent<Rigidbody2D>().gravityScale = 1;
    }

    public void ShowBird()
    {
        foreach(var b in birds)
        {
            // Every entry whose character equals the equipped one is activated. Entries for other
            // characters are left as they are.
            if(b.character == GameCore.Shop.EquippedCharacter)
            {
                b.birdObject.SetActive(true);
            }
        }
    }

    public void HideAllBirds()
    {
        foreach(var b in birds)
        {
            b.birdObject.SetActive(false);
        }
    }

    public void ShowDeathParticle()
    {
        foreach (var p in deathParticles)
        {
            // Same matching as ShowBird: only particles for the equipped character are switched
            // on.
            if (p.character == GameCore.Shop.EquippedCharacter)
            {
                p.particle.SetActive(true);
            }
        }
    }

    public void HideAllDeathParticles()
    {
        foreach (var p in deathParticles)
        {
            p.particle.SetActive(false);
        }
    }

}
