// Stand-in for the ad network, not the real service: a banner that is shown or hidden, and videos that
// it "plays" by printing a line and reports finished at once. No network, no real ads.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public static class Advertisement
	{
		public static bool bannerShown;

		public static void ShowBanner()
		{
			if (!bannerShown)
			{
				Console.WriteLine("ad: banner shown");
			}
			bannerShown = true;
		}

		public static void HideBanner()
		{
			if (bannerShown)
			{
				Console.WriteLine("ad: banner hidden");
			}
			bannerShown = false;
		}

		/// <summary>Plays an interstitial ("video") or a rewarded video and hands its result to done.</summary>
		public static void Show(string placement, Action<ShowResult> done = null)
		{
			Console.WriteLine("ad: " + placement + " played to the end");
			done?.Invoke(ShowResult.Finished);
		}
	}
}
