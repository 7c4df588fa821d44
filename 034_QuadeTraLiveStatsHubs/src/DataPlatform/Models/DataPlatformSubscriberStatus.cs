/*
 * An immutable record pairing a fixture identifier with its connection status. Because it is a
 * record, two instances holding equal values compare equal.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.DataPlatform.Models;

[DataContract]
public sealed record DataPlatformSubscriberStatus
{
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public required string FixtureId { get; init; }

    [DataMember(IsRequired = true, Name = "status")]
    public required DataPlatformConnectionStatus Status { get; init; }
}
