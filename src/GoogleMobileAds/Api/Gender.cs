namespace GoogleMobileAds.Api
{

    /// <summary>
    /// Unknown is the first member, so an unset Gender defaults to Unknown, which the note says is
    /// not sent.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Indicates an unknown gender type. This value will not be sent in ad requests.
        /// </summary>
        Unknown,

        /// <summary>
        /// Indicates the male gender type.
        /// </summary>
        Male,

        /// <summary>
        /// Indicates the female gender type.
        /// </summary>
        Female,
    }
}
