// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init completes at once; ActivateApp and ShareLink print what they receive.
using System;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result);
	public interface IShareResult { }

	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		public static Uri lastSharedLink;

		static FB()
		{
			Engine.onReset += () => { IsInitialized = false; lastSharedLink = null; };
		}

		public static void Init(InitDelegate onInitComplete)
		{
			IsInitialized = true;
			Debug.Log("FB: initialized");
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB: app activated");
		}

		/// <summary>
		/// Ignores callback; the real FB.ShareLink shows a share dialog and passes its result to
		/// it.
		/// </summary>
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			lastSharedLink = contentURL;
			Debug.Log("FB: share " + contentURL + ": " + contentTitle + ": " + contentDescription + " (" + photoURL + ")");
		}
	}
}
