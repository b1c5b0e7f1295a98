// Stand-in for the AdMob ad plugin. No ad service is reachable here: Init keeps the unit ids and
// every interstitial request fails through OnFailedToReceiveAdInterstitial.
public class AdmobAd
{
	static AdmobAd instance;

	public string BannerAdUnitId { get; private set; }
	public string InterstitialAdUnitId { get; private set; }

	public static AdmobAd Instance()
	{
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void Init(string bannerAdUnitId, string interstitialAdUnitId)
	{
		BannerAdUnitId = bannerAdUnitId;
		InterstitialAdUnitId = interstitialAdUnitId;
	}

	public void LoadInterstitialAd()
	{
		if (AdmobAdAgent.OnFailedToReceiveAdInterstitial != null) AdmobAdAgent.OnFailedToReceiveAdInterstitial("No ad service.");
	}
}

public static class AdmobAdAgent
{
	public delegate void OnReceiveAdInterstitialHandler();
	public delegate void OnFailedToReceiveAdInterstitialHandler(string err);

	public static OnReceiveAdInterstitialHandler OnReceiveAdInterstitial;
	public static OnFailedToReceiveAdInterstitialHandler OnFailedToReceiveAdInterstitial;
}
