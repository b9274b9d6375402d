// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network here. It prints what it
// would show, and a shown ad is watched to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = true;
			Console.WriteLine("[Unity Ads] initialized for " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("[Unity Ads] shows " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
