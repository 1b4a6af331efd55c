// Stand-in for the ad SDK (interstitials, banner, cross promotion) and its build parameters.
// No ad is ever shown: an interstitial only raises Impression, then Finished.
using System;

namespace AMEvents
{
	public static class Ad
	{
		public static event Action CrossClicked;
		public static void EnableCross(bool enable) { }

		public static class Interstitial
		{
			public static event Action Impression;
			public static event Action VideoImpression;
			public static event Action Finished;
			public static event Action VideoFinished;

			public static void ShowInterstitial()
			{
				Impression?.Invoke();
				Finished?.Invoke();
			}

			public static void ShowMandatoryInterstitial() => ShowInterstitial();
		}

		public static class Banner
		{
			static bool disabled;
			public static void DisableAd() => disabled = true;
			public static bool IsAdDisabled() => disabled;
		}
	}
}

public static class AMConfigsParser
{
	public static class AMBuildParamsInside
	{
		public static bool hasBanner;
	}
}
