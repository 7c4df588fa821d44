/*
 * Kinds of game official, serialized as strings; Referee is 0 and so the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

[DataContract]
public enum OfficialTypeDto
{
    [EnumMember(Value = "referee")] Referee,
    /// <summary>
    /// Umpire, Umpire1 and Umpire2 are three distinct members. The strings umpire1 and umpire2 also
    /// appear in SignatureTypeDto, where Umpire1 is 4 rather than 2.
    /// </summary>
    [EnumMember(Value = "umpire")] Umpire,
    [EnumMember(Value = "umpire1")] Umpire1,
    [EnumMember(Value = "umpire2")] Umpire2,
    [EnumMember(Value = "commissioner")] Commissioner,
    [EnumMember(Value = "scorekeeper")] Scorekeeper,
    [EnumMember(Value = "asstScorekeeper")] AsstScorekeeper,
    [EnumMember(Value = "timekeeper")] Timekeeper,
    [EnumMember(Value = "technicalDelegate")] TechnicalDelegate,
    [EnumMember(Value = "shotClockOperator")] ShotClockOperator,
}
