// Stand-in for the Google Mobile Ads SDK types that the interfaces in src/GoogleMobileAds name;
// nothing calls a member of them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
