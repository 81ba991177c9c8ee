// Stand-in for the GameAnalytics SDK (an analytics service that can't be had here): records each
// progression event.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static readonly List<(GAProgressionStatus status, string progression, int score)> ProgressionEvents =
			new List<(GAProgressionStatus, string, int)>();

		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score) =>
			ProgressionEvents.Add((status, progression01, score));
	}
}
