using System;
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Carries the reason an ad failed to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }
        
        // Summary:
        //     Gets a human-readable description of the AdFailedToLoad event for logging
        //     purposes.
        public string Message { get; set; }
    }
}
