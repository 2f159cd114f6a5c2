namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions which a banner ad can target.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Indicates to position the adview at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Indicates to position the adview at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Indicates to position an adview at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Indicates to position an adview at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Indicates to position an adview at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Indicates to position an adview at the bottom right of the screen.
        /// </summary>
        BottomRight
    };
}
