/*
 * Shows a loading overlay with an animated bird, then loads the chosen scene asynchronously after
 * a fixed delay. LoadScene activates the holder, picks a bird and starts the coroutine, while
 * Update pulses the text alpha and re-triggers the flap. Awake overwrites the static instance, so
 * the last loader to wake wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
	public GameObject holder;
	private bool loadScene;
	[SerializeField]
	private SceneNames scene;
	[SerializeField]
	private Text loadingText;
	private int counter;
	public int maxCounter;
	public BirdController.Birds[] birds;
	private Animator birdAnimator;

	private static SceneLoader instance = null;

	public static SceneLoader Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		Application.runInBackground = true;
	}

	public void LoadScene(SceneNames scene, bool isSplashScreen = false)
	{
		this.scene = scene;
		holder.SetActive (true);
		loadScene = true;
		loadingText.text = "Loading...";
		if (!isSplashScreen)
			ShowBird ();
		else 
		{
			ShowBird (Character.KnightBird);
		}
		StartCoroutine (LoadNewScene ());
	}

	void Update()
	{
		if (loadScene == true) 
		{
			// PingPong on Time.time cycles alpha 0 to 1 and back every two seconds.
			loadingText.color = new Color (loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong (Time.time, 1));
		}

		UpdateBird();
	}

	IEnumerator LoadNewScene()
	{
		// The overlay stays up for at least three seconds before loading begins.
		yield return new WaitForSeconds(3f);

		// The enum member's name is the scene name, so both must match.
		AsyncOperation async = Application.LoadLevelAsync(scene.ToString());

		while (!async.isDone)
		{
			yield return null;
		}
	}

	void ShowBird()
	{
		foreach (BirdController.Birds bird in birds) 
		{
			// When several entries match, each is shown but only the last one's Animator is kept.
			if (bird.character == GameCore.Shop.EquippedCharacter) 
			{
				bird.birdObject.SetActive (true);
				birdAnimator = bird.birdObject.GetComponent<Animator> ();
			}
		}
	}

	void ShowBird(Character character)
	{
		foreach (BirdController.Birds bird in birds) 
		{
			if (bird.character == character) 
			{
				bird.birdObject.SetActive (true);
				birdAnimator = bird.birdObject.GetComponent<Animator> ();
			}
		}
	}

	public void UpdateBird()
	{
		if (this.birdAnimator == null)
		{
			return;
		}
		// With maxCounter 5, the triggers fire and the counter then falls from 5 to 0, so the bird
		// flaps every sixth frame.
		if (counter <= 0) 
		{
			birdAnimator.SetTrigger ("reflap");
			birdAnimator.SetTrigger ("flap");
			counter = maxCounter;
		}
		else
		{
			counter--;
		}
	}
}
