/*
 * Serializable contract carrying an access token, channel name and expiry, whose DataContract and
 * System.Text.Json attributes map each property to the same camelCase key.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.LiveAccess.Contracts.V1;

[DataContract]
public sealed record LiveAccess
{
    [DataMember(Name = "accessToken")]
    [JsonPropertyName("accessToken")]
    public string? AccessToken { get; init; }

    [DataMember(Name = "channelName")]
    [JsonPropertyName("channelName")]
    public string? ChannelName { get; init; }

    /// <summary>
    /// Nullable, so a payload without this key leaves the expiry null.
    /// </summary>
    [DataMember(Name = "expiresAtUtc")]
    [JsonPropertyName("expiresAtUtc")]
    public DateTimeOffset? ExpiresAtUtc { get; init; }    
}
