// Stand-in for the Chartboost ad SDK (an ad service that is not rebuilt): records each request to
// show more apps.
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		/// <summary>The locations that more apps was asked for.</summary>
		public static readonly List<CBLocation> MoreAppsShown = new List<CBLocation>();
		public static void showMoreApps(CBLocation location) => MoreAppsShown.Add(location);
	}
}
