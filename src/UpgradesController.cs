using UnityEngine;

/// <summary>
/// Holds the free diamonds button, which stays hidden once its rewarded video was watched.
/// </summary>
public class UpgradesController : MonoBehaviour
{
	private static UpgradesController instance = null;
	public static UpgradesController Instance { get { return instance; } }

	public GameObject freeDiamondsButton;

	private void Awake ()
	{
		instance = this;
	}

	private void Start ()
	{
		if (AdsController.Instance.IsRewardedVideoAdGot)
		{
			freeDiamondsButton.SetActive (false);
		}
	}
}
