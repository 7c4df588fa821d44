/*
 * Identifies a game stream by its key; ExternalFeed is optional in the contract and falls back to
 * false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Game.Models;

[DataContract]
public record GameStreamContext
{
    [DataMember(Name = "streamKey", IsRequired = true)]
    public required string StreamKey { get; init; }

    [DataMember(Name = "externalFeed", IsRequired = false)]
    public bool ExternalFeed { get; init; } = false;
}
