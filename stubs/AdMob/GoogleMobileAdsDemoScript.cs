// Stand-in for the AdMob script on the object named "Admob" (Google Mobile Ads): no ad is shown;
// each call only logs so.
using UnityEngine;

namespace GoogleMobileAds.Api { class Namespace { } }

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public void show_rewarded_Video_Admob_Unity() => Debug.Log("AdMob stand-in: no rewarded video shown");
	public void ShowInterstitial() => Debug.Log("AdMob stand-in: no interstitial shown");
	public void show_custom_Video() => Debug.Log("AdMob stand-in: no video shown");
}
