// Stand-in for Unity Ads 1.x (UnityEngine.Advertisements). No ad is ever ready unless the host sets Advertisement.ready;
// Show reports Advertisement.nextResult (Failed unless set) to the options' resultCallback at once.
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
		public static ShowResult nextResult = ShowResult.Failed;
		public static bool isSupported { get; set; }
		public static bool isShowing { get { return false; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }
		public static bool isReady() { return ready; }
		public static bool isReady(string zoneId) { return ready; }
		public static void Show(string zoneId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(nextResult);
		}
	}
}
