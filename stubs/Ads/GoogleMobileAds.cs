// Stand-in for the Google Mobile Ads Unity plugin 3.x (GoogleMobileAds, .Api, .Android, client factory). No network, no ads:
// IsLoaded() stays false unless a test sets isLoaded; events fire only through the Raise* methods, which only tests call.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type = "";
		public double Amount;
	}

	public class BannerView
	{
		public bool isShown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) { }

		public void Hide() { isShown = false; }

		public void Show() { isShown = true; }
	}
}

namespace GoogleMobileAds.Android
{
	using GoogleMobileAds.Api;

	public class BannerClient
	{
		public void LoadAd(AdRequest request) { }
	}

	public class InterstitialClient
	{
		public bool isLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void CreateInterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { }

		public bool IsLoaded() { return isLoaded; }

		public void ShowInterstitial() { isLoaded = false; }

		public void RaiseAdClosed() { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); }
	}

	public class RewardBasedVideoAdClient
	{
		public bool isLoaded;
		public event EventHandler<Reward> OnAdRewarded;

		public void CreateRewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId) { }

		public bool IsLoaded() { return isLoaded; }

		public void ShowRewardBasedVideoAd() { isLoaded = false; }

		public void RaiseAdRewarded(Reward reward) { if (OnAdRewarded != null) OnAdRewarded(this, reward); }
	}
}

namespace GoogleMobileAds
{
	using GoogleMobileAds.Android;

	// Returns the Android clients directly (CytarenSdk casts to them); the last built ones are kept for tests.
	public class GoogleMobileAdsClientFactory
	{
		public static InterstitialClient lastInterstitial;
		public static RewardBasedVideoAdClient lastRewardBasedVideo;

		public static RewardBasedVideoAdClient BuildRewardBasedVideoAdClient() { return lastRewardBasedVideo = new RewardBasedVideoAdClient(); }

		public static InterstitialClient BuildInterstitialClient() { return lastInterstitial = new InterstitialClient(); }
	}
}
