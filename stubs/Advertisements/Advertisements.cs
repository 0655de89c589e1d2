// Stand-in for UnityEngine.Advertisements, the ad service. No ad is ready unless a test's own call
// to Advertisement.ReadyForTest readies one, with the result that Show then hands on.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static ShowResult? ready;

		/// <summary>Only a test calls this: one ad is ready, and showing it ends with result.</summary>
		public static void ReadyForTest(ShowResult result) { ready = result; }

		public static bool IsReady() { return ready.HasValue; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ready.HasValue ? ready.Value : ShowResult.Failed;
			ready = null;
			Console.WriteLine("ad: " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
