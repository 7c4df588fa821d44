/*
 * Describes whether a game exists, whether it is finalized and when it last changed;
 * LastUpdatedTimeUtc must be assigned explicitly, though null is allowed.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Game.Models;

[DataContract]
public record GameStatus
{
    [DataMember(Name = "exists", IsRequired = true)]
    public required bool Exists { get; set; }

    [DataMember(Name = "isFinalized", IsRequired = true)]
    public required bool IsFinalized { get; set; }

    [DataMember(Name = "lastUpdatedTimeUtc", IsRequired = true)]
    public required DateTime? LastUpdatedTimeUtc { get; set; }
}
