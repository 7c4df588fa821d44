/*
 * Holds an issued token, mapping properties to snake_case wire names such as access_token for both
 * DataContract serialization and System.Text.Json.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Authentication.Contracts.V1;

[DataContract]
public sealed record Token
{
    /// <summary>
    /// All three members are required, so object initializers must set them and System.Text.Json
    /// deserialization fails when one is missing.
    /// </summary>
    [DataMember(Name = "access_token")]
    [JsonPropertyName("access_token")]
    public required string AccessToken { get; init; }

    [DataMember(Name = "expires_in")]
    [JsonPropertyName("expires_in")]
    public required int ExpiresIn { get; init; }

    [DataMember(Name = "token_type")]
    [JsonPropertyName("token_type")]
    public required string TokenType { get; init; }
}
