/*
 * Instantiates obstacle prefabs by index from the spawner's collection and turns on their
 * particles and the bird's death particle. It then runs 1.6 s and checks what each effect leaves
 * behind and which sorting layers and orders were set. A second test slides the black borders in
 * and back.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	/// <summary>
	/// Relies on the prefab at each index holding the component asked for below: 0 a
	/// DiamondController, 3 a CoinController, 5 an ElecBallController; otherwise the chained calls
	/// meet null.
	/// </summary>
	static GameObject Obstacle(int index) =>
		Object.Instantiate(ObstacleSpawnController.Instance.obstaclePrefabCollection[index]).gameObject;

	[Fact]
	public void SpentParticlesAreRemovedOrDeactivatedAndSortingLayersAreSet()
	{
		Load(SceneNames.Gameplay);
		var death = BirdController.Instance.deathParticles[0].particle;
		death.SetActive(true);
		Assert.Equal("DeadthParticle", death.GetComponent<Renderer>().sortingLayerName);
		var trap = Obstacle(5).GetComponentInChildren<ElecBallController>().gameObject;
		var diamond = Obstacle(0).GetComponentInChildren<DiamondController>();
		diamond.particle.SetActive(true);
		var coin = Obstacle(3).GetComponentInChildren<CoinController>();
		coin.particle.SetActive(true);
		// 1.6 s outlasts the sparkle's 0.8 s. A destroyed object converts to false through the
		// stub's bool operator, so Assert.False(death) means destroyed, while activeSelf tells a
		// merely deactivated object apart.
		Host.Run(1.6f);

		Assert.False(death);
		Assert.True(diamond.particle);
		Assert.False(diamond.particle.activeSelf);
		// The sparkle removes its parent after 0.8 s.
		Assert.False(coin.particle);
		Assert.Equal("Effects", trap.GetComponent<LineRenderer>().sortingLayerName);
		Assert.Equal(5, BirdController.Instance.GetComponent<TrailRenderer>().sortingOrder);
	}

	[Fact]
	public void BlackBordersSlideInAndBack()
	{
		Load(SceneNames.Main);
		var borders = Host.Find("BlackBorders").GetComponent<BlackBorderTopBottomController>();
		// Each half gets 0.5 s, and the positions must match to three decimal places: ±900 when
		// shown, ±1100 when hidden.
		borders.Show();
		Host.Run(0.5f);
		Assert.Equal(900, borders.topBorder.localPosition.y, 3);
		Assert.Equal(-900, borders.bottomBorder.localPosition.y, 3);
		borders.Hide();
		Host.Run(0.5f);
		Assert.Equal(1100, borders.topBorder.localPosition.y, 3);
		Assert.Equal(-1100, borders.bottomBorder.localPosition.y, 3);
	}
}
