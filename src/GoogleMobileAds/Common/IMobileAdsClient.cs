using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for an AdMob MobileAds client.
    /// </summary>
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Volume and mute are set separately; SetApplicationMuted takes a plain on/off flag.
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
