/*
 * Enums for timeouts: the kind of timeout, and whether an event marks its start or its end.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;

[DataContract]
public enum TimeoutType
{
    [EnumMember(Value = "media")]
    Media = 0, 
    [EnumMember(Value = "medical")]
    Medical = 1, 
    [EnumMember(Value = "team")]
    Team = 2, 
    [EnumMember(Value = "technical")]
    Technical = 3
}

/// <summary>
/// Two members, Start and End, are used to record the two ends of one timeout.
/// </summary>
[DataContract]
public enum TimeoutSubtype
{
    [EnumMember(Value = "start")]
    Start = 0, 
    [EnumMember(Value = "end")]
    End = 1
}
