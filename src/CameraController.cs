/*
 * Sets up the scene camera's extras. On start it turns on a rain object about one time in three,
 * with the rain's audio enabled only when SFX is on. Other scripts reach ShakeCamera through the
 * static instance during the death sequence. In the editor it outlines the main camera's visible
 * area in red. LimitCameraPositioning shifts this transform so the visible area stays inside
 * scrollBounds.
 */
using UnityEngine;
using DG.Tweening;

public class CameraController : MonoBehaviour {
    private static CameraController instance = null;
    public static CameraController Instance => instance;

    public Rect scrollBounds;
    public float duration;
    public float strength;
    public int vibrato;

    public GameObject rain;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // The int overload excludes the upper bound, so r is 0, 1 or 2 and rain appears when r is
        // 0.
        int r = Random.RandomRange(0, 3); // 1 in 3 chance

        if (r == 0)
        {
            rain.SetActive(true);

            // The SFX setting is read once here, so changing it later does not affect the rain
            // sound.
            if (GameCore.GameSettings.SFX)
            {
                rain.GetComponent<AudioSource>().enabled = true;
            }
            else
            {
                rain.GetComponent<AudioSource>().enabled = false;
            }
        }

	}

    private void OnDrawGizmos()
    {
        Camera cam = Camera.main;
        // Converting the screen's pixel corners gives the world coordinates of the view's
        // bottom-left and top-right corners.
        Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0));
        Vector3 topRight = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight));
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y), new Vector3(topRight.x, bottomLeft.y));
        Gizmos.DrawLine(new Vector3(bottomLeft.x, bottomLeft.y), new Vector3(bottomLeft.x, topRight.y));
        Gizmos.DrawLine(new Vector3(bottomLeft.x, topRight.y), new Vector3(topRight.x, topRight.y));
        Gizmos.DrawLine(new Vector3(topRight.x, bottomLeft.y), new Vector3(topRight.x, topRight.y));
    }

    private void LimitCameraPositioning()
    {
        Camera cam = Camera.main;
        Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0));
        Vector3 topRight = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight));
        // If the view sticks out past xMin, it is pushed right by the overhang. For example, with
        // xMin at -3 and the left edge at -3.5, it moves +0.5. Because of the else, a view wider
        // than the bounds only has its left edge corrected.
        if (bottomLeft.x < scrollBounds.xMin)
        {
            transform.position += new Vector3(scrollBounds.xMin - bottomLeft.x, 0);
        }
        else if (topRight.x > scrollBounds.xMax)
        {
            transform.position -= new Vector3(topRight.x - scrollBounds.xMax, 0);
        }
        if (bottomLeft.y < scrollBounds.yMin)
        {
            transform.position += new Vector3(0, scrollBounds.yMin - bottomLeft.y);
        }
        else if (topRight.y > scrollBounds.yMax)
        {
            transform.position -= new Vector3(0, topRight.y - scrollBounds.yMax);
        }
    }

    public void ShakeCamera()
    {
        // Starts a DOTween shake of the main camera's position using the inspector values for
        // duration, strength and vibrato.
        Camera.main.DOShakePosition(duration, strength, vibrato);
    }
}
