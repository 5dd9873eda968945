// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad is ever shown, and the caller's
// callback is told so.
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
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ads stand-in: no ad shown for placement " + (placementId ?? "default"));
			options?.resultCallback?.Invoke(ShowResult.Failed);
		}
	}
}
