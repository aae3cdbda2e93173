// Stand-in for Unity Ads 1.x (UnityEngine.Advertisements). No ad is ever ready unless a test sets Advertisement.ready;
// Show reports Failed to the options' resultCallback at once: no video completes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
		public bool pause { get; set; }
	}

	public static class Advertisement
	{
		public static bool ready;
		public static bool isSupported { get { return false; } }
		public static bool isShowing { get { return false; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }

		public static bool isReady(string zoneId) { return ready; }
		public static void Show(string zoneId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
		}
	}
}
