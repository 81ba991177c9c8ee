/*
 * Plays the gameplay scene through the host by calling the bird's jump methods, running the clock
 * in fixed amounts and reading positions, texts, PlayerPrefs and the records kept by the stub
 * audio, ads and analytics. Bird, Camera and Obstacles look objects up by name on every use, so
 * they follow reloaded objects and the current children of Obstacles. Climb alternates right and
 * left taps 0.3 s apart, and the tests place pickups and spikes relative to that path. The tests
 * cover climbing and scoring, the fall to death, the spawner's order, diamond and best-score
 * pickups, trap timings and the death and game-over sequences.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
	static Transform Bird => Host.Find("Bird").transform;
	static Transform Camera => Host.Find("Main Camera").transform;
	static Transform[] Obstacles => Host.Find("Obstacles").transform.Cast<Transform>().ToArray();
	/// <summary>
	/// Counts matching names in the stub's Played list, so a sound played twice counts 2.
	/// </summary>
	static int Count(string sound) => MasterAudio.Played.Count(s => s == sound);

	/// <summary>Taps right and left in turn, 0.3 s apart, keeping the bird in the middle of the shaft.</summary>
	static void Climb(int taps)
	{
		for (int i = 0; i < taps; i++)
		{
			// An even i taps right and an odd i taps left, so three taps go right, left, right.
			Click("Bird", i % 2 == 0 ? "JumpController.JumpRight" : "JumpController.JumpLeft");
			Host.Run(0.3f);
		}
	}

	[Fact]
	public void TappingClimbsWhileTheCameraScoreAndObstaclesFollow()
	{
		Load(SceneNames.Gameplay);
		Assert.True(Active("TutorialPanel"));
		// At the start there is exactly one obstacle, at y 14.
		Assert.Equal(new[] { 14f }, Obstacles.Select(o => o.position.y));

		Click("Bird", "JumpController.JumpRight");
		Assert.False(Active("TutorialPanel"));
		Host.Run(0.3f);
		Assert.True(Bird.position.x > 0.3f && Bird.position.y > 1);
		Click("Bird", "JumpController.JumpLeft");
		Host.Run(0.3f);
		Assert.True(Bird.position.x < 0.4f);

		Climb(10);
		Assert.True(Camera.position.y > 10);
		// The score must equal the bird's height cut to an int; for example, a height of 11.7
		// gives 11.
		Assert.Equal((int)Bird.position.y, GameCore.Player.Score);
		Assert.Equal(GameCore.Player.Score.ToString(), Find<Text>("ScoreText").text);
		// Passing the first obstacle's detector (at 14) put the next one 8 above the bird.
		Assert.Equal(2, Obstacles.Length);
		// Subtracting 8 should land near the height where the detector at 14 was passed; the range
		// allows half a unit either way.
		Assert.InRange(Obstacles[1].position.y - 8, 13.5f, 14.5f);

		Climb(4);
		Assert.True(Bird.position.y > 19);
		Assert.DoesNotContain(Obstacles, o => o.position.y == 14);
	}

	[Fact]
	public void TheCameraAndTheScoreOnlyRiseTheBirdDiesOutOfViewAndTheBestIsSavedOnlyIfHigher()
	{
		PlayerPrefs.SetInt("BestScore", 50);
		Load(SceneNames.Gameplay);
		Climb(8);
		// Score and camera height are read after a second without taps and must be unchanged after
		// the fall, which shows that neither ever drops.
		Host.Run(1);
		int score = GameCore.Player.Score;
		float cameraHeight = Camera.position.y;
		// The bird falls out of the camera's view (5 units below it) and dies there.
		Host.Run(2);
		Assert.True(Bird.position.y < cameraHeight - 5);
		Assert.True(GameplayController.IsGameOver);
		Assert.Equal(score, GameCore.Player.Score);
		Assert.Equal(cameraHeight, Camera.position.y);

		Host.Run(3);
		// The 50 saved before Load beats this run's score, so it stays the best, and NewRecord
		// stays hidden.
		Assert.Equal(50, GameCore.Player.BestScore);
		Assert.Equal("50", Find<Text>("GameOverBest").text);
		Assert.False(Active("NewRecord"));
	}

	[Fact]
	public void TheSpawnerStartsEasyAndNeverRepeatsEitherOfTheLastTwo()
	{
		Load(SceneNames.Gameplay);
		// Forty spawns are requested and one Step runs before the names are read. The digit right
		// after "Obstacle" in each name is taken as the prefab index.
		for (int i = 0; i < 40; i++) ObstacleSpawnController.Instance.StartCreateRandomObstacle();
		Host.Step();
		var picks = Obstacles.Select(o => int.Parse(o.name.Substring("Obstacle".Length, 1))).ToArray();
		// The first three picks must come from 0 to 4. Each later pick must differ from both the
		// one before and the one two back: 2,4,1,2 passes, but 2,4,2 fails.
		Assert.All(picks.Take(3), p => Assert.InRange(p, 0, 4));
		var later = picks.Skip(3).ToArray();
		for (int i = 1; i < later.Length; i++)
		{
			Assert.NotEqual(later[i - 1], later[i]);
			if (i > 1) Assert.NotEqual(later[i - 2], later[i]);
		}
	}

	[Fact]
	public void ADiamondPaysOneCoinOnceAndTheBestLineSoundsOnce()
	{
		PlayerPrefs.SetInt("BestScore", 2);
		Load(SceneNames.Gameplay);
		var diamond = Obstacles[0].GetComponentInChildren<DiamondController>();
		// Moving the diamond to y 1 puts it in the path of the two taps, and a best score of 2
		// puts the best line inside the same climb.
		diamond.transform.position = new Vector3(0, 1, 0);
		var coinText = Find<Text>("CoinCountText");

		Climb(2);
		Assert.Equal(1, GameCore.Player.Coin);
		Assert.Equal("1", coinText.text);
		Assert.True(coinText.color.a >= 1);
		Assert.True(diamond.particle.activeSelf);
		Assert.Equal(1, Count("PickItem_02"));
		Assert.Equal(1, Count("newHighScore"));
		Assert.True(Host.Find("BestScoreLine").GetComponent<BestScoreController>().particle.activeSelf);

		// Falling back through both and climbing again changes nothing.
		Host.Run(1.5f);
		Climb(3);
		Assert.Equal(1, GameCore.Player.Coin);
		Assert.Equal(1, Count("PickItem_02"));
		Assert.Equal(1, Count("newHighScore"));
		Host.Run(2);
		// The coin text fades over the next 2 s, its alpha dropping from at least 1 to below 0.5.
		Assert.True(coinText.color.a < 0.5f);
	}

	[Fact]
	public void TrapsSwitchOnTheirTimingsAndMoversMove()
	{
		Load(SceneNames.Gameplay);
		var trap = Object.Instantiate(ObstacleSpawnController.Instance.obstaclePrefabCollection[5]).GetComponentInChildren<ElecBallController>();
		var lightning = trap.GetComponent<Assets.Scripts.Lightning.LightningController>();
		var patrol = Object.Instantiate(ObstacleSpawnController.Instance.obstaclePrefabCollection[1]).GetComponentInChildren<Patrol>().transform;
		var cloud = Host.Find("Cloud").transform;
		// On means the trap collider and the lightning are active, each ball shows its particle
		// instead of its ball, and the path highlight is off; Off is the reverse of every part.
		bool On() => trap.trapCollider.activeSelf && lightning.enabled && trap.elecBallCollection.All(b => b.elecBallParticle.activeSelf && !b.elecball.activeSelf) && !trap.highlightElectricPath.activeSelf;
		bool Off() => !trap.trapCollider.activeSelf && !lightning.enabled && trap.elecBallCollection.All(b => !b.elecBallParticle.activeSelf && b.elecball.activeSelf) && trap.highlightElectricPath.activeSelf;

		// Waits 0.5 s, then 1 s (turnOnSeconds) before each on, and 1.5 s (turnOffSeconds) before each off.
		Host.Run(1.4f);
		Assert.True(Off());
		// The first switch-on falls at 0.5 + 1 = 1.5 s, between the checks at 1.4 s and 1.6 s.
		Host.Run(0.2f);
		Assert.True(On());
		Assert.True(patrol.localPosition.x > 1.4f);
		// The cloud's x must be 0.4 at 1.6 s, checked to one decimal place.
		Assert.Equal(0.4f, cloud.localPosition.x, 1);
		// The switch-off falls at 1.5 + 1.5 = 3.0 s, between the checks at 2.9 s and 3.1 s.
		Host.Run(1.3f);
		Assert.True(On());
		Host.Run(0.2f);
		Assert.True(Off());
		Assert.True(patrol.localPosition.x < 0);
	}

	[Fact]
	public void TouchingASpikeRunsTheDeathSequenceOnce()
	{
		Load(SceneNames.Gameplay);
		// The first child tagged Spike is moved to y 0.5, into the path of the first tap.
		var spike = Obstacles[0].Cast<Transform>().First(t => t.tag == "Spike");
		spike.position = new Vector3(0, 0.5f, 0);
		Climb(1);

		Assert.True(GameplayController.IsGameOver);
		Assert.True(BirdController.Instance.deathParticles.Single(p => p.character == Character.RedBird).particle.activeSelf);
		Assert.All(BirdController.Instance.birds, b => Assert.False(b.birdObject.activeSelf));
		Assert.False(Bird.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(Bird.GetComponent<BoxCollider2D>().enabled);
		Assert.NotEqual(0, Camera.position.x);
		Assert.True(Active("GameOverPanel"));
		Assert.Equal(1, Count("birddead"));

		// A second fall and a further second must leave birddead at a count of 1, so the death
		// sequence runs only once.
		FallToDeath();
		Host.Run(1);
		Assert.Equal(1, Count("birddead"));
	}

	[Fact]
	public void GameOverShowsTheScoresTheRecordAndClearsTheShaft()
	{
		// The counter is static and so carries over between tests. It is reset here so that this
		// run's effect, bringing it to 2 or 3, can be checked.
		AdsShowStaticClass.adShowCounter = 0;
		Load(SceneNames.Gameplay);
		Climb(6);
		// Setting Score to 7 just before dying fixes the number shown. A one-digit score shows
		// padded, as "07", and with no earlier best it also becomes the best.
		GameCore.Player.Score = 7;
		FallToDeath();
		Assert.Equal("07", Find<Text>("GameOverScore").text);
		Assert.Equal("07", Find<Text>("GameOverBest").text);
		Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
		Assert.Contains(Find<Text>("Speech").text, new[] { "\"New record!\"", "\"Higher than ever!\"" });

		Host.Run(3);
		Assert.Empty(Obstacles);
		Assert.False(Active("ScoreHUDPanel"));
		Assert.Equal(1, Count("gameover"));
		Assert.True(Active("NewRecord"));
		Assert.True(Active("NewRecordParticle"));
		Assert.Contains("flap", Host.Find("GameOverBird").GetComponentInChildren<Animator>().triggers);
		Assert.Equal(1, Advertisement.Shown);
		Assert.InRange(AdsShowStaticClass.adShowCounter, 2, 3);
		// The last analytics event must be a Complete progression named GameOver with the score 7.
		Assert.Equal((GAProgressionStatus.Complete, "GameOver", 7), GameAnalytics.ProgressionEvents.Last());
	}
}
