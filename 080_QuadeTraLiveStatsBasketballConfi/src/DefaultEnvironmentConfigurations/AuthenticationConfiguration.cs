/*
 * Builds the authentication defaults as a new dictionary per call, copying each caller flag and
 * user-authentication string under a matching key.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.DefaultEnvironmentConfigurations;

/// <summary>
///  Deals with the default <see cref="AuthenticationConfiguration"/> that
///  is shared among all leagues.
/// </summary>
internal static class AuthenticationConfiguration
{
    /// <summary>
    /// Apart from the fixed thirty-second stream key retry interval, every value is stored exactly
    /// as passed, so an empty or null string reaches the dictionary unchanged. Keys go through the
    /// collection initializer's Add, so listing a key twice would throw ArgumentException on every
    /// call.
    /// </summary>
    public static Dictionary<string, object> Values(
        bool isStreamKeyAuthenticationEnabled,
        bool isUserAuthenticationEnabled,
        bool isGrantedFixturesListingEnabled,
        string userAuthenticationAudience,
        string userAuthenticationClientId,
        string userAuthenticationDomain,
        string userAuthenticationTokenExchangeDomain,
        string userAuthenticationLoginOutcomeUrl,
        string userAuthenticationOrganization,
        string userAuthenticationScope)
        => new()
        {
            { "IsStreamKeyAuthenticationEnabled", isStreamKeyAuthenticationEnabled },
            { "StreamKeyAuthenticationRetryInterval", TimeSpan.FromSeconds(30) },
            { "IsUserAuthenticationEnabled", isUserAuthenticationEnabled},
            { "IsGrantedFixturesListingEnabled", isGrantedFixturesListingEnabled},
            { "UserAuthenticationAudience", userAuthenticationAudience},
            { "UserAuthenticationClientId", userAuthenticationClientId},
            { "UserAuthenticationDomain", userAuthenticationDomain},
            { "UserAuthenticationTokenExchangeDomain", userAuthenticationTokenExchangeDomain},
            { "UserAuthenticationLoginOutcomeUrl", userAuthenticationLoginOutcomeUrl},
            { "UserAuthenticationOrganization", userAuthenticationOrganization},
            { "UserAuthenticationScope", userAuthenticationScope},
        };
}
