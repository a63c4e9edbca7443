// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network; it loads blank
// ads and prints each call.
using System;
using System.Threading.Tasks;

namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		string adUnitId;
		bool destroyed;
		public event EventHandler<EventArgs> AdLoaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Console.WriteLine("Banner " + adUnitId + ": " + adSize + " at " + position);
		}

		// As the plug-in, it says the ad has loaded a moment later, off the main thread.
		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Banner " + adUnitId + ": loads a blank ad");
			Task.Delay(100).ContinueWith(t => {
				if (!destroyed && AdLoaded != null)
					AdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show() { Console.WriteLine("Banner " + adUnitId + ": shown"); }
		public void Hide() { Console.WriteLine("Banner " + adUnitId + ": hidden"); }

		public void Destroy()
		{
			destroyed = true;
			Console.WriteLine("Banner " + adUnitId + ": destroyed");
		}
	}

	public class InterstitialAd
	{
		string adUnitId;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Console.WriteLine("Interstitial " + adUnitId + ": loads a blank ad"); }
	}
}
