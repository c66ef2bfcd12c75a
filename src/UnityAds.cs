/*
 * Registers placement names for three ad types, then initializes Unity Ads when the platform
 * supports it and logs an analytics error otherwise. Show plays the placement if it is ready, with
 * AdCallback as the result handler, and returns true. When the ad isn't ready, Show logs that and
 * returns false. AdCallback records the outcome under AdsResult, using the adType and callback
 * fields, and then reports success.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : BaseAds {
	private const string APP_ADS_ID = "YOUR_UNITY_ADS_GAME_ID";
	private const string ANALYTICS_PREFIX = "UnityAds:";

	protected override void Init(){
		adKeys.Add (AdType.DEFAULT,"default");
		adKeys.Add (AdType.BONUS_COINS_PER_LEVEL,"bonusCoinsPerLevel");
		adKeys.Add (AdType.BONUS_COINS_DAILY_REWARD,"bonusDailyReward");
		if(Advertisement.isSupported){
			Advertisement.UnityDeveloperInternalTestMode = false;
			Advertisement.Initialize ( APP_ADS_ID, false);
			gameObject.Log("Advertisement initialized.");
		}else{
			gameObject.LogError("Advertisement not supported.");
			SuperAnalytics.AnalyticsLogError(gameObject,ANALYTICS_PREFIX + "Advertisement not supported.");
		}

	}

	public override bool Show( AdType adType, Callback callback ){
		base.Show (adType, callback);
		if (Advertisement.IsReady ( ID(adType) )) {
			ShowOptions option = new ShowOptions();
			option.resultCallback = AdCallback;
			Advertisement.Show ( ID(adType), option);
			return true;
		} else {
			gameObject.Log("Advertise isn't ready");
			SuperAnalytics.AnalyticsLogError(gameObject,ANALYTICS_PREFIX + "Advertise isn't ready");
			return false;
		}
	}

	protected void AdCallback( UnityEngine.Advertisements.ShowResult result ){
		gameObject.Log("Advertise callback result:"+ result);
		if(result == UnityEngine.Advertisements.ShowResult.Failed) {
			// Each label is the prefix, the ID for the current adType, and the outcome.
			SuperAnalytics.AnalyticsLogEvent(gameObject,"AdsResult",ANALYTICS_PREFIX + ID(adType)+":failed");}
		if(result == UnityEngine.Advertisements.ShowResult.Finished) {
			SuperAnalytics.AnalyticsLogEvent(gameObject,"AdsResult",ANALYTICS_PREFIX + ID(adType)+":finished");}
		if(result == UnityEngine.Advertisements.ShowResult.Skipped) {
			SuperAnalytics.AnalyticsLogEvent(gameObject,"AdsResult",ANALYTICS_PREFIX + ID(adType)+":skipped");}
		// Only Finished counts as success; Failed and Skipped pass false.
		if(callback!=null)callback(UnityEngine.Advertisements.ShowResult.Finished == result);
	}

}
