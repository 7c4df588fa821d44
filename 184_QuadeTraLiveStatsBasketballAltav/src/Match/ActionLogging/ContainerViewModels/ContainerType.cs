/*
 * Kinds of action container, from free throws to game end, implicitly numbered 0 to 12 in order;
 * data-contract serialization writes member names, so renaming changes sent or stored values while
 * reordering changes only numeric casts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public enum ContainerType
    {
        [EnumMember]
        FreeThrows,

        [EnumMember]
        Shot,

        [EnumMember]
        Turnover,

        [EnumMember]
        Foul,

        [EnumMember]
        Substitutions,

        [EnumMember]
        StartingFive,

        [EnumMember]
        TimeOut,

        [EnumMember]
        JumpBall,

        [EnumMember]
        JumpBallSituation,

        [EnumMember]
        PeriodStart,

        [EnumMember]
        PeriodEnd,

        [EnumMember]
        FinalBox,

        [EnumMember]
        GameEnd
    }
}
