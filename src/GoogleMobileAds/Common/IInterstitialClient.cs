namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An interface for the InterstitialAd object.
    /// </summary>
    public interface IInterstitialClient
    {
        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad is shown.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the user is returned from the app after an ad has been clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an InterstitialAd object given its ad unit ID.
        /// </summary>
        /// <param name="adUnitId">Ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads a new interstitial request.
        /// </summary>
        /// <param name="request">
        /// The request to be loaded for the ad.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns whether or not an ad has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Displays the <see cref="InterstitialAd"/> if it is loaded.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the interstitial ad and release all of its held resources.
        /// </summary>
        void DestroyInterstitial();
    }
}
