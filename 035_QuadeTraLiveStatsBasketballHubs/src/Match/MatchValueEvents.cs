/*
 * Declares the notification surface for a live match and two enums used with it. IMatchValueEvents
 * has one void Raise method per kind of change. These cover the match schedule, spectators, state
 * and message, and action containers added, inserted, updated singly or in batch, and removed.
 * They also cover scoreboards, the clock, rosters, shot markers, and-one situations, score status,
 * container moves, configuration, ejections, comments, bonus and time-out limits, shooting
 * directions and foul edits. SignatureType names signature slots serialized as camelCase strings,
 * and PeriodStatus names a period's stage.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Hubs.Game.Models;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public interface IMatchValueEvents
    {
        void RaiseMatchScheduledDateChanged(DateTime scheduledDate);
        void RaiseMatchSpectatorsCountChanged(int spectatorsCount);
        void RaiseMatchStateChanged(GameState state);
        void RiseMatchMessageChanged(GameMessages.GameMessageViewModel message);

        void RaiseActionAdded(ActionContainerViewModel action);
        /// <summary>
        /// Carries a RelativePosition alongside the container, which RaiseActionAdded lacks, so
        /// receivers know where the inserted action belongs.
        /// </summary>
        void RaiseActionInserted(ActionContainerViewModel action, RelativePosition position);
        void RaiseActionUpdated(ActionContainerViewModel action);
        void RaiseActionsUpdated(ActionContainerViewModel[] actions);
        void RaiseActionRemoved(ActionContainerViewModel action);

        /// <summary>
        /// Both teams' scoreboards are passed together, so one raise covers a score change on
        /// either side.
        /// </summary>
        void RaiseScoreBoardsChanged(TeamScoreboardViewModel team1ScoreboardViewModel, TeamScoreboardViewModel team2ScoreboardViewModel);
        void RaiseClockChanged(GameTimeViewModel clockValue);

        void RaisePlayersUpdated(TeamIdDto team, PlayerViewModel[] players);
        void RaiseTeamMembersUpdated(TeamIdDto team, TeamMemberViewModel[] teamMembers);

        void RaiseShotMarkersForCurrentPeriodUpdated(ActionLogging.ShotMarkerViewModel[] markers);
        void RaiseAndOneModelUpdated(AndOneSituationModel model);

        void RaiseScoreStatusChanged(ScoreStatusDto status);
        void RaiseContainersShouldBeMoved(ContainerReorderInfoModel model);

        void RaiseMatchConfigurationUpdated(MatchConfigurationModel configurationModel);

        /// <summary>
        /// An ejection reports the team, the player and an EjectionType, while
        /// RaiseTeamMemberDisqualified passes only the team member.
        /// </summary>
        void RaisePlayerEjected(TeamIdDto team, PlayerViewModel player, EjectionType type);
        void RaiseTeamMemberDisqualified(TeamMemberViewModel teamMember);


        void RaiseCommentsUpdated(string[] comments);

        void RaiseLastFoulBeforeBonusReached(TeamIdDto team);
        void RaiseLastTimeOutReached(TeamIdDto team, TimeOutSubtype timeoutType);
        void RaiseFinalTwoMinutesAdjustment();
        void RaisePeriodShootingDirectionsUpdated(PeriodShootingDirections[] directions);

        void RaiseFoulEdited(int foulId, int containerId);
    }

    [DataContract]
    public enum SignatureType
    {
        [EnumMember(Value = "scorer")]
        Scorer,
        [EnumMember(Value = "assistantScorer")]
        AssistantScorer,
        [EnumMember(Value = "timer")]
        Timer,
        [EnumMember(Value = "shotClockOperator")]
        ShotClockOperator,
        [EnumMember(Value = "umpire1")]
        Umpire1,
        [EnumMember(Value = "umpire2")]
        Umpire2,
        [EnumMember(Value = "crewChief")]
        CrewChief,
        [EnumMember(Value = "team1Protest")]
        Team1Protest,
        [EnumMember(Value = "team2Protest")]
        Team2Protest,
        [EnumMember(Value = "team1Coach")]
        Team1Coach,
        [EnumMember(Value = "team2Coach")]
        Team2Coach
    }

    /// <summary>
    /// Values 0 to 3 follow declaration order from Pending to Confirmed; Pending is the default for
    /// an unset status.
    /// </summary>
    [DataContract]
    public enum PeriodStatus
    {
        [EnumMember]
        Pending,

        [EnumMember]
        InProgress,

        [EnumMember]
        Finished,

        [EnumMember]
        Confirmed
    } 
}
