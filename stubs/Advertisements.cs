// Stand-in for Unity Ads. An ad service is not rebuilt here: an ad is "shown" by printing that it was,
// and reported finished at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get { return true; } }
		public static bool isShowing { get { return false; } }

		public static void Initialize(string gameId, bool testMode) {}

		public static bool isReady()
		{
			return true;
		}

		public static void Show(string zone, ShowOptions options)
		{
			Engine.Print("Unity Ads: an ad was shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
