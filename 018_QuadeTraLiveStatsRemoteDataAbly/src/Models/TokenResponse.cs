using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

/// <summary>
/// The access service's token answer: the token, the channel it grants and when it expires.
/// </summary>
[DataContract]
public sealed record TokenResponse
{
    [DataMember(Name = "accessToken")]
    public string AccessToken { get; init; }

    [DataMember(Name = "channelName")]
    public string ChannelName { get; init; }

    [DataMember(Name = "expiresAtUtc")]
    public DateTimeOffset? ExpiresAtUtc { get; init; }
}
