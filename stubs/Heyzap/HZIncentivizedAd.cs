// Stand-in for the Heyzap ads SDK: an incentivized ad is never available.
namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public static bool IsAvailable() => false;
		public static void Show() => UnityEngine.Debug.Log("Heyzap stand-in: no ad shown");
	}
}
