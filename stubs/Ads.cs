// Stand-in for the ad service: no ad is served here; each request prints one line. The two
// namespaces exist only so that MM_Manager's usings compile.
namespace GoogleMobileAds.Api { }
namespace UnityEngine.Advertisements { }

public class AdsManager
{
	public static AdsManager Instance = new AdsManager ();
	public void showBanner () { System.Console.WriteLine ("ad: banner"); }
	public void ShowInterstitail () { System.Console.WriteLine ("ad: interstitial"); }
	public void Levelquit () { System.Console.WriteLine ("ad: quit"); }
}
