/*
 * Status of one rally, numbered 0 to 2: started, cancelled or completed.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

public enum RallyStatus
{
    [EnumMember(Value = "started")]
    Started = 0,
    [EnumMember(Value = "cancelled")]
    Cancelled = 1,
    [EnumMember(Value = "completed")]
    Completed = 2
}
