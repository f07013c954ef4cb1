namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum describing the position of a BannerView object on screen
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position banner ad at the top.
        /// </summary>
        Top,

        /// <summary>
        /// Position banner ad at the bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Position banner ad at the top left corner.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Position banner ad at the top right corner.
        /// </summary>
        TopRight,

        /// <summary>
        /// Position banner ad at the bottom left corner.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Position banner ad at the bottom right corner.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Position banner ad in the center.
        /// </summary>
        Center,
    }
}
