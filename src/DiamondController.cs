/*
 * Collects a diamond at most once, guarded by isCollected. It moves the particle renderers to the
 * "Effects" sorting layer and hides two children by name. It then shows both particles, adds one
 * to the player's coin count, hides the sprite and plays a pickup sound.
 */
using UnityEngine;

public class DiamondController : MonoBehaviour {
    public GameObject particle;
    public GameObject particle2;

    public bool isCollected;

    public void Collect()
    {
        if(isCollected == true) { return; }

		particle.GetComponent<Renderer>().sortingLayerName = "Effects";
        particle2.GetComponent<Renderer>().sortingLayerName = "Effects";

		// Iterating a Transform visits only its direct children, so deeper descendants keep their
		// sorting layer.
		foreach (Transform child in particle2.transform)
		{
			child.GetComponent<Renderer>().sortingLayerName = "Effects";
		}

		foreach (Transform child in transform)
        {
            if(child.name == "New Sprite" || child.name == "New Sprite (1)")
            {
                child.gameObject.SetActive(false);
            }
        }

		particle.SetActive(true);
        particle2.SetActive(true);
        GameCore.Player.Coin++;
        isCollected = true;
        GetComponent<SpriteRenderer>().enabled = false;

        MAController.PlaySFX(SFXList.PickItem_02);
    }
}
