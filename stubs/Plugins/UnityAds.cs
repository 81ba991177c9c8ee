// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: every
// placement is ready, a shown ad is counted, and a video's result is Finished unless a test sets
// another.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static ShowResult NextResult = ShowResult.Finished;
		/// <summary>How many ads were shown.</summary>
		public static int Shown;

		static Advertisement()
		{
			Host.OnReset += () => { NextResult = ShowResult.Finished; Shown = 0; };
		}

		public static bool IsReady(string placementId = null) => true;

		public static void Show() => Show(null, null);

		public static void Show(string placementId, ShowOptions options)
		{
			Shown++;
			options?.resultCallback?.Invoke(NextResult);
		}
	}
}
