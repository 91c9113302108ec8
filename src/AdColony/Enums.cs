/*
 * Declares the AdColony namespace enums for ad orientation, demographic metadata (gender, marital
 * status, education level), zone type and IAP engagement type. No member has an explicit value, so
 * each takes its declaration index from zero; for example, AdColonyOrientationAll is 2.
 */
using System;
using GoogleMobileAds.Common;

/// <summary>
/// Ad Colony
/// </summary>
namespace AdColony
{
    public enum AdOrientationType
    {
        AdColonyOrientationPortrait,
        AdColonyOrientationLandscape,
        AdColonyOrientationAll
    }

    public enum AdMetadataGenderType
    {
        Unknown,
        Male,
        Female
    }

    public enum AdMetadataMaritalStatusType
    {
        Unknown,
        Single,
        Married
    }

    public enum AdMetadataEducationLevelType
    {
        Unknown,
        GradeSchool,
        SomeHighSchool,
        HighSchool,
        SomeCollege,
        AssociateDegree,
        BachelorDegree,
        GraduateDegree
    }

    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative
    }

    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard,
        AdColonyIAPEngagementOverlay
    }
}
