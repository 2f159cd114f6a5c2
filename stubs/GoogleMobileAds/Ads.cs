// Stand-in for the Google Mobile Ads plug-in: no ad network. Loading gives a blank ad (AdLoaded);
// Show on an interstitial raises AdOpened, AdClosing and AdClosed, and uses it up. BannerView and
// InterstitialAd go through one client that implements src's client interfaces and calls back
// through IAdListener.
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	/// <summary>Raises its events when its client calls back.</summary>
	public abstract class AdEvents : IAdListener
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		void IAdListener.FireAdLoaded() { AdLoaded?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdFailedToLoad(string message) { AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message }); }
		void IAdListener.FireAdOpened() { AdOpened?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosing() { AdClosing?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdClosed() { AdClosed?.Invoke(this, EventArgs.Empty); }
		void IAdListener.FireAdLeftApplication() { AdLeftApplication?.Invoke(this, EventArgs.Empty); }
	}

	public class BannerView : AdEvents
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new BlankAdClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
	}

	public class InterstitialAd : AdEvents
	{
		readonly IGoogleMobileAdsInterstitialClient client;

		public InterstitialAd(string adUnitId)
		{
			client = new BlankAdClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		public void Show() { client.ShowInterstitial(); }
	}
}

namespace GoogleMobileAds
{
	/// <summary>The platform layer with no ad network: every load gives a blank ad.</summary>
	internal class BlankAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;
		bool loaded;

		public BlankAdClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void CreateInterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			listener.FireAdLoaded();
		}

		public bool IsLoaded() { return loaded; }
		public void ShowBannerView() { }
		public void HideBannerView() { }
		public void DestroyBannerView() { loaded = false; }
		public void DestroyInterstitial() { loaded = false; }

		public void ShowInterstitial()
		{
			loaded = false;
			listener.FireAdOpened();
			listener.FireAdClosing();
			listener.FireAdClosed();
		}
	}
}
