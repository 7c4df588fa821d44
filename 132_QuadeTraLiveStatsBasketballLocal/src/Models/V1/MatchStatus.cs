/*
 * Match lifecycle states as upper-case strings, with multi-word ones joined by underscores, such
 * as IN_PROGRESS.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1;

[DataContract]
public enum MatchStatus
{
    [EnumMember(Value = "SCHEDULED")]
    Scheduled,
    [EnumMember(Value = "IN_PROGRESS")]
    InProgress,
    /// <summary>
    /// FINISHED and COMPLETE are separate values; nothing here treats them as the same.
    /// </summary>
    [EnumMember(Value = "FINISHED")]
    Finished,
    [EnumMember(Value = "COMPLETE")]
    Complete,
    [EnumMember(Value = "POSTPONED")]
    Postponed,
    [EnumMember(Value = "CANCELLED")]
    Cancelled,
    [EnumMember(Value = "BYE")]
    Bye,
    [EnumMember(Value = "DRAFT")]
    Draft,
    [EnumMember(Value = "ABANDONED")]
    Abandoned
}
