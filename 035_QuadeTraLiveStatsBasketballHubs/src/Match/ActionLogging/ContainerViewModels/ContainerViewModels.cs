/*
 * Defines the kinds of action container, the ways a jump ball situation can be resolved, and two
 * interfaces. One interface is for containers that can change ball possession, and the other lists
 * the jump ball situation reasons that apply to a fixture identified by its id string.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    public interface IPossessionChangingActionContainer
    {
        /// <summary>
        /// Receives the neighbouring containers on both sides and returns a nullable team, so an
        /// implementation can report that no team has possession after the action.
        /// </summary>
        TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer previousContainer,
            IPossessionChangingActionContainer nextContainer);

        InGameTimeViewModel GameTime { get; }
    }

    /// <summary>
    /// Seventeen members numbered 0 to 16 by position; inserting one mid-list shifts the integers
    /// of all that follow.
    /// </summary>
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
        GameEnd,
        [EnumMember]
        EarlyGameEnd,
        [EnumMember]
        HeadCoachChallenge,
        [EnumMember]
        Participation,
        [EnumMember]
        FightingFoul,
    }

    [DataContract]
    public enum JumpBallSituationResolutionType
    {
        [EnumMember]
        None,
        [EnumMember]
        TurnoverWithSteal,
        [EnumMember]
        Rebound
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Aggregators
{
    public interface IJumpBallAggregator
    {
        JumpBallSituationReason[] GetApplicableJumpBallSituationReasons(string fixtureId);
    }
}
