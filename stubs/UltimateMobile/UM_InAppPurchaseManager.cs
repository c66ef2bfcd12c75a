// Stand-in for Ultimate Mobile: UM_InAppPurchaseManager.Client, a billing service that answers unpaid unless a test called SetNextPurchaseSucceeds.
using System;
using UnityEngine;

public class UM_InAppPurchaseManager
{
	static UM_InAppPurchaseManager client;
	bool nextPurchaseSucceeds;

	public event Action<UM_PurchaseResult> OnPurchaseFinished;
	public bool IsConnected { get; private set; }

	static UM_InAppPurchaseManager()
	{
		Engine.onReset += () => client = null;
	}

	public static UM_InAppPurchaseManager Client {
		get { return client ?? (client = new UM_InAppPurchaseManager()); }
	}

	public void Connect()
	{
		IsConnected = true;
	}

	// Test only: the next purchase is paid.
	public void SetNextPurchaseSucceeds()
	{
		nextPurchaseSucceeds = true;
	}

	public void Purchase(string productId)
	{
		// The result comes back inside this call, without any store, and a paid result covers only
		// this one purchase; the real service answers later, from the store.
		var result = new UM_PurchaseResult { product = new UM_InAppProduct { id = productId }, isSuccess = nextPurchaseSucceeds };
		nextPurchaseSucceeds = false;
		Debug.Log("UM_InAppPurchaseManager: purchase of " + productId + (result.isSuccess ? " paid" : " not paid"));
		if (OnPurchaseFinished != null) OnPurchaseFinished(result);
	}
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public UM_InAppProduct product;
	public bool isSuccess;
}
