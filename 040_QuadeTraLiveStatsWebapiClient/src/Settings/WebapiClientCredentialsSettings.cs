/*
 * Adds the client-credentials login values on top of the base client settings; all of them default
 * to empty strings.
 */
namespace QuadeTra.LiveStats.Webapi.Client.Settings
{
    public sealed record WebapiClientCredentialsSettings : WebapiClientSettings
    {
        public string ClientId { get; init; } = string.Empty;

        public string ClientSecret { get; init; } = string.Empty;

        public string LoginUrl { get; init; } = string.Empty;

        public string Audience { get; init; } = string.Empty;
    }
}
