/*
 * Carries a keep-alive for one fixture: its id, when it was sent and when it expires. All three
 * members are required and serialized under camel-case names.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Contracts;

[DataContract]
public class HeartbeatDto
{
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "timestamp")]
    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Nothing here checks that ExpiresAt falls after Timestamp.
    /// </summary>
    [DataMember(IsRequired = true, Name = "expiresAt")]
    public DateTime ExpiresAt { get; set; }

    public HeartbeatDto(string fixtureId, DateTime timestamp, DateTime expiresAt)
    {
        FixtureId = fixtureId;
        Timestamp = timestamp;
        ExpiresAt = expiresAt;
    }
}
