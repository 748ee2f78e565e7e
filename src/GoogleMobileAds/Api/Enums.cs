using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad's position on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Explicit values keep each position's number fixed even if members are reordered.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6,
    };

    /// <summary>
    /// Native template ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, so it is also the default value.
        /// </summary>
        CustomTemplate = 0,
    };

    /// <summary>
    /// Represents the gender values.  Used to provide demographic information in an
    /// ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the value an unset Gender field holds.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    };
}
