/*
 * Reports, for one fixture, the local and remote game status and whether a takeover is possible;
 * all four members are required both at construction and in the serialized contract.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Game.Models;

[DataContract]
public sealed record GameOpenStatus
{
    [DataMember(Name = "fixtureId", IsRequired = true)]
    public required string FixtureId { get; set; }

    [DataMember(Name = "localStatus", IsRequired = true)]
    public required GameStatus LocalStatus { get; set; }

    [DataMember(Name = "remoteStatus", IsRequired = true)]
    public required GameStatus RemoteStatus { get; set; }

    [DataMember(Name = "isGameTakeoverAvailable", IsRequired = true)]
    public required bool IsGameTakeoverAvailable { get; set; }
}
