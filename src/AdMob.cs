/*
 * Sets up interstitial ads. Start attaches logging handlers to the ad agent's receive and fail
 * events and initialises the ad plugin. LoadAd then requests an interstitial on only some of its
 * calls.
 */
using UnityEngine;

public class AdMob : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; if several instances exist, the last one awakened wins.
	/// </summary>
	public static AdMob Instance;
	
	
	void Awake() {
		Instance = this;
	}
	
	void Start () {
		Debug.LogWarning ("#*** EVENTS: " + Time.time);
		AdmobAdAgent.OnReceiveAdInterstitial += HandleOnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += HandleOnFailedToReceiveAdInterstitial;
		
		Debug.LogWarning ("#*** INIT Admob");
		AdmobAd.Instance().Init(string.Empty, "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
	}
	
	
	public void LoadAd() {
		// Random.Range with int arguments excludes the upper bound, so randShow is 0 to 4. The
		// even values 0, 2 and 4 trigger a load, which is about three calls in five.
		int randShow = Random.Range(0,5);
		
		if(randShow%2 == 0) {
			Debug.LogWarning ("#*** LOAD INTERSTITIAL... " + Time.time);
			AdmobAd.Instance().LoadInterstitialAd();
		}
		
	}
	
	void HandleOnFailedToReceiveAdInterstitial (string err)
	{
		Debug.LogWarning ("#*** INTERSTITIAL FAILS: " + err);
	}

	void HandleOnReceiveAdInterstitial ()
	{
		Debug.LogWarning ("#*** INTERSTITIAL SUCCESSFULLY");
	}
}
