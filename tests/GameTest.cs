using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh host, an empty PlayerPrefs file and the example's scene builders for each test.</summary>
public abstract class GameTest : IDisposable
{
	static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");

	protected GameTest()
	{
		PlayerPrefs.Path = PrefsPath;
		File.Delete(PrefsPath);
		StartApp();
		Scenes.Register();
	}

	/// <summary>A new app: nothing left but the PlayerPrefs file, the game's statics at their start values.</summary>
	static void StartApp()
	{
		Host.Reset();
		ChangeBirdStaticClass.isChangeBird = false;
		AdsShowStaticClass.adShowCounter = 2;
	}

	/// <summary>Builds the scene as the host does and runs its first frame.</summary>
	protected static void Load(SceneNames scene)
	{
		Host.LoadScene(scene.ToString());
		Host.Step();
	}

	/// <summary>The app quits and starts again: only the PlayerPrefs file is left.</summary>
	protected static void Restart(SceneNames scene)
	{
		StartApp();
		Load(scene);
	}

	protected static T Find<T>(string name) => Host.Find(name).GetComponent<T>();

	protected static bool Active(string name) => Host.Find(name).activeInHierarchy;

	/// <summary>Drops the bird far below the camera: it dies in the next frame.</summary>
	protected static void FallToDeath()
	{
		Host.Find("Bird").transform.position = new Vector3(0, -3000, 0);
		Host.Step();
	}

	protected static void Click(string name, string method, string arg = null)
	{
		Host.Click(name, method, arg);
		Host.Step();
	}

	public virtual void Dispose()
	{
		Host.Reset();
		File.Delete(PrefsPath);
	}
}
