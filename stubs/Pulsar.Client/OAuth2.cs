// Stand-in for the Pulsar.Client package (not served by any registry): the OAuth2 credentials
// document that QuadeTra.LiveStats.DataPlatform serializes into a data URI.
using System.Text.Json.Serialization;

namespace Pulsar.Client.Auth.OAuth2
{
    public sealed record Credentials(
        [property: JsonPropertyName("type")] string Type,
        [property: JsonPropertyName("client_id")] string ClientId,
        [property: JsonPropertyName("client_secret")] string ClientSecret,
        [property: JsonPropertyName("client_email")] string ClientEmail,
        [property: JsonPropertyName("issuer_url")] string IssuerUrl);
}
