// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): banner and interstitial load, show, hide and
// destroy are printed.
namespace GoogleMobileAds.Api
{
	using UnityEngine;

	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) { Host.Event("[ads] banner loaded"); }
		public void Show() { Host.Event("[ads] banner shown"); }
		public void Hide() { Host.Event("[ads] banner hidden"); }
		public void Destroy() { Host.Event("[ads] banner destroyed"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd(string adUnitId) { }
		/// <summary>
		/// Loads at once in this stub, whereas the real SDK loads asynchronously, so IsLoaded turns
		/// true only later.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; Host.Event("[ads] interstitial loaded"); }
		public bool IsLoaded() { return loaded; }
		public void Show() { loaded = false; Host.Event("[ads] interstitial shown"); }
	}
}
