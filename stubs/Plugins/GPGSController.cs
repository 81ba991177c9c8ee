// Stand-in for the Google Play Games services controller (a leaderboard and sign-in service that
// is not rebuilt): records each posted score.
using System.Collections.Generic;

public class GPGSController
{
	public static readonly GPGSController Instance = new GPGSController();
	public readonly List<int> PostedScores = new List<int>();

	public void PostScore(int score) => PostedScores.Add(score);
}
