using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    ///<summary>The availble ad position for banner ads</summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are set explicitly, so reordering the members does not change their numbers.
        /// </summary>
        Top = 0, Bottom = 1, TopLeft = 2, TopRight = 3, BottomLeft = 4, BottomRight = 5, Center = 6
    }

    ///<summary>User's gender for purposes of ad campaign targetting</summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default value for an unset Gender.
        /// </summary>
        Unknown = 0, Male = 1, Female = 2
    }

    ///<summary>Available native ad types.</summary>
    public enum NativeAdType
    {
        CustomTemplate
    }
}
