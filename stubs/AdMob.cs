// Stand-in for the Google Mobile Ads (AdMob) SDK, only the rewarded video the offer rows use:
// load by ad unit id, show, rewarded event. No video plays: Show of a loaded ad rewards at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance = new RewardBasedVideoAd();
		string adUnitId;

		public static RewardBasedVideoAd Instance { get { return instance; } }

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; }

		public bool IsLoaded() { return !string.IsNullOrEmpty(adUnitId); }

		public void Show()
		{
			if (!IsLoaded()) return;
			UnityEngine.Debug.Log("[admob] " + adUnitId + " shows a rewarded video");
			adUnitId = null;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "reward", Amount = 1 });
		}
	}
}
