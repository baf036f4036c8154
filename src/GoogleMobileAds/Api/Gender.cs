namespace GoogleMobileAds.Api
{
    // Indicates the advertisement user's gender.
    public enum Gender
    {
        // An unknown gender.
        Unknown = 0,
        // Male gender.
        Male = 1,
        // Female gender.
        Female = 2
    };
}
