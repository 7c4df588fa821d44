/*
 * Game official roles as a name-serialized enum numbered 0 to 9; Umpire, Umpire1 and Umpire2 are
 * three distinct members with values 1, 8 and 9.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups
{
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
}
