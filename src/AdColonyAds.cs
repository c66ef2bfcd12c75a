/*
 * Wraps AdColony video ads behind BaseAds. Init maps each AdType to a zone id and configures the
 * SDK with all of them. Show stores the type and callback through the base, subscribes to the
 * finish event and asks AdColony to play. OnVideoFinished then unsubscribes, logs the outcome and
 * passes it to the stored callback. A show that fails or throws removes the subscription and
 * returns false, so the caller can try another service.
 */
using UnityEngine;

public class AdColonyAds : BaseAds
{
	const string APP_ADS_ID = "YOUR_ADCOLONY_APP_ID";
	const string ANALYTICS_PREFIX = "AdColonyAds:";

	protected override void Init ()
	{
		adKeys.Add(AdType.DEFAULT, "YOUR_ADCOLONY_ZONE_ID_DEFAULT");
		adKeys.Add(AdType.BONUS_COINS_PER_LEVEL, "YOUR_ADCOLONY_ZONE_ID_BONUS_COINS_PER_LEVEL");
		adKeys.Add(AdType.BONUS_COINS_DAILY_REWARD, "YOUR_ADCOLONY_ZONE_ID_BONUS_COINS_DAILY_REWARD");

		// IDs reads a key for every AdType value, so each enum member must be added above or the
		// lookup throws.
		AdColony.Configure(Application.version, APP_ADS_ID, IDs.ToArray());
	}

	public override bool Show (AdType adType, Callback callback)
	{
		base.Show(adType, callback);

		bool success = false;
		// Only a Show listens for its own video's end, until OnVideoFinished reports it.
		AdColony.OnVideoFinished += OnVideoFinished;

		try
		{		
			success = AdColony.ShowVideoAd(ID(adType));
			
			if(!success)
			{
				SuperAnalytics.AnalyticsLogError(gameObject, ANALYTICS_PREFIX + "Advertisement not shown.");
			}
		}
		catch (System.Exception ex) 
		{
			// An exception is logged and treated like a show that did not start.
			SuperAnalytics.AnalyticsLogError(gameObject, ANALYTICS_PREFIX + "Exception" + ":" + ex.Message  + ":" + ex.StackTrace);
		}

		if(!success)
		{
			// Without this, a later finish event could reach a show that never started.
			AdColony.OnVideoFinished -= OnVideoFinished;
		}

		return success;
	}

	void OnVideoFinished (bool adShown)
	{
		AdColony.OnVideoFinished -= OnVideoFinished;

		if(adShown)
		{
			// adType is the one stored by the latest Show call.
			SuperAnalytics.AnalyticsLogEvent(gameObject, "AdsResult", ANALYTICS_PREFIX + ID(adType) + ":finished", 0L);
		}
		else
		{
			SuperAnalytics.AnalyticsLogEvent(gameObject, "AdsResult", ANALYTICS_PREFIX + ID(adType) + ":failed", 0L);
		}

		if(callback != null)
		{
			callback(adShown);
		}
	}
}
