/*
 * Checks that the Facebook share posts a description holding the saved best score.
 */
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
	[Fact]
	public void SharingTheFeedCarriesTheBestScore()
	{
		PlayerPrefs.SetInt("BestScore", 42);
		Load(SceneNames.Main);

		Click("FacebookController", "FacebookController.InitializeFB");
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new[] { "My best score is 42 try and beat that!" }, FB.SharedDescriptions);
	}
}
