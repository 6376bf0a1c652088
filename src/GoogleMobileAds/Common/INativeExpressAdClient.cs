namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// An interface for the NativeExpressAdView object.
    /// </summary>
    public interface INativeExpressAdClient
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
        /// Called when an ad is clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the user is returning from the app after an ad has
        /// been clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates an NativeExpressAdView object given its ad unit ID, ad size,
        /// and position.
        /// </summary>
        /// <param name="adUnitId">Ad unit ID.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="position">Positional ad unit property.</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Creates an NativeExpressAdView object given its ad unit ID, ad size,
        /// and x, y coordinates.
        /// </summary>
        /// <param name="adUnitId">Ad unit ID.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Loads a new default native express ad request.
        /// </summary>
        /// <param name="request">The request to be loaded for the ad.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the <see cref="NativeExpressAdView"/> on screen.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the <see cref="NativeExpressAdView"/> from the screen.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the NativeExpressAdView and releases all of its held resources.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
