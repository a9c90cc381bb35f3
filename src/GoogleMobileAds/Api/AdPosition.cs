namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enumeration of the screen positions an ad can be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the ad at the top of the screen.
        /// </summary>
        Top = 0,
        /// <summary>
        /// Position the ad at the bottom of the screen.
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Positions the ad at the top left corner of the screen.
        /// </summary>
        TopLeft = 2,
        /// <summary>
        /// Positions the ad at the top right corner on the screen.
        /// </summary>
        TopRight = 3,
        /// <summary>
        /// Positions the ad at the bottom left corner of the screen.
        /// </summary>
        BottomLeft = 4,
        /// <summary>
        /// Positions the ad at the bottom right corner of the screen.
        /// </summary>
        BottomRight = 5,
        /// <summary>
        /// Positions the ad at the center of the screen.
        /// </summary>
        Center = 6,
    }
}
