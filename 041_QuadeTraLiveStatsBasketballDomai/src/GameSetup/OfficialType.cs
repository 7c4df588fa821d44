/*
 * Lists the kinds of official. In this DataContract enum each EnumMember has no Value, so it is
 * written by its member name; for example, Umpire1 is written as "Umpire1".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;

[DataContract]
public enum OfficialType
{
    [EnumMember]
    Referee,

    [EnumMember]
    Umpire,

    [EnumMember]
    Commissioner,

    [EnumMember]
    Scorekeeper,

    [EnumMember]
    AsstScorekeeper,

    [EnumMember]
    Timekeeper,

    [EnumMember]
    TechnicalDelegate,

    [EnumMember]
    ShotClockOperator,

    [EnumMember]
    Umpire1,

    [EnumMember]
    Umpire2
}
