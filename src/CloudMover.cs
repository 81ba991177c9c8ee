/*
 * Scrolls the object left in local space at speed / 28 units per second. When it reaches x ≤ -4,
 * it jumps to x = 4 at the same height. For example, a speed of 28 crosses the 8-unit span in 8 s.
 */
using UnityEngine;

public class CloudMover : MonoBehaviour {
    public float speed;

    private void TeleportToRight()
    {
        transform.localPosition = new Vector2(4f, transform.localPosition.y);
    }

    private void Update()
    {
        // Move the cloud from right to left over time
        float newPos = transform.localPosition.x - ((speed / 28) * Time.deltaTime);
        transform.localPosition = new Vector3(newPos, transform.localPosition.y, transform.localPosition.z);


        if (transform.localPosition.x <= -4)
        {
            TeleportToRight();
        }
    }
}
