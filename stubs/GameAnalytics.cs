// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): no analytics service here. As the service does,
// it drops events sent before Initialize; each one after it is recorded by printing it.
using System;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	public static class GameAnalytics
	{
		static bool initialized;

		public static void Initialize()
		{
			initialized = true;
			Console.WriteLine("[GameAnalytics] initialized");
		}

		public static void NewDesignEvent(string eventName)
		{
			Record("design " + eventName);
		}

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
		{
			Record("progression " + progressionStatus + " " + progression01 + ":" + progression02 + " " + score);
		}

		static void Record(string analyticsEvent)
		{
			if (initialized)
			{
				Console.WriteLine("[GameAnalytics] " + analyticsEvent);
			}
		}
	}
}
