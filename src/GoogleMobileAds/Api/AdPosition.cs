namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the screen position for the user.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is index zero, the default value of an unset AdPosition.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
