/*
 * Returns an Android banner-ad client wired to the given listener, whatever platform calls it.
 */
using GoogleMobileAds.Android;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
  class GoogleMobileAdsClientFactory
  {

    internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
    {
      return new AndroidBannerClient(listener);
    }

  }

}
