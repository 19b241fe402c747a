/*
 * Starts the Google Mobile Ads SDK with an app id when the scene object starts.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsInitializer : MonoBehaviour{

	public AdsInitializer()
	{}

	public void Start()
	{
		string appId = "YOUR_ADMOB_APP_ID";
		GoogleMobileAds.Api.MobileAds.Initialize (appId);
	}

}
