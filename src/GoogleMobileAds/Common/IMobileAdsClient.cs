namespace GoogleMobileAds.Common
{
    ///<summary>
    /// This interface ensures that all platforms conform to a given API.
    ///</summary>
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Mute has its own bool call, separate from the volume level.
        /// </summary>
        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
