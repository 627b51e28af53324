// Stand-in for the ConsoliAds ad SDK: no ad network is reached and no ad is shown. It records and
// logs each request (banner state included), reports initialization at once, completes a rewarded
// video on the frame after it is shown, and its purchase handler answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public static event Action onConsoliAdsInitializationSuccess;
	public static event Action onRewardedVideoAdCompletedEvent;

	public string moreFunURL;
	public string rateUsURL;
	public PurchaseHandler m_purchaseHandler = new PurchaseHandler();
	/// <summary>Every request, in order, for the host to read.</summary>
	public readonly List<string> asked = new List<string>();
	public bool isBannerShown;
	bool rewardedShowing;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (rewardedShowing)
		{
			rewardedShowing = false;
			Ask("rewarded video completed");
			onRewardedVideoAdCompletedEvent?.Invoke();
		}
	}

	public void initialize(bool userConsent)
	{
		Ask("initialize " + userConsent);
		onConsoliAdsInitializationSuccess?.Invoke();
	}

	public void ShowInterstitial(int index) { Ask("ShowInterstitial " + index); }
	public void ShowBanner(int index) { isBannerShown = true; Ask("ShowBanner " + index); }
	public void HideBanner() { isBannerShown = false; Ask("HideBanner"); }
	public void LoadRewarded(int index) { Ask("LoadRewarded " + index); }

	public void ShowRewardedVideo(int index)
	{
		Ask("ShowRewardedVideo " + index);
		rewardedShowing = true;
	}

	public string MoreFunURL() { return moreFunURL; }
	public string RateUsURL() { return rateUsURL; }

	void Ask(string what)
	{
		asked.Add(what);
		Debug.Log("ConsoliAds: " + what);
	}
}

/// <summary>The SDK's in-app purchase handler: it reaches no store, so nothing is ever bought or
/// restored; it records what was asked.</summary>
public class PurchaseHandler
{
	public readonly List<string> asked = new List<string>();

	public void Purchase(string productName)
	{
		asked.Add("Purchase " + productName);
		Debug.Log("Store: " + productName + " not bought (no store here)");
	}

	public void Restore()
	{
		asked.Add("Restore");
		Debug.Log("Store: nothing to restore (no store here)");
	}
}
