/*
 * The first time a "Player"-tagged collider enters, the coin hides its sprite and shows its
 * particle. Later contacts change nothing.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
    public GameObject particle;
    bool isAlreadyTouched;

    void OnTriggerEnter2D(Collider2D collidee)
    {
        if(collidee.tag == "Player")
        {
            if (!isAlreadyTouched)
            {
                GetComponent<SpriteRenderer>().enabled = false;
                particle.SetActive(true);
            }

            isAlreadyTouched = true;
        }
    }
}
