/*
 * Lets a scene play a rewarded ad. Show tries each ad service in order, stops at the first one
 * that reports a start, and fires onStarted or onStartFailed. The service later calls
 * OnShowAdComplete, which fires onCompleted or onCompleteFailed. Coins are added only when
 * GetReward is called.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.Events;

public class AdsShower :  SuperAnalytics
{
	public AdType adType;
	public int rewardCoins;
	public UnityEvent onStarted;
	public UnityEvent onStartFailed;
	public UnityEvent onCompleted;
	public UnityEvent onCompleteFailed;
	public float preAdHideTime = 0.5f;

	float previesAudioValue;
	BaseAds[] adServices;

	protected override void Awake()
	{
		base.Awake();

		// The array order sets priority: UnityAds is tried before AdColonyAds.
		adServices = new BaseAds[]{new UnityAds(), new AdColonyAds()};
	}

	public void Show()
	{
		var success = false;

		foreach (var ads in adServices) 
		{
			success = ads.Show(adType, OnShowAdComplete);

			if(success)
			{
				break;
			}
		}

		if(success)
		{
			if(onStarted != null)
			{
				onStarted.Invoke();
			}
		}
		else
		{
			if(onStartFailed != null)
			{
				onStartFailed.Invoke();
			}
		}
	}

	public void SetReceivedCoinsText(Text text)
	{
		// The localized pattern receives rewardCoins as its {0} argument.
		text.text = string.Format(LanguageManager.Instance.GetTextValue("UI_DIALOG_RECEIVED_COINS"), rewardCoins);
	}

	public void GetReward()
	{
		Wallet.AddCoins(rewardCoins);
	}

	void OnShowAdComplete(bool success)
	{
		if(success)
		{
			if(onCompleted != null)
			{
				onCompleted.Invoke();
			}
		}
		else
		{
			if(onCompleteFailed != null)
			{
				onCompleteFailed.Invoke();
			}
		}
	}
}
