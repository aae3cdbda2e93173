// Stand-in for the Google Mobile Ads Unity plugin 3.x (GoogleMobileAds, .Api, .Android, client factory). No network, no ads:
// IsLoaded() is always false and the events never fire.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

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

	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) { }

		public void Hide() { }

		public void Show() { }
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
		public event EventHandler<EventArgs> OnAdClosed;

		public void CreateInterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { }

		public bool IsLoaded() { return false; }

		public void ShowInterstitial() { }

	}

	public class RewardBasedVideoAdClient
	{
		public event EventHandler<Reward> OnAdRewarded;

		public void CreateRewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId) { }

		public bool IsLoaded() { return false; }

		public void ShowRewardBasedVideoAd() { }

	}
}

namespace GoogleMobileAds
{
	using GoogleMobileAds.Android;

	// Returns new Android clients directly (CytarenSdk casts to them).
	public class GoogleMobileAdsClientFactory
	{

		public static RewardBasedVideoAdClient BuildRewardBasedVideoAdClient() { return new RewardBasedVideoAdClient(); }

		public static InterstitialClient BuildInterstitialClient() { return new InterstitialClient(); }
	}
}
