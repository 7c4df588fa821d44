/*
 * Roles whose signature a game record can hold, including each team's protest and coach; members
 * serialize by name and are numbered 0 to 10 in order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum SignatureType
    {
        [EnumMember]
        Scorer,
        [EnumMember]
        AssistantScorer,
        [EnumMember]
        Timer,
        [EnumMember]
        ShotClockOperator,
        [EnumMember]
        Umpire1,
        [EnumMember]
        Umpire2,
        [EnumMember]
        CrewChief,
        [EnumMember]
        Team1Protest,
        [EnumMember]
        Team2Protest,
        [EnumMember]
        Team1Coach,
        [EnumMember]
        Team2Coach
    }
}
