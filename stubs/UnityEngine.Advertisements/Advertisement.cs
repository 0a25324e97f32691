// Stand-in for Unity Ads (UnityEngine.Advertisements): supported, ready after Initialize; a shown
// video ends Finished, or Skipped while the viewer skips (the player's `ads skip`).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }
		public static void Initialize(string appId, bool testMode) { initialized = true; }
		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = Host.SkipAds ? ShowResult.Skipped : ShowResult.Finished;
			Host.Event("[ads] video " + result);
			if (options != null && options.resultCallback != null) Host.Later(0f, () => options.resultCallback(result));
		}
	}
}
