/*
 * Base class for ad services. The constructor calls the subclass's Init to fill adKeys. Show
 * stores the type and callback that completion handlers read later.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class BaseAds 
{
	public delegate void Callback(bool success);
	protected AdType adType;

	protected abstract void Init();

	public Callback callback;
	protected Dictionary<AdType, string> adKeys = new Dictionary<AdType, string>();

	public BaseAds()
	{
		Init();
	}

	public virtual bool Show(AdType adType, Callback callback)
	{
		this.adType = adType;
		this.callback = callback;

		return false;
	}

	protected GameObject gameObject
	{
		get
		{
			// Uses the GameObject of whichever Transform FindObjectOfType returns.
			return GameObject.FindObjectOfType<Transform>().gameObject;
		}
	}

	protected string ID(AdType adType)
	{
		// An AdType without a key throws KeyNotFoundException.
		return adKeys[adType];
	}

	protected List<string> IDs
	{
		get
		{
			var adTypes = Enum.GetValues(typeof(AdType)) as  AdType[];
			var list = new List<string>();

			foreach (var item in adTypes) 
			{
				list.Add(adKeys[item]);
			}

			return list;
		}
	}

}
