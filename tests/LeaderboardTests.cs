/*
 * Runs the main scene's leaderboard panel against a Dreamlo-style server started locally for each
 * test, then checks the rows the panel builds in its grid. Each test seeds entries through the
 * private-code add path, loads the scene, steps the host so downloads and tweens can finish, and
 * compares rows as place|name|score strings. Sign-in uploads the saved best score, which lets the
 * tests check both the server's stored line and the refreshed list.
 */
using System.Linq;
using Dreamlo;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
	/// <summary>
	/// Started in the field initializer so it is already running when the constructor points the
	/// game at it; xUnit builds a new instance, and so a new server, for every test.
	/// </summary>
	readonly DreamloServer server = new DreamloServer(Scenes.PrivateCode, Scenes.PublicCode).Start();

	public LeaderboardTests()
	{
		// Set before any test loads the scene, so the board only talks to this server.
		Scenes.LeaderboardUrl = server.BaseUrl;
		// 42 is the score that sign-in uploads and that the assertions below expect.
		PlayerPrefs.SetInt("BestScore", 42);
	}

	public override void Dispose()
	{
		base.Dispose();
		server.Dispose();
	}

	static LeaderboardController Board => Find<LeaderboardController>("Leaderboard");

	/// <summary>
	/// Rows come from the grid's children in transform order, so the arrays compare in display
	/// order.
	/// </summary>
	static LeaderboardItem[] Rows() =>
		Board.grid.transform.Cast<Transform>().Select(row => row.GetComponent<LeaderboardItem>()).ToArray();

	static string Row(LeaderboardItem row) =>
		$"{row.placeLabel.text}|{row.nameLabel.text}|{row.bestScoreLabel.text}";

	/// <summary>
	/// Item2 of the public pipe query is the raw stored list, one line per entry.
	/// </summary>
	string Pipe() => server.Answer($"/lb/{Scenes.PublicCode}/pipe/").Item2;

	[Fact]
	public void ShowListsTheBoardAndSigningInUploadsTheBestScore()
	{
		// The segments after the private code give id, score, 0 and a name with + for spaces,
		// matching the stored line checked below.
		server.Answer($"/lb/{Scenes.PrivateCode}/add/555/20/0/Ana+Cruz");
		Load(SceneNames.Main);

		Board.Show();
		// A single step shows the loading indicator before the download ends; half a second later
		// it is gone.
		Host.Step();
		Assert.True(Active("LeaderboardLoading"));
		Host.Run(0.5f);
		Assert.False(Active("LeaderboardLoading"));
		Assert.True(Active("LoginButton"));
		Assert.True(Active("LeaderboardBlocker"));
		Assert.Equal(new[] { "1|Ana Cruz|20" }, Rows().Select(Row));

		// Sign-in uploads 42, which outranks the seeded 20 and puts the player first after the
		// reload.
		Board.LoginFB();
		Host.Run(0.5f);
		Assert.False(Active("LoginButton"));
		Assert.StartsWith($"{FB.UserId}|42|0|Juan+Dela+Cruz|", Pipe());
		Assert.Equal(new[] { "1|Juan Dela Cruz|42", "2|Ana Cruz|20" }, Rows().Select(Row));

		// The friends' board comes from Facebook, where the same sign-in posted the score.
		Board.GetScore();
		Host.Run(0.5f);
		Assert.Equal(new[] { "1|Juan Dela Cruz|42" }, Rows().Select(Row));

		Board.LogOutFB();
		// The login button returns at once, with no host step needed.
		Assert.True(Active("LoginButton"));
		Board.Hide();
		Host.Run(0.5f);
		Assert.False(Active("LeaderboardPanel"));
		Assert.False(Active("LeaderboardBlocker"));
	}

	[Fact]
	public void TheListMarksCheatersAndThePlayersOwnRow()
	{
		server.Answer($"/lb/{Scenes.PrivateCode}/add/777/9999/0/Big+Cheater");
		server.Answer($"/lb/{Scenes.PrivateCode}/add/555/9998/0/Ana+Cruz");
		Load(SceneNames.Main);
		// Signing in before Show adds the player's own row (42, third) and gives it the yellow
		// background.
		FB.Init(null);
		FB.LogInWithReadPermissions(null, null);

		Board.Show();
		Host.Run(0.5f);
		var rows = Rows();
		Assert.Equal(new[] { "1|Big Cheater|9999", "2|Ana Cruz|9998", "3|Juan Dela Cruz|42" }, rows.Select(Row));
		// Only the 9999 row carries the cheater icon; the 9998 row does not.
		Assert.Equal(new[] { true, false, false }, rows.Select(r => r.cheaterIcon.activeSelf));
		Assert.Equal(new[] { "white_button", "white_button", "yellow_button" }, rows.Select(r => r.background.spriteName));
		var profile = Board.profileController;
		Assert.Equal("3|Juan Dela Cruz|42", $"{profile.placeLabel.text}|{profile.nameLabel.text}|{profile.bestScoreLabel.text}");
		Assert.NotNull(profile.profileImage.sprite2D);
		Assert.All(rows, r => Assert.NotNull(r.profileImage.sprite2D));
	}

	[Fact]
	public void AServiceThatIsDownLeavesTheListEmpty()
	{
		// With the server gone, the upload fails and is logged, yet the loading indicator still
		// clears.
		server.Dispose();
		Load(SceneNames.Main);

		Board.Show();
		Host.Run(0.5f);
		Assert.Empty(Rows());
		Assert.False(Active("LeaderboardLoading"));
		Assert.Contains(Host.Log, line => line.StartsWith("Error uploading: "));

		// The friends' scores fail with an error body: nothing is listed and the loading ends.
		FB.NextError = "Error validating access token";
		Board.GetScore();
		Host.Run(0.5f);
		Assert.Empty(Rows());
		Assert.False(Active("LeaderboardLoading"));
	}
}
