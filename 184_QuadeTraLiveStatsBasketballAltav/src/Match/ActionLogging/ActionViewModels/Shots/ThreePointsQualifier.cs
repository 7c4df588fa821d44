/*
 * Five three-point qualifiers numbered 0 to 4; FromTurnover is 3 here but 2 in FreeThrowQualifier,
 * so casting between the two enums mismatches it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots
{
    [DataContract]
    public enum ThreePointsQualifier
    {
        [EnumMember]
        SecondChance,

        [EnumMember]
        FastBreak,

        [EnumMember]
        DefensiveGoalTending,

        [EnumMember]
        FromTurnover,

        [EnumMember]
        Blocked
    }
}
