/*
 * Scoreboard source kinds serialized as strings; Manual is 0 and so the default when unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum ScoreboardTypeDto
{
    [EnumMember(Value = "manual")] Manual,
    [EnumMember(Value = "scoreLink")] ScoreLink,
    [EnumMember(Value = "cloud")] Cloud
}
