namespace GoogleMobileAds.Api
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Enum containing the set of native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// An ad format where assets are defined by the publisher and rendered via plugin.
        /// See <see href="https://developers.google.com/admob/android/native-custom-format">Custom native
        /// ad formats</see> for further information.
        /// </summary>
        CustomTemplate,
    }

    /// <summary>
    /// Gender enum.
    /// </summary>
    /// <remarks>
    /// Cannot be called Enums because System.Enum causes issues for type conversions.
    /// </remarks>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset Gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
    
    }
