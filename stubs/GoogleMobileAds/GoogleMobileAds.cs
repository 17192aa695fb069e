/*
 * Stand-in for the Google Mobile Ads plug-in's banner types: the listener and client interfaces,
 * and the Android banner client, which keeps its listener. No ad service is reached.
 */
namespace GoogleMobileAds.Common
{
	public interface IAdListener
	{
	}

	public interface IGoogleMobileAdsBannerClient
	{
	}
}

namespace GoogleMobileAds.Android
{
	using GoogleMobileAds.Common;

	public class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		public IAdListener listener;

		public AndroidBannerClient(IAdListener listener)
		{
			this.listener = listener;
		}
	}
}
