using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A white screen-wide image: a flash that fades, or a fade to white and back around an action.
/// </summary>
public class WhiteFlashController : MonoBehaviour
{
	private static WhiteFlashController instance = null;
	public static WhiteFlashController Instance { get { return instance; } }

	public Image flashImage;
	public float fadeSeconds;

	private void Awake ()
	{
		instance = this;
	}

	public void CreateFlashEffect ()
	{
		StartCoroutine (Fade (1f, 0f, null));
	}

	public void ShowHalfFlash (System.Action action)
	{
		StartCoroutine (Fade (0f, 1f, () => {
			action ();
			StartCoroutine (Fade (1f, 0f, null));
		}));
	}

	private IEnumerator Fade (float from, float to, System.Action onFaded)
	{
		flashImage.gameObject.SetActive (true);
		for (float t = 0; t < fadeSeconds; t += Time.deltaTime)
		{
			SetAlpha (Mathf.Lerp (from, to, t / fadeSeconds));
			yield return null;
		}
		SetAlpha (to);
		// Hidden once clear, so it does not cover the screen.
		flashImage.gameObject.SetActive (to > 0);
		if (onFaded != null)
		{
			onFaded ();
		}
	}

	private void SetAlpha (float alpha)
	{
		flashImage.color = new Color (flashImage.color.r, flashImage.color.g, flashImage.color.b, alpha);
	}
}
